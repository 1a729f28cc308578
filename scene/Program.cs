// The start: builds the scene that Unity's scene file would hold (the objects the scripts look up by
// name, the public fields its inspector would fill) and runs the frame loop in real time, with keys
// from the terminal.
using System;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public static class Program {

	private static Transform _canvas;

	public static void Main(){
		Load();
		System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		while(true){
			if(!Console.IsInputRedirected && Console.KeyAvailable){
				ConsoleKeyInfo key = Console.ReadKey(true);
				if(key.Key == ConsoleKey.Escape)
					return;
				if(key.Key == ConsoleKey.LeftArrow)
					Input.Press(KeyCode.LeftArrow);
				else if(key.Key == ConsoleKey.RightArrow)
					Input.Press(KeyCode.RightArrow);
				else if(!char.IsControl(key.KeyChar))
					Input.Press(key.KeyChar);
			}
			Engine.Step();
			int wait = (int)(Time.time * 1000 - clock.ElapsedMilliseconds);
			if(wait > 0)
				Thread.Sleep(wait);
		}
	}

	/// <summary>Clears the old scene and builds the game's one scene.</summary>
	public static void Load(){
		Engine.NewScene();
		GameObject canvas = new GameObject("Canvas");
		_canvas = canvas.transform;
		EventSystem.current = Make<EventSystem>("EventSystem");

		GameObject main = new GameObject("GameController");
		GameController game = main.AddComponent<GameController>();
		KeyboardInput keyboard = main.AddComponent<KeyboardInput>();
		main.AddComponent<AudioSource>().loop = true;
		MenuHandler menu = Make<MenuHandler>("MenuHandler");
		game._beerMove = Make<BeerMove>("BeerMove");
		Make<PlayAgain>("PlayAgain");

		game._canvas = canvas.AddComponent<Canvas>();
		menu._optionsBtn = Make<Image>("BtnOptions");
		menu._playBtn = Make<Image>("BtnPlay");
		menu._creditsBtn = Make<Image>("BtnCredits");
		menu._optionsImg = Make<Image>("BtnOptionsBase");
		menu._playImg = Make<Image>("BtnPlayBase");
		menu._creditsImg = Make<Image>("BtnCreditsBase");
		Make<AudioSource>("LogoMegaBEER");
		foreach(string name in new[] { "QuizWord", "UserWord", "CountQuizText", "DebugBeerPosition" })
			Make<Text>(name);
		Make<InputField>("InputField");
		Make<Animator>("CountQuizs");
		for(int i = 0; i < 4; i++)
			Make<RectTransform>("Barrel" + i).localPosition = new Vector3(-300 + 200 * i, 0, 0);
		game._beerSprite = Make<BeerSprite>("BeerSprite");
		game._beerSprite.gameObject.tag = "Player";
		game._beerSprite.transform.localPosition = new Vector3(0, -120, 0);

		Wire(game);
		Wire(menu);
		Wire(game._beerMove);
		Wire(keyboard);
		game._rrright.enabled = game._wwwrong.enabled = game._wwweldone.enabled = false;
		game._gameTimeoutText.text = "Time 60";
	}

	// What the inspector fills: each public field still empty gets its own object under the canvas,
	// named after the field. Groups start hidden.
	private static void Wire(MonoBehaviour script){
		foreach(FieldInfo field in script.GetType().GetFields()){
			if(field.GetValue(script) == null && typeof(Component).IsAssignableFrom(field.FieldType)){
				Component c = Make(char.ToUpper(field.Name[1]) + field.Name.Substring(2), field.FieldType);
				if(c is CanvasGroup)
					((CanvasGroup)c).alpha = 0.0f;
				field.SetValue(script, c);
			}
		}
	}

	private static T Make<T>(string name) where T : Component {
		return (T)Make(name, typeof(T));
	}

	private static Component Make(string name, Type type){
		GameObject go = new GameObject(name);
		go.transform.parent = _canvas;
		return typeof(Transform).IsAssignableFrom(type) ? go.transform : go.AddComponent(type);
	}
}
