/*
 * Drives the menu through the Play helper, which loads the scene with the start's own code and
 * steps frames at 60 per second. Each test checks the console lines and the state of the named
 * components. Each test starts from a new scene, because Play.Load clears the engine's objects,
 * coroutines, keys and clock.
 */
using UnityEngine;
using Xunit;

public class MenuTests {

	[Fact]
	public void StartShowsTheSplashesThenTheWelcomeScreenWithItsTheme(){
		Play.Load();
		// Ten seconds is 600 frames. A console line is written only when a component's look
		// changes, so each splash shows up once as shown and once as hidden.
		Play.Seconds(10);
		Play.InOrder("SplashElvoNex shown", "sound AudioElvoNex", "SplashElvoNex hidden",
			"SplashElvoNexPresents shown", "SplashElvoNexPresents hidden", "WelcomeScreen shown", "sound AudioMenuTheme");
		Assert.True(Play.Game._audioMenuTheme.isPlaying);
	}

	[Fact]
	public void OAndCToggleTheirPanelsAndOpeningOneHidesTheOther(){
		Play.ToWelcome();
		GameController game = Play.Game;
		Play.Key(KeyCode.O);
		Assert.Equal((1.0f, 117.0f), (game._panelOptions.alpha, game._logo.localPosition.x));
		Play.Key(KeyCode.C);
		Assert.Equal((0.0f, 1.0f, -117.0f), (game._panelOptions.alpha, game._panelCredits.alpha, game._logo.localPosition.x));
		Play.Key(KeyCode.O);
		Assert.Equal((1.0f, 0.0f, 117.0f), (game._panelOptions.alpha, game._panelCredits.alpha, game._logo.localPosition.x));
		Play.Key(KeyCode.O);
		Assert.Equal((0.0f, 0.0f), (game._panelOptions.alpha, game._logo.localPosition.x));
	}

	[Fact]
	public void SpaceOnTheWelcomeScreenBeginsTheRound(){
		Play.ToWelcome();
		Input.Press(KeyCode.Space);
		Engine.Step();
		Assert.True(GameObject.Find("MenuHandler").GetComponent<MenuHandler>()._click.isPlaying);
		Assert.False(Play.Find<UnityEngine.UI.Image>("BtnPlayBase").enabled);
		Engine.Step();
		Assert.True(Play.Find<AudioSource>("LogoMegaBEER").isPlaying);
		Assert.True(Play.Find<UnityEngine.UI.Image>("BtnPlayBase").enabled);
		Play.Seconds(1);
		Play.InOrder("IntroTimeoutText: 3", "IntroScreenCG hidden");
		Assert.True(Play.Game.IsReady);
	}
}
