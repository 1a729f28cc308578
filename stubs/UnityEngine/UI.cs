// Stand-in for the Unity engine, not the engine itself: the interface parts, with only the members
// that the game's scripts and its start call. Nothing is drawn; a change that a player would see is
// a console line.

namespace UnityEngine.UI {

	public class Graphic : Behaviour {
		public Color color = Color.white;
	}

	public class Text : Graphic {
		public string text = string.Empty;

		internal override string Seen(){
			return name + ": " + text;
		}
	}

	public class Image : Graphic {
		internal override string Seen(){
			return name + (enabled ? " on" : " off");
		}
	}

	/// <summary>The active field takes what is typed (see Input).</summary>
	public class InputField : Behaviour {
		public string text = string.Empty;

		// Selection only matters for clicks, which the stand-in has none of.
		public void Select(){
		}

		public void ActivateInputField(){
			Input._activeField = this;
		}
	}
}

namespace UnityEngine.EventSystems {

	public class EventSystem : Behaviour {
		public static EventSystem current;

		// Selection only matters for clicks, which the stand-in has none of.
		public void SetSelectedGameObject(GameObject selected, object pointer){
		}
	}
}

namespace UnityEngine.SceneManagement {
}
