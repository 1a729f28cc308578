/*
 * Plays rounds and checks the glass, the jets, the score and the end screen by stepping frames at
 * 60 per second. Ticks keeps the clean jet under the glass or beside it on every frame, and checks
 * each change of Score against a rule. BarrelX gives the x that the glass is expected to reach at
 * a barrel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests {

	private static float BarrelX(int barrel){
		// Program.Load places the barrels at -300, -100, 100 and 300, so barrel 0 gives -307 and
		// barrel 1 gives -107.
		return GameObject.Find("Barrel" + barrel).transform.localPosition.x - 7;
	}

	[Fact]
	public void TheGlassSlidesInTheCountdownRunsThenTheJetsMusicAndQuizStart(){
		Play.ToWelcome();
		Play.Key(KeyCode.Space);
		GameController game = Play.Game;
		// Right after Space the glass is at -600. Five seconds later it should be at barrel 0, at
		// -307.
		Assert.Equal(-600, game._beerSprite.transform.localPosition.x);
		Play.Seconds(5);
		Assert.Equal(BarrelX(0), game._beerSprite.transform.localPosition.x);
		Play.InOrder("IntroTimeoutText: 3", "sound AudioCountdown", "IntroTimeoutText: 2", "IntroTimeoutText: 1",
			"IntroTimeoutText: 0", "sound GameController", "QuizWord: " + Play.Find<Text>("QuizWord").text);
		Assert.Equal(1.0f, game._beerJet3.color.a);
		Assert.Equal(1.0f, new[] { game._beerJetCG0, game._beerJetCG1, game._beerJetCG2, game._beerJetCG3 }[game.RandomDirtyJet].alpha);
		Assert.True(game.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void ArrowsMoveTheGlassOneBarrelAtATimeAndItsFoamFades(){
		Play.ToRound();
		BeerMove move = Play.Game._beerMove;
		Play.Key(KeyCode.RightArrow);
		Assert.True(move._deslizamiento.isPlaying);
		Play.Key(KeyCode.RightArrow);
		Assert.Equal(1, move.CurrentPosition);
		// One second is 60 frames for the glass to go from barrel 0 at -307 to barrel 1 at -107.
		Play.Seconds(1);
		Assert.Equal(BarrelX(1), Play.Game._beerSprite.transform.localPosition.x);
		Assert.True(Play.Find<Image>("EspumaBeer1").color.a <= 0.0f);
		Assert.Equal(1.0f, Play.Find<Image>("EspumaMierda2").color.a);
		Play.Key(KeyCode.LeftArrow);
		Play.Seconds(1);
		Play.Key(KeyCode.LeftArrow);
		Assert.Equal(0, move.CurrentPosition);
		Play.InOrder("DebugBeerPosition: Beer Position 1", "DebugBeerPosition: Beer Position 0");
	}

	[Fact]
	public void TheCleanJetMovesOverAllFourBarrels(){
		Play.ToRound();
		HashSet<int> jets = new HashSet<int>();
		// Fifty seconds is 3000 frames, long enough for the clean jet to have been over every
		// barrel.
		for(int i = 0; i < 50 * 60; i++){
			jets.Add(Play.Game.RandomDirtyJet);
			Engine.Step();
		}
		Assert.Equal(4, jets.Count);
		Play.InOrder("sound " + (Play.Game.RandomDirtyJet == Play.Game._beerMove.CurrentPosition ? "BeerFill" : "ShitFill"));
	}

	// Keeps the clean jet where it is wanted and checks each score tick.
	private static void Ticks(float seconds, bool underTheJet, Func<float, float> tick){
		GameController game = Play.Game;
		for(int i = 0; i < seconds * 60; i++){
			// (CurrentPosition + 1) % 4 puts the clean jet on the next barrel, so 3 wraps to 0 and
			// the glass is never under it.
			game.RandomDirtyJet = (game._beerMove.CurrentPosition + (underTheJet ? 0 : 1)) % 4;
			float before = game.Score;
			Engine.Step();
			// Only frames where Score changes are checked, so the rule holds for each tick, not
			// for each frame.
			if(game.Score != before)
				Assert.Equal(tick(before), game.Score);
		}
	}

	[Fact]
	public void PurityGainsUnderTheCleanJetAndLosesElsewhereNeverBelowZero(){
		Play.ToRound();
		GameController game = Play.Game;
		game.Score = 0.0f;
		Ticks(3, true, before => before + 0.75f);
		Assert.True(game.Score >= 1.5f);
		// The text is Score out of 8 as a truncated percentage. For example, 1.5 gives 18.75,
		// shown as 18%.
		Assert.Equal((int)(game.Score / 8 * 100) + "%", game._scoreText.text);
		game.Score = 1.5f;
		// Away from the jet, each tick takes 1 and stops at 0, so 1.5 goes to 0.5 and then to 0.
		Ticks(4, false, before => Math.Max(0.0f, before - 1));
		Assert.Equal(0.0f, game.Score);
		Assert.Equal("0%", game._scoreText.text);
	}

	[Fact]
	public void AFullGlassCountsABeerAndStartsAgainEmpty(){
		Play.ToRound();
		GameController game = Play.Game;
		game.Score = 7.5f;
		// Starting from 7.5, one tick of +0.75 passes 8. Every changed Score in these 66 frames is
		// expected to be 0, the empty glass that comes after a full one.
		Ticks(1.1f, true, before => 0.0f);
		Assert.Equal(1, game.CountBeers);
		Assert.Equal("x1", game._countBeersText.text);
		Assert.True(game._rrright.enabled);
		Assert.True(game._jolgorio.isPlaying && game._jarPlusPlus.isPlaying);
		Assert.Equal("0%", game._scoreText.text);
	}

	[Fact]
	public void TheClockTurnsRedAtTenAndEndsTheRoundAtZero(){
		Play.ToRound();
		GameController game = Play.Game;
		Play.Until(() => game._gameTimeoutText.text == "Time 10");
		Assert.Equal(Color.red, game._gameTimeoutText.color);
		Assert.True(game._gameTimeTextAnimator.GetBool("ShakeBitch"));
		Assert.True(game._countdown10.isPlaying);
		Play.Until(() => game.End);
		Assert.Equal("Time 0", game._gameTimeoutText.text);
		Assert.All(new[] { game._beerJetCG0, game._beerJetCG1, game._beerJetCG2, game._beerJetCG3, game._beerJetShitCG0,
			game._beerJetShitCG1, game._beerJetShitCG2, game._beerJetShitCG3 }, g => Assert.Equal(0.0f, g.alpha));
		Assert.False(game.GetComponent<AudioSource>().isPlaying);
		Play.Seconds(1);
		Assert.Equal(1.0f, game._endScreenCG.alpha);
		Assert.Equal((game.CountBeers.ToString(), "0", (game.CountBeers * 200).ToString()), (game._totalBeersText.text, game._totalQuizsText.text, game._totalScoreFinal.text));
		Assert.Equal(1.0f, game._gameOverCG.alpha);
	}

	[Fact]
	public void TheEndScoreIsGameOverUnder675AndBestOver1100(){
		// Each case gives beers, quizzes and the expected flags. 3×200+2×35 = 670 is under 675, so
		// game over. 2×200+20×35 = 1100 is neither. 5×200+3×35 = 1105 is best.
		foreach((int beers, int quizzes, bool gameOver, bool best) in new[] { (3, 2, true, false), (2, 20, false, false), (5, 3, false, true) }){
			Play.Load();
			GameController game = Play.Game;
			game.CountBeers = beers;
			game.GetComponent<KeyboardInput>().QuizCorrect = quizzes;
			game.End = true;
			Assert.Equal((beers * 200 + quizzes * 35).ToString(), game._totalScoreFinal.text);
			Assert.Equal((gameOver, gameOver, best), (game._gameOverCG.alpha == 1.0f, game._gameOver.isPlaying, game._bestGame.isPlaying));
		}
	}

	[Fact]
	public void SpaceOnTheEndScreenStartsANewRoundFromBarrelZero(){
		Play.ToRound();
		GameController game = Play.Game;
		Play.Key(KeyCode.RightArrow);
		Play.Seconds(1);
		Play.Key(KeyCode.RightArrow);
		// The glass is left on barrel 1 with a part-filled score, so the new round's reset of
		// position and Score can be seen.
		game.Score = 4.0f;
		Play.Until(() => game.End);
		Play.Seconds(1);
		Input.Press(KeyCode.Space);
		Engine.Step();
		Assert.False(game.End);
		Assert.Equal((0, 0, 0.0f, "3", 1.0f), (game.CountBeers, game.GetComponent<KeyboardInput>().QuizCorrect, game.Score, game._introTimeoutText.text, game._introTimeoutText.color.a));
		Play.Seconds(5);
		Play.InOrder("EndScreenCG shown", "EndScreenCG hidden", "IntroTimeoutText: 2", "IntroTimeoutText: 1", "IntroTimeoutText: 0");
		Assert.Matches("Time 5[7-9]", game._gameTimeoutText.text);
		Assert.Equal(0, game._beerMove.CurrentPosition);
		Assert.Equal(BarrelX(0), game._beerSprite.transform.localPosition.x);
	}
}
