using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in holds one scene at a time, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the scene through the start's own code, presses keys and steps frames, keeping what the console shows.</summary>
static class Play {
	private static StringWriter _out;

	public static GameController Game {
		get { return GameController.ThisInstance; }
	}

	public static string Shown {
		get { return _out.ToString(); }
	}

	public static void Load(){
		_out = new StringWriter();
		Console.SetOut(_out);
		Program.Load();
		Engine.Step();
	}

	public static void ToWelcome(){
		Load();
		Seconds(9);
	}

	// Space on the welcome screen, then the intro and the countdown: the round is on.
	public static void ToRound(){
		ToWelcome();
		Key(KeyCode.Space);
		Seconds(5);
	}

	public static void Seconds(float seconds){
		for(int i = 0; i < Math.Round(seconds * 60); i++)
			Engine.Step();
	}

	// Steps until done, at most two minutes of frames.
	public static void Until(Func<bool> done){
		for(int i = 0; i < 7200 && !done(); i++)
			Engine.Step();
		Assert.True(done());
	}

	// The key is down for one frame; one more frame lets what waits for its release go on.
	public static void Key(KeyCode key){
		Input.Press(key);
		Engine.Step();
		Engine.Step();
	}

	public static void Type(char typed){
		Input.Press(typed);
		Engine.Step();
	}

	public static T Find<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	/// <summary>Each line was written after the one before it.</summary>
	public static void InOrder(params string[] lines){
		string shown = Shown;
		int at = 0;
		foreach(string line in lines){
			int found = shown.IndexOf("  " + line + "\n", at, StringComparison.Ordinal);
			Assert.True(found >= 0, "not written after the lines before it: " + line);
			at = found + line.Length;
		}
	}
}
