// Stand-in for the Unity engine, not the engine itself: sound, animation, canvas and canvas groups,
// with only the members that the game's scripts and its start call. No sound is played and no
// animation runs; a sound is a console line.
using System.Collections.Generic;

namespace UnityEngine {

	/// <summary>Its clip is a blank placeholder one second long.</summary>
	public class AudioSource : Behaviour {
		private const double CLIP_LENGTH = 1.0;

		public bool loop;
		private bool _playing;
		private double _playedAt;

		public bool isPlaying {
			get { return _playing && (loop || Engine.Clock - _playedAt < CLIP_LENGTH); }
		}

		public void Play(){
			_playing = true;
			_playedAt = Engine.Clock;
			Engine.Print("sound " + name);
		}

		public void Stop(){
			_playing = false;
		}
	}

	/// <summary>Keeps the triggers and bools set on it.</summary>
	public class Animator : Behaviour {
		private readonly HashSet<string> _triggers = new HashSet<string>();
		private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();

		public void SetTrigger(string name){
			_triggers.Add(name);
		}

		public void SetBool(string name, bool value){
			_bools[name] = value;
		}

		public bool GetBool(string name){
			bool value;
			return _bools.TryGetValue(name, out value) && value;
		}
	}

	public class Canvas : Behaviour {
	}

	public class CanvasGroup : Behaviour {
		public float alpha = 1.0f;
		public bool interactable = true;
		public bool blocksRaycasts = true;

		internal override string Seen(){
			return name + (alpha > 0.0f ? " shown" : " hidden");
		}
	}
}
