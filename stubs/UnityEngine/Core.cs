// Stand-in for the Unity engine, not the engine itself: values, clock, chance, keys and log, with
// only the members that the game's scripts and its start call.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t){
			t = Math.Clamp(t, 0.0f, 1.0f);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a){
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red {
			get { return new Color(1.0f, 0.0f, 0.0f, 1.0f); }
		}

		public static Color white {
			get { return new Color(1.0f, 1.0f, 1.0f, 1.0f); }
		}
	}

	/// <summary>A fixed frame of 1/60 s; the clock starts again with each scene.</summary>
	public static class Time {
		public static float deltaTime {
			get { return 1.0f / 60.0f; }
		}

		public static float time {
			get { return (float)Engine.Clock; }
		}
	}

	public static class Random {
		private static readonly System.Random _random = new System.Random();

		// The upper bound is excluded.
		public static int Range(int min, int max){
			return _random.Next(min, max);
		}

		// Both bounds can come out.
		public static float Range(float min, float max){
			return min + (max - min) * _random.Next(int.MaxValue) / (int.MaxValue - 1.0f);
		}
	}

	public static class Debug {
		public static void Log(object message){
			Engine.Print(message.ToString());
		}
	}

	public class WaitForSeconds {
		internal readonly float _seconds;

		public WaitForSeconds(float seconds){
			_seconds = seconds;
		}
	}

	// Unity's numbers: a printable key's number is its character.
	public enum KeyCode {
		None = 0,
		Space = 32,
		C = 99,
		O = 111,
		RightArrow = 275,
		LeftArrow = 276
	}

	/// <summary>
	/// A key is down for one frame, the frame it arrives in; one arrives each frame. A printable one
	/// also goes into the input field that ActivateInputField made the active one.
	/// </summary>
	public static class Input {
		internal static UI.InputField _activeField;
		private static readonly Queue<(KeyCode key, char typed)> _pending = new Queue<(KeyCode key, char typed)>();
		private static KeyCode _down;

		public static bool GetKeyDown(KeyCode key){
			return key != KeyCode.None && key == _down;
		}

		public static bool GetKey(KeyCode key){
			return GetKeyDown(key);
		}

		/// <summary>Presses a key for the next frame.</summary>
		public static void Press(KeyCode key){
			_pending.Enqueue((key, (int)key >= 32 && (int)key < 127 ? (char)key : '\0'));
		}

		/// <summary>Types a character: its key is pressed for the next frame.</summary>
		public static void Press(char typed){
			_pending.Enqueue(((KeyCode)char.ToLowerInvariant(typed), typed));
		}

		internal static void NextFrame(){
			_down = KeyCode.None;
			if(_pending.Count == 0)
				return;
			(KeyCode key, char typed) = _pending.Dequeue();
			_down = key;
			if(typed != '\0' && _activeField != null)
				_activeField.text += typed;
		}

		internal static void Clear(){
			_pending.Clear();
			_down = KeyCode.None;
			_activeField = null;
		}
	}
}
