// Stand-in for the Unity engine, not the engine itself: it draws nothing and plays no sound. It runs
// the scripts as Unity's player loop does and writes what a player would see and hear to the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// The scene and its frame loop: the start loads a scene with NewScene and runs it with Step.
	/// </summary>
	public static class Engine {

		internal static readonly List<GameObject> _objects = new List<GameObject>();
		private static long _frame;

		private static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
		private static readonly HashSet<MonoBehaviour> _started = new HashSet<MonoBehaviour>();
		private static readonly List<Routine> _routines = new List<Routine>();
		private static readonly Dictionary<Component, string> _drawn = new Dictionary<Component, string>();

		internal static double Clock {
			get { return _frame * (double)Time.deltaTime; }
		}

		/// <summary>Clears the old scene, its coroutines, the keys and the clock.</summary>
		public static void NewScene(){
			_objects.Clear();
			_behaviours.Clear();
			_started.Clear();
			_routines.Clear();
			_drawn.Clear();
			_frame = 0;
			Input.Clear();
		}

		/// <summary>One frame: Start of the new behaviours, Update of all, the coroutines and invokes due, then the drawing.</summary>
		public static void Step(){
			if(_frame == 0)
				Draw(false);
			Input.NextFrame();
			foreach(MonoBehaviour b in _behaviours.ToArray()){
				if(_started.Add(b))
					Call(b, "Start");
			}
			foreach(MonoBehaviour b in _behaviours.ToArray()){
				Call(b, "Update");
			}
			foreach(Routine r in _routines.ToArray()){
				if(r.Frame < _frame && Clock >= r.Due - 1e-9)
					r.Run();
			}
			Draw(true);
			_frame++;
		}

		internal static void Add(MonoBehaviour b){
			_behaviours.Add(b);
		}

		internal static void StartCoroutine(MonoBehaviour owner, string methodName, object value){
			MethodInfo method = Find(owner, methodName);
			object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
			Routine r = new Routine(owner, (IEnumerator)method.Invoke(owner, args));
			_routines.Add(r);
			r.Run();
		}

		internal static void InvokeRepeating(MonoBehaviour owner, string methodName, float time, float repeatRate){
			Routine r = new Routine(owner, null);
			r.Call = (Action)Find(owner, methodName).CreateDelegate(typeof(Action), owner);
			r.Rate = repeatRate;
			r.Due = Clock + time;
			_routines.Add(r);
		}

		internal static void Print(string line){
			Console.WriteLine("{0,7:0.00}  {1}", Clock, line);
		}

		// Like Unity, an exception in a script is written out and the loop goes on.
		internal static bool Guard(Component owner, Action action){
			try {
				action();
				return true;
			} catch(Exception e){
				Print(e.GetType().Name + " in " + owner.name + ": " + e.Message);
				return false;
			}
		}

		private static MethodInfo Find(MonoBehaviour owner, string methodName){
			return owner.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		private static void Call(MonoBehaviour b, string methodName){
			MethodInfo method = Find(b, methodName);
			if(method != null)
				Guard(b, (Action)method.CreateDelegate(typeof(Action), b));
		}

		// One line for each text, group or image whose look changed since the last frame.
		private static void Draw(bool print){
			foreach(GameObject go in _objects){
				foreach(Component c in go._components){
					string seen = c.Seen();
					if(seen == null)
						continue;
					string last;
					if(print && _drawn.TryGetValue(c, out last) && last != seen)
						Print(seen);
					_drawn[c] = seen;
				}
			}
		}

		private class Routine {
			public Action Call;
			public float Rate;
			public long Frame;
			public double Due;
			private readonly MonoBehaviour _owner;
			private readonly IEnumerator _steps;

			public Routine(MonoBehaviour owner, IEnumerator steps){
				_owner = owner;
				_steps = steps;
			}

			// An invoke calls its method and waits for the next rate; a coroutine runs to its next
			// yield, then waits a frame or the seconds it asks for.
			public void Run(){
				if(_steps == null){
					Guard(_owner, Call);
					Due += Rate;
					return;
				}
				bool more = false;
				if(!Guard(_owner, () => more = _steps.MoveNext()) || !more){
					_routines.Remove(this);
					return;
				}
				WaitForSeconds wait = _steps.Current as WaitForSeconds;
				Frame = _frame;
				Due = wait == null ? 0 : Clock + wait._seconds;
			}
		}
	}
}
