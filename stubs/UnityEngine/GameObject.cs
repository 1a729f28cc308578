// Stand-in for the Unity engine, not the engine itself: the scene's objects and their components,
// with only the members that the game's scripts and its start call.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class GameObject {
		public string name;
		public string tag = "Untagged";
		internal readonly List<Component> _components = new List<Component>();
		private readonly Transform _transform;

		// Every object made is in the scene, and a RectTransform is part of each.
		public GameObject(string name){
			this.name = name;
			_transform = AddComponent<RectTransform>();
			Engine._objects.Add(this);
		}

		public Transform transform {
			get { return _transform; }
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType){
			Component c = (Component)Activator.CreateInstance(componentType);
			c.gameObject = this;
			_components.Add(c);
			if(c is MonoBehaviour)
				Engine.Add((MonoBehaviour)c);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			foreach(Component c in _components){
				if(c is T)
					return (T)c;
			}
			return null;
		}

		public static GameObject Find(string name){
			return Engine._objects.Find(go => go.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag){
			return Engine._objects.Find(go => go.tag == tag);
		}
	}

	public class Component {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string name {
			get { return gameObject.name; }
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		// The components of this object and of every object whose transform hangs below its own.
		public T[] GetComponentsInChildren<T>() where T : Component {
			List<T> found = new List<T>();
			foreach(GameObject go in Engine._objects){
				for(Transform t = go.transform; t != null; t = t.parent){
					if(t == transform){
						foreach(Component c in go._components){
							if(c is T)
								found.Add((T)c);
						}
						break;
					}
				}
			}
			return found.ToArray();
		}

		// What the player sees of this component, or null when it is not drawn.
		internal virtual string Seen(){
			return null;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(string methodName){
			Engine.StartCoroutine(this, methodName, null);
		}

		public void StartCoroutine(string methodName, object value){
			Engine.StartCoroutine(this, methodName, value);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate){
			Engine.InvokeRepeating(this, methodName, time, repeatRate);
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Transform parent;
	}

	public class RectTransform : Transform {
	}
}
