using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class KeyboardInput : MonoBehaviour {

	public AudioSource _wrongAnswer;
	public AudioSource _typing;
	public AudioSource _correctAnswer;

	private Text _quizWordText;
	private Text _userWordText;
	private InputField _input;

	private List<Calc> _quizCalcs = new List<Calc>();
	private List<string> _quizWords = new List<string>();

	private string _quizWord;
	private string _userWord;
	private string _userSaveWord;

	private int _quizCorrect;
	private int _charsCorrect;
	private int _calcsLength;
	private int _wordsLength;
	private int _index;
	private int _lastWordIndex;
	private int _lastCalcIndex;

	private Text _countQuizsText;
	private Animator _countQuizsAnimator;

	private bool _whatQuiz; 
	private bool _security;

	public InputField InputField {
		get { return _input; }
	}
	public Text CountQuizsText {
		get { return _countQuizsText; }
		set { _countQuizsText = value; }
	}
	public int QuizCorrect{
		get {return _quizCorrect;}
		// Any assignment clears both texts and switches between word and maths mode, even when the
		// value is zero, and the counter shows the value. A non-zero value also plays the success
		// sound and, through Security, queues the next quiz.
		set{
			_quizCorrect = value;
			if(_quizCorrect != 0)
			{
				if(!_correctAnswer.isPlaying)
				{
					_correctAnswer.Play();
				}
				_countQuizsAnimator.SetTrigger("Go");
				GameController.ThisInstance.StartMegaTexts(3);
				Security = true;
			}
			_countQuizsText.text = "x" + _quizCorrect;
			_userWordText.text = string.Empty;
			_input.text = string.Empty;
			_whatQuiz = !_whatQuiz;
		}
	}
	public int Index{
		get{ return _index;}
		// Stores the outgoing index as the last word or last calc index before replacing it. The
		// mode has already switched when the next quiz is drawn, so the outgoing index belongs to
		// the other mode.
		set{
			if(!_whatQuiz){
				_lastWordIndex = _index;
			}else{
				_lastCalcIndex = _index;
			}
			_index = value;
		}
	}
	public int CharsCorrect {
		get { return _charsCorrect; }
		set {
			_charsCorrect = value;
			// Completing the last letter resets the counter and scores the word. The Intro and End
			// checks keep typing from scoring outside play.
			if (!GameController.ThisInstance.Intro && !GameController.ThisInstance.End && _charsCorrect == _quizWord.Length) {
				CharsCorrect = 0;
				QuizCorrect++;
			}
		}
	}
	public bool Security {
		get { return _security; }
		set {
			_security = value;
			// Only a true value starts the delay; ActivateSecurity sets it back to false itself.
			if (_security) {
				StartCoroutine ("ActivateSecurity");
			}
		}
	}

	// Use this for initialization
	void Start () {
		//Pillamos los textos
		_quizWordText = GameObject.Find ("QuizWord").GetComponent<Text>();
		_userWordText = GameObject.Find ("UserWord").GetComponent<Text>();

		//Los ponemos a cero
		_quizWordText.text = string.Empty;
		_userWordText.text = string.Empty;

		//Pillamos las variables
		_quizWord = GameObject.Find ("QuizWord").GetComponent<Text>().text;
		_userWord = GameObject.Find ("UserWord").GetComponent<Text>().text;

		//Pillamos el input para escribir
		_input = GameObject.Find ("InputField").GetComponent<InputField>();
		_countQuizsAnimator = GameObject.Find ("CountQuizs").GetComponent<Animator>();
		_countQuizsText = GameObject.Find ("CountQuizText").GetComponent<Text>();

		_quizWords.Add ("beer");
		_quizWords.Add ("whiskey");
		_quizWords.Add ("trolling");
		_quizWords.Add ("footjob");
		_quizWords.Add ("machete");
		_quizWords.Add ("chanquete");
		_quizWords.Add ("nyamcat");
		_quizWords.Add ("hamburguer");
		_quizWords.Add ("hotdog");
		_quizWords.Add ("elmenex");
		_quizWords.Add ("whiskey");
		_quizWords.Add ("superman");
		_quizWords.Add ("batman");
		_quizWords.Add ("kryptonite");
		_quizWords.Add ("cumloader");
		_quizWords.Add ("familiargamejam");
		_quizWords.Add ("asshole");
		_quizWords.Add ("homer");
		_quizWords.Add ("lanvanor");
		_quizWords.Add ("pornhub");
		_wordsLength = _quizWords.Count;

		//Lista de calcs
		Calc calculo0 = new Calc();
		calculo0.form = "1 + 1";
		calculo0.result = "2";

		Calc calculo1 = new Calc();
		calculo1.form = "8 ÷ 2";
		calculo1.result = "4";

		Calc calculo2 = new Calc();
		calculo2.form = "2x = 6";
		calculo2.result = "3";

		Calc calculo3 = new Calc();
		calculo3.form = "3x - 4 = 11"; 
		calculo3.result = "5";

		Calc calculo4 = new Calc();
		calculo4.form = "Sin 90";
		calculo4.result = "1";

		Calc calculo5 = new Calc();
		calculo5.form = "Cos 0";
		calculo5.result = "1";

		Calc calculo6 = new Calc();
		calculo6.form = "x + 12 = 13"; 
		calculo6.result = "1";

		Calc calculo7 = new Calc();
		calculo7.form = "2x + 12 = 24"; 
		calculo7.result = "6";

		Calc calculo8 = new Calc();
		calculo8.form = "5x + 3 - 11 = x"; 
		calculo8.result = "2";

		Calc calculo9 = new Calc();
		calculo9.form = "6 + 1"; 
		calculo9.result = "7";

		//Añadimos a la lista
		_quizCalcs.Add(calculo0);
		_quizCalcs.Add(calculo1);
		_quizCalcs.Add(calculo2);
		_quizCalcs.Add(calculo3);
		_quizCalcs.Add(calculo4);
		_quizCalcs.Add(calculo5);
		_quizCalcs.Add(calculo6);
		_quizCalcs.Add(calculo7);
		_quizCalcs.Add(calculo8);
		_quizCalcs.Add(calculo9);

		_calcsLength = _quizCalcs.Count;

		_whatQuiz = false;
		_charsCorrect = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// Input is checked only while playing, not while the next quiz is pending, and only once
		// something has been typed. Each check empties the field, so one character is handled per pass.
		if (GameController.ThisInstance.IsReady && !GameController.ThisInstance.Intro && !GameController.ThisInstance.End && !Security && _input.text != string.Empty) {
			CheckInput ();
		}
	}

	void CheckInput(){

		if (_whatQuiz) {

			Debug.Log ("WORD input " + _input.text);

			// Only the single position at CharsCorrect is searched, so the typed letter must be
			// the next one in the word: for "beer" with CharsCorrect 2, "e" matches and "r" does
			// not.
			if (_quizWord.IndexOf (_input.text.ToLower (), CharsCorrect, 1) != -1) {
				
				if (!_typing.isPlaying) {
					_typing.Play ();
				}

				// Strips the placeholder dashes, appends the accepted letter, then pads with one
				// dash per letter still missing. For "beer" after "b", CharsCorrect is 1, giving
				// "be" plus 4-1-1 = 2 dashes.
				_userSaveWord = _userWordText.text.Replace ("-", string.Empty);
				_userWordText.text = string.Empty;
				_userWordText.text = _userSaveWord + _input.text.ToLower (); 

				for (int i = 0; i < (_quizWord.Length - CharsCorrect  -1); i++) {
					_userWordText.text += "-";
				}

				// Incrementing through the property can complete the word and switch mode, so the
				// field is cleared afterwards.
				CharsCorrect++;

				_input.text = string.Empty;

			} else {

				_input.text = string.Empty;

				if (!_wrongAnswer.isPlaying) {
					_wrongAnswer.Play ();
				}
				GameController.ThisInstance.StartMegaTexts (2);
			}
		} else {
			//Comprovamos palabra y reseteamos el userWord (en "cadena" para debug)
			if (_quizCalcs [_index].result == _input.text) {
				if (!_typing.isPlaying) {
					_typing.Play ();
				}
				//Actualizamos el texto con el string tal cual lo metimos en el quiz
				_userSaveWord = _userWordText.text.Replace ("-", string.Empty);
				_userWordText.text = string.Empty;
				_userWordText.text = _userSaveWord + _input.text; 
				//Añadimos tantos - como letras falten
				for (int i = 0; i < (_quizWord.Length - CharsCorrect  -1); i++) {
					_userWordText.text += "-";
				}

				QuizCorrect++;

				_input.text = string.Empty;

			} else {

				//Falla
				_input.text = string.Empty;
				//Aqui audio de fallo
				if (!_wrongAnswer.isPlaying) {
					_wrongAnswer.Play ();
				}
			}
		}
	}

	public void GenerateNextQuiz()
	{
		// Runs after QuizCorrect has already flipped the mode, so this builds the quiz for the new
		// mode. The dashes show the length of the expected answer.
		if (_whatQuiz) {
			//También reseteamos el input
			_input.text = string.Empty;
			Index = GetWordRandom ();
			_quizWord = _quizWords [_index];
			_quizWordText.text = _quizWord;
			_userWord = string.Empty;
			for (int i = 0; i < _quizWord.Length; i++) {
				_userWordText.text += "-";
			}
		} else {
			//También reseteamos el input
			_input.text = string.Empty;
			Index = GetCalcRandom ();
			_quizWord = _quizCalcs [_index].form;
			_quizWordText.text = _quizWord;
			_userWord = string.Empty;
			for (int i = 0; i < _quizCalcs[_index].result.Length; i++) {
				_userWordText.text += "-";
			}
		}
	}

	int GetWordRandom()
	{
		int wordRandom = Random.Range (0, _wordsLength);

		// Redraws until the pick differs from the previous word, so the same word never appears
		// twice in a row.
		while (wordRandom == _lastWordIndex) {
			wordRandom = Random.Range (0, _wordsLength);
		}
		Debug.Log ("wordRandom " + wordRandom);

		return wordRandom;
	}

	int GetCalcRandom()
	{
		int calcRandom = Random.Range (0, _calcsLength);

		// Same rule as for words: the same calculation never appears twice in a row.
		while (calcRandom == _lastCalcIndex) {
			calcRandom = Random.Range (0, _calcsLength);
		}
		Debug.Log ("calcRandom " + calcRandom);

		return calcRandom;
	}

	/// <summary>
	/// The one-second wait lets the success feedback show before the next quiz replaces the text.
	/// </summary>
	IEnumerator ActivateSecurity(){
		yield return new WaitForSeconds(1);

		GenerateNextQuiz();
		Security = false;
	}

	struct Calc {
		public string form;
		public string result;
	}
}
