/*
 * Plays the typing quiz frame by frame. Each typed character is down for one frame and is also
 * added to the input field made active. The tests read the quiz and the player's answer from the
 * QuizWord and UserWord texts, and check KeyboardInput's counters and sounds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class QuizTests {

	[Fact]
	public void AWordThenASumAreAnsweredAndCounted(){
		Play.ToRound();
		KeyboardInput keyboard = Play.Game.GetComponent<KeyboardInput>();
		Text quiz = Play.Find<Text>("QuizWord");
		Text user = Play.Find<Text>("UserWord");
		string word = quiz.text;
		Assert.Equal(new string('-', word.Length), user.text);
		Play.Type('z');
		Assert.True(keyboard._wrongAnswer.isPlaying && Play.Game._wwwrong.enabled);
		Assert.Equal(new string('-', word.Length), user.text);
		Play.Type(word[0]);
		Assert.Equal(word[0] + new string('-', word.Length - 1), user.text);
		foreach(char letter in word.Substring(1))
			Play.Type(letter);
		Assert.Equal((1, "x1"), (keyboard.QuizCorrect, keyboard.CountQuizsText.text));
		Assert.True(keyboard._correctAnswer.isPlaying && Play.Game._wwweldone.enabled);
		// Play.Seconds rounds 1.1 × 60 to 66 frames, and then the next quiz is read.
		Play.Seconds(1.1f);
		Assert.Matches("[0-9]", quiz.text);
		Assert.Equal("-", user.text);
		// Digits are tried from '0' upward until QuizCorrect leaves 1, so the last digit typed is
		// the answer. The wrong-answer mark is checked to be off before each digit.
		for(char digit = '0'; keyboard.QuizCorrect == 1; digit++){
			Assert.False(Play.Game._wwwrong.enabled);
			Play.Type(digit);
		}
		Assert.Equal("x2", keyboard.CountQuizsText.text);
		Play.Seconds(1.1f);
		Assert.Matches("^[a-z]+$", quiz.text);
		Play.Until(() => Play.Game.End);
		// The final score counts 200 per beer and 35 per quiz, so two quizzes add 70.
		Assert.Equal(("2", (Play.Game.CountBeers * 200 + 2 * 35).ToString()), (Play.Game._totalQuizsText.text, Play.Game._totalScoreFinal.text));
	}

	[Fact]
	public void TypingInTheCountdownOrOnTheEndScreenCountsNothing(){
		Play.ToWelcome();
		Play.Key(KeyCode.Space);
		Play.Seconds(2);
		Play.Type('q');
		Play.Seconds(3);
		KeyboardInput keyboard = Play.Game.GetComponent<KeyboardInput>();
		Assert.Equal(new string('-', Play.Find<Text>("QuizWord").text.Length), Play.Find<Text>("UserWord").text);
		Assert.False(keyboard._wrongAnswer.isPlaying || keyboard._typing.isPlaying);
		Play.Until(() => Play.Game.End);
		foreach(char letter in Play.Find<Text>("QuizWord").text)
			Play.Type(letter);
		Assert.Equal(0, keyboard.QuizCorrect);
		Assert.False(keyboard._typing.isPlaying);
	}

	[Fact]
	public void TypingBeforeTheNextQuizShowsCountsNothing(){
		Play.ToRound();
		KeyboardInput keyboard = Play.Game.GetComponent<KeyboardInput>();
		// GenerateNextQuiz is called directly until Index reaches 10. The shown word is then
		// typed, and a digit follows at once, before the 66 frames are stepped.
		while(keyboard.Index < 10)
			keyboard.GenerateNextQuiz();
		foreach(char letter in Play.Find<Text>("QuizWord").text)
			Play.Type(letter);
		Play.Type('5');
		Play.Seconds(1.1f);
		Assert.DoesNotContain("Exception", Play.Shown);
		Assert.Equal((1, "-"), (keyboard.QuizCorrect, Play.Find<Text>("UserWord").text));
	}

	[Fact]
	public void TheLastWordAndTheLastSumAreAsked(){
		Play.ToRound();
		KeyboardInput keyboard = Play.Game.GetComponent<KeyboardInput>();
		HashSet<string> asked = new HashSet<string>();
		// With 300 draws in each pass, any entry that can be drawn at all ends up in the set with
		// near certainty. QuizCorrect is set back to 0 after each pass.
		for(int mode = 0; mode < 2; mode++){
			for(int i = 0; i < 300; i++){
				keyboard.GenerateNextQuiz();
				asked.Add(Play.Find<Text>("QuizWord").text);
			}
			keyboard.QuizCorrect = 0;
		}
		Assert.Contains("pornhub", asked);
		Assert.Contains("6 + 1", asked);
	}
}
