/*
 * Runs a timed round on a Unity UI canvas. Start hides the panels and jets, gathers the foam
 * images by name and starts SplashsHandler, which ends on the welcome screen with looping menu
 * music. PlayGame resets the round and starts Begin, which fades out the intro, sets IsReady,
 * holds Intro true for a three-second countdown, then picks a dirty jet and starts SetRandomJet.
 * While Intro and End are false, Update ticks score and clock once per second. When the clock
 * reaches zero it sets End, whose setter hides the jets, fades in the end screen and totals the
 * final score.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour{
	/// <summary>
	/// Seconds per round, loaded into _gameTime by PlayGame and counted down by Update one per
	/// second.
	/// </summary>
	private const int TOTAL_TIME = 60;
	/// <summary>
	/// Divisor for purity: a Score of 8 gives 1.0, shown as 100%. Score is only clamped from below,
	/// so 10 shows 125%.
	/// </summary>
	private const int BEST_SCORE = 8;
	
	public Canvas _canvas;
	
	public RectTransform _logo;
	/// <summary>
	/// Update does nothing until Begin sets this, after the intro screen has faded out.
	/// </summary>
	private bool _isReady;
	private bool _intro;
	private bool _end;
	private bool _isMoving;
	private bool _isOptionsPanel;
	private bool _isCreditsPanel;
	private int _gameTime;
	private int _countBeers;
	/// <summary>
	/// Intro countdown value, set to 3 by PlayGame and lowered by Update, never below 0.
	/// </summary>
	private int _timeoutNumber;
	private int _dirtyJet;
	private int _randomDirtyJet;
	/// <summary>
	/// Previous dirty jet index, saved by the RandomDirtyJet setter before it stores the new one;
	/// SetRandomDirtyJet draws again until it differs from this.
	/// </summary>
	private int _lastRandomDirtyJet;
	private float _finalScore;
	private float _score;
	private float _beerPurity;
	private float _counter;
	/// <summary>
	/// These three times mark the last once-per-second tick. PlayGame zeroes them, so each first
	/// check after a reset passes at once because Time.time minus 0 is at least 1.
	/// </summary>
	private float _lastUpdateCountdown;
	private float _lastUpdateScore;
	private float _lastUpdateGametime;
	private string _jetColliderName;
	
	//Referencias
	public Text _debugRandomDirtyJet;
	public Text _scoreText;
	public Text _introTimeoutText;
	public Text _gameTimeoutText;
	public Text _beerPurityText;
	public Text _countBeersText;
	public Text _totalBeersText;
	public Text _totalQuizsText;
	public Text _totalScoreFinal;
	public Image _beerJet0;
	public Image _beerJet1;
	public Image _beerJet2;
	public Image _beerJet3;
	public Image _espumaBeer0;
	public Image _espumaMierda0;
	public Image _espumaBeer1;
	public Image _espumaMierda1;
	public Image _espumaBeer2;
	public Image _espumaMierda2;
	public Image _espumaBeer3;
	public Image _espumaMierda3;

	//Megatxt
	public Image _introTimeout;
	public Image _rrright;
	public Image _wwwrong;
	public Image _wwweldone;

	//Referencias de Canvas Groups
	public CanvasGroup _backgroundGame;
	public CanvasGroup _backgroundBarrelMounting;
	public CanvasGroup _beerJetCG0;
	public CanvasGroup _beerJetCG1;
	public CanvasGroup _beerJetCG2;
	public CanvasGroup _beerJetCG3;
	public CanvasGroup _beerJetShitCG0;
	public CanvasGroup _beerJetShitCG1;
	public CanvasGroup _beerJetShitCG2;
	public CanvasGroup _beerJetShitCG3;
	public CanvasGroup _introScreenCG;
	public CanvasGroup _splashElvoNex;
	public CanvasGroup _splashElvoNexPresents;
	public CanvasGroup _welcomeScreen;
	public CanvasGroup _endScreenCG;
	public CanvasGroup _panelCredits;
	public CanvasGroup _panelOptions;
	public CanvasGroup _gameOverCG;
	//Referencias de Animators
	public Animator _countBeersAnimator;
	public Animator _barrelMoutingAnimator;
	public Animator _barrelsAnimator;
	public Animator _gameTimeTextAnimator;
	//Referencias de Scripts
	public BeerMove _beerMove;
	public BeerSprite _beerSprite;
	private KeyboardInput _keyboardInput;
	//Referencias de Audios
	public AudioSource _beerFill;
	public AudioSource _shitFill;
	public AudioSource _jolgorio;
	public AudioSource _jarPlusPlus;
	public AudioSource _countdown10;
	public AudioSource _beel;
	public AudioSource _audioElvoNex;
	public AudioSource _audioMenuTheme;
	public AudioSource _audioCountdown;
	public AudioSource _gameOver;
	public AudioSource _bestGame;
	
	private AudioSource _audioSource;
	
	/// <summary>
	/// Jet and jet group lists are filled in Start in order 0 to 3, so a list index matches the jet
	/// number.
	/// </summary>
	private List<Image> _beerJets = new List<Image>();
	
	private List<Image> _espumasBeer = new List<Image>();
	private List<Image> _espumasMierda = new List<Image>();
	
	private List<CanvasGroup> _beerJetsCG = new List<CanvasGroup>();
	private List<CanvasGroup> _beerJetsShitCG = new List<CanvasGroup>();
	
	/// <summary>
	/// Start assigns this, so with several controllers the last one started is the one returned.
	/// </summary>
	private static GameController _thisInstance = null;
	public static GameController ThisInstance{
		get { return _thisInstance; }
	}
	
	public bool IsReady{
		get { return _isReady; }
		set { _isReady = value; }
	}
	
	public bool Intro{
		get { return _intro; }
		set { _intro = value; }
	}
	
	/// <summary>
	/// Setting true plays the bell, stops this object's game audio, restarts the menu theme, fades
	/// in the end screen, hides all jet groups and computes the totals. Setting false only stores
	/// the flag.
	/// </summary>
	public bool End{
		get { return _end; }
		set { 
			_end = value;
			if(_end){
				_beel.Play();
				_audioSource.Stop();
				_audioMenuTheme.Play();
				StartCoroutine("FadeInEndScreen");
				_gameTimeTextAnimator.SetBool("ShakeBitch", false);
				foreach(CanvasGroup g in _beerJetsCG){
					g.alpha = 0.0f;
				}
				foreach(CanvasGroup g in _beerJetsShitCG){
					g.alpha = 0.0f;
				}
				CalculateScoreAtEnd();
			}
		}
	}
	
	/// <summary>
	/// Each true assignment starts another FoamsFadeHandler run; false only stores the flag.
	/// </summary>
	public bool IsMoving{
		get { return _isMoving; }
		set { _isMoving = value;
			if(_isMoving){	
				StartCoroutine("FoamsFadeHandler");
			}
		}
	}
	
	public int CountBeers{
		get { return _countBeers; }
		set { _countBeers = value;
			// A zero count skips all effects, so the reset in PlayGame does not trigger the
			// celebration, the sounds or the "Right" text; the counter shows any count.
			_countBeersText.text = "x" + _countBeers;
			if(_countBeers != 0){
				if(!_jolgorio.isPlaying){
					_jolgorio.Play();
				}
				if(!_jarPlusPlus.isPlaying){
					_jarPlusPlus.Play();
				}
				StartCoroutine("MMMegaTexts", 1);
				_countBeersAnimator.SetTrigger("Go");
			}
		}
	}
	
	public string JetColliderName{
		get { return _jetColliderName; }
		set { _jetColliderName = value; }
	}
	
	public int RandomDirtyJet{
		get { return _randomDirtyJet; }
		// The old index is saved before the new one is stored. The clean fill sound plays when the
		// new index equals BeerMove's position, the dirty fill sound otherwise.
		set { _lastRandomDirtyJet = _randomDirtyJet; 
			  _randomDirtyJet = value;
			if(_randomDirtyJet == _beerMove.CurrentPosition){
				_shitFill.Stop();
				if(!_beerFill.isPlaying)
					_beerFill.Play();
			}else {
				_beerFill.Stop();
				if(!_shitFill.isPlaying)
					_shitFill.Play();
			}
			// A group matches when its name contains the index digit anywhere. Matching clean
			// groups are shown and the rest hidden; dirty groups are the opposite, with the rest
			// raised to full alpha.
			foreach(CanvasGroup g in _beerJetsCG){
				if(g.name.IndexOf(RandomDirtyJet.ToString()) != -1){
					g.alpha = 1.0f;
				}else{
					g.alpha = 0.0f;
				}
			}
			foreach(CanvasGroup g in _beerJetsShitCG){
				if(g.name.IndexOf(RandomDirtyJet.ToString()) != -1){
					g.alpha = 0.0f;
				}else if(g.alpha < 1.0f){
					g.alpha = 1.0f;
				}
			}
			_debugRandomDirtyJet.text = "Dirty Jet " + _randomDirtyJet;
		}
	}
	
	public float FinalScore{
		get { return _finalScore; }
		set { _finalScore = value; }
	}
	
	public float Score{
		get { return _score; }
		// Negative values are clamped to 0, and each set recomputes purity, so Update's per-second
		// changes refresh the display straight away.
		set { _score = value;
			if(_score < 0.0f){
				_score = 0.0f;
			}
			CalculateBeerPurity();
		}
	}
	
	
	//Metodos
	void Start(){
		_thisInstance = this;
		
		_panelOptions.alpha = 0.0f;
		_panelCredits.alpha = 0.0f;
		_rrright.enabled = false;
		_wwwrong.enabled = false;
		_wwweldone.enabled = false;
		
		_audioSource = GetComponent<AudioSource>();
		_keyboardInput = GetComponent<KeyboardInput>();		
		
		_introScreenCG.alpha = 1.0f;
		_introScreenCG.interactable = true;
		_introScreenCG.blocksRaycasts = true;
		
		_endScreenCG.alpha = 0.0f;
		_endScreenCG.interactable = false;
		_endScreenCG.blocksRaycasts = false;
		
		_backgroundGame.alpha = 0.0f;
		_backgroundBarrelMounting.alpha = 0.0f;
		
		_splashElvoNex.alpha = 0.0f;
		_splashElvoNexPresents.alpha = 0.0f;
		_welcomeScreen.alpha = 0.0f;
		
		// Only alpha is zeroed, so the jets keep their tint; Begin sets alpha back to 1 when play
		// starts.
		_beerJet0.color = new Color(_beerJet0.color.r, _beerJet0.color.g, _beerJet0.color.b, 0.0f);
		_beerJet1.color = new Color(_beerJet1.color.r, _beerJet1.color.g, _beerJet1.color.b, 0.0f);
		_beerJet2.color = new Color(_beerJet2.color.r, _beerJet2.color.g, _beerJet2.color.b, 0.0f);
		_beerJet3.color = new Color(_beerJet3.color.r, _beerJet3.color.g, _beerJet3.color.b, 0.0f);
		
		// Foam images are sorted by name into beer and dirty lists in hierarchy order;
		// FoamsFadeHandler later picks the current one by the position digit in its name.
		Image[] images = _canvas.GetComponentsInChildren<Image>();
		
		foreach(Image image in images){
			if(image.name.IndexOf("EspumaBeer") != -1){
				_espumasBeer.Add(image);
			}else if(image.name.IndexOf("EspumaMierda") != -1){
				_espumasMierda.Add(image);
			}
		}
		
		_beerJets.Add(_beerJet0);
		_beerJets.Add(_beerJet1);
		_beerJets.Add(_beerJet2);
		_beerJets.Add(_beerJet3);
		
		_beerJetsCG.Add(_beerJetCG0);
		_beerJetsCG.Add(_beerJetCG1);
		_beerJetsCG.Add(_beerJetCG2);
		_beerJetsCG.Add(_beerJetCG3);
		
		foreach(CanvasGroup g in _beerJetsCG){
			g.alpha = 0.0f;
		}
		
		_beerJetsShitCG.Add(_beerJetShitCG0);
		_beerJetsShitCG.Add(_beerJetShitCG1);
		_beerJetsShitCG.Add(_beerJetShitCG2);
		_beerJetsShitCG.Add(_beerJetShitCG3);
		
		foreach(CanvasGroup g in _beerJetsShitCG){
			g.alpha = 0.0f;
		}
		
		// Starts the splash sequence that ends on the welcome screen; PlayGame is the next step.
		StartCoroutine("SplashsHandler");
		
	}
	
	
	void Update(){
		if(IsReady){
			if(Intro && !End){
				// Intro countdown: the first tick fires at once, so 3 drops to 2, a second later
				// to 1, which starts FadeOut on the digit, then to 0. Begin's three-second wait
				// covers all of these.
				if(Time.time - _lastUpdateCountdown >= 1.0f){
					if(_timeoutNumber > 0){
						_timeoutNumber--;
					}
					if(_timeoutNumber == 1){
						StartCoroutine("FadeOut");
					}
					_introTimeoutText.text = _timeoutNumber.ToString();
					_lastUpdateCountdown = Time.time;
				}
			}
			
			if(!Intro && !End){
				// +0.75 per second while BeerMove sits on the clean jet, −1 otherwise. For
				// example, four matched seconds then one missed gives 3.0 − 1 = 2.0, which is 25%.
				if(_beerMove.CurrentPosition == RandomDirtyJet){
					if(Time.time - _lastUpdateScore >= 1.0f){
						Score += 0.75f;
						_lastUpdateScore = Time.time;
					}
				}else{
					if(Time.time - _lastUpdateScore >= 1.0f){
						Score--;
						_lastUpdateScore = Time.time;
					}
				}
			}
			
			// At 10 seconds the clock turns red, shakes and plays the countdown sound. At 0 it
			// stops that sound and sets End, which stops all three tick blocks.
			if(Time.time - _lastUpdateGametime >= 1.0f && !Intro && !End){
				if(_gameTime > 0){
					_gameTime--;
				}
				if(_gameTime == 10){
					_countdown10.Play();
					_gameTimeoutText.color = Color.red;
					_gameTimeTextAnimator.SetBool("ShakeBitch", true);
				}
				_gameTimeoutText.text = "Time " + _gameTime.ToString();
				_lastUpdateGametime = Time.time;
				if(_gameTime == 0){
					_countdown10.Stop();
					End = true;
				}
			}
		}
	}
	
	//Todo aquello que no lleva corrutinas dentro o no rinda en un metodo de esta clase. CANDIDATOS:
	void SetRandomDirtyJet(){
		// The integer Random.Range excludes its upper bound, so this draws 0 to 3, one per jet. The
		// loop repeats the draw until it differs from the last index.
		int value = Random.Range(0, 4);
		while(value == _lastRandomDirtyJet){
			value = Random.Range(0, 4);
		}
		RandomDirtyJet = value;
	}
	
	void CalculateScoreAtEnd(){
		_totalBeersText.text = CountBeers.ToString();
		_totalQuizsText.text = _keyboardInput.QuizCorrect.ToString();
		
		// 200 per beer plus 35 per correct quiz. 3 beers and 2 quizzes give 670, below 675, so the
		// game-over group shows; 5 and 5 give 1175, above 1100, so the best-game sound plays.
		// Scores from 675 to 1100 trigger neither.
		float finalscore = ((CountBeers * 200) + (_keyboardInput.QuizCorrect * 35));
		
		_totalScoreFinal.text = finalscore.ToString();
		
		if(finalscore < 675){
			_gameOverCG.alpha = 1.0f;
			if(!_gameOver.isPlaying){
				_gameOver.Play();
			}
		}
		if(finalscore > 1100){
			if(!_bestGame.isPlaying){
				_bestGame.Play();
			}
		}
	}
	
	void CalculateBeerPurity(){
		// Purity is Score/8, passed to BeerSprite. _beerPurityText shows the raw fraction, and
		// _scoreText shows it times 100, truncated. For example, Score 5.25 gives 0.65625 and
		// "65%".
		_beerPurity = Score/BEST_SCORE;
		_beerSprite.Purity = _beerPurity;
		_beerPurityText.text = "Beer Purity " + _beerPurity + "%";
		float beerpurity = _beerPurity * 100.0f;
		int beerpurityint = (int)beerpurity;
		_scoreText.text = beerpurityint.ToString() + "%";
	}
	
	public void PlayGame(){
		// The End setter does nothing extra for false, so clearing it only lets Update and
		// SetRandomJet run again.
		if(End)
			End = false;
		FinalScore = 0.0f;
		// Zeroing Score refreshes the purity texts to 0%.
		Score = 0.0f;
		CountBeers = 0;
		_keyboardInput.QuizCorrect = 0;
		
		_gameTime = TOTAL_TIME;
		_lastUpdateCountdown = 0.0f;
		_lastUpdateGametime = 0.0f;
		_lastUpdateScore = 0.0f;
		
		// FadeOut left the digit at alpha 0 in the last round, so its alpha is restored with the
		// count.
		_timeoutNumber = 3;
		_introTimeoutText.text = _timeoutNumber.ToString();
		_introTimeoutText.color = new Color(_introTimeoutText.color.r, _introTimeoutText.color.g, _introTimeoutText.color.b, 1.0f);
		
		_audioMenuTheme.Stop();
		
		_gameOverCG.alpha = 0.0f;
		
		_backgroundGame.alpha = 1.0f;
		_backgroundBarrelMounting.alpha = 1.0f;
		_welcomeScreen.alpha = 0.0f;
		
		_endScreenCG.alpha = 0.0f;
		
		_backgroundBarrelMounting.interactable = true;
		_backgroundBarrelMounting.blocksRaycasts = true;
		
		_gameTimeoutText.color = Color.white;
		_gameTimeTextAnimator.SetBool("ShakeBitch", false);
		
		// The rest of the start sequence runs over several frames in Begin.
		StartCoroutine("Begin");
	}
	
	public void OptionsHandler(){
		if(_isOptionsPanel){
			// The logo shifts 117 units right for options and left for credits, and opening either
			// panel hides the other one and clears its flag.
			_logo.localPosition = new Vector3(0.0f, _logo.localPosition.y, _logo.localPosition.z);
			_panelOptions.alpha = 0.0f;
		}else{
			_logo.localPosition = new Vector3(117.0f, _logo.localPosition.y, _logo.localPosition.z);
			_panelOptions.alpha = 1.0f;
			_panelCredits.alpha = 0.0f;
			_isCreditsPanel = false;
		}
		_isOptionsPanel = !_isOptionsPanel;
	}
	
	public void CreditsHandler(){
		// Same toggle as OptionsHandler but with the logo moved left; the flag flips after the
		// branch, so the next call takes the other branch.
		if(_isCreditsPanel){
			_logo.localPosition = new Vector3(0.0f, _logo.localPosition.y, _logo.localPosition.z);
			_panelCredits.alpha = 0.0f;
		}else{
			_logo.localPosition = new Vector3(-117.0f, _logo.localPosition.y, _logo.localPosition.z);
			_panelCredits.alpha = 1.0f;
			_panelOptions.alpha = 0.0f;
			_isOptionsPanel = false;
		}
		_isCreditsPanel = !_isCreditsPanel;
	}
	
	public void StartMegaTexts(int i_index){
		// Index 1 shows the right text, 2 the wrong text and 3 the well-done text, each for one
		// second. Any other index shows none.
		StartCoroutine("MMMegaTexts", i_index);
	}
	
	//Coroutines
	IEnumerator SplashsHandler(){
		// Each fade steps alpha by 0.0225 per frame, about 45 frames end to end. Alpha is kept in
		// the local variable, and each loop ends with an exact 0 or 1 assignment.
		float alpha = 0.0f;
		while(_splashElvoNex.alpha < 1.0f){
			alpha += 0.0225f;
			_splashElvoNex.alpha = alpha;
			yield return null;
		}
		_audioElvoNex.Play();
		_splashElvoNex.alpha = 1.0f;
		// The local value is reset so the next fade starts from the pinned value and not from an
		// overshoot.
		alpha = 1.0f;
		yield return new WaitForSeconds(3.0f);
		while(_splashElvoNex.alpha > 0.0f){
			alpha -= 0.0225f;
			_splashElvoNex.alpha = alpha;
			yield return null;
		}
		_splashElvoNex.alpha = 0.0f;
		alpha = 0.0f;
		yield return new WaitForSeconds(0.5f);
		while(_splashElvoNexPresents.alpha < 1.0f){
			alpha += 0.0225f;
			_splashElvoNexPresents.alpha = alpha;
			yield return null;
		}
		_splashElvoNexPresents.alpha = 1.0f;
		alpha = 1.0f;
		yield return new WaitForSeconds(1.0f);
		while(_splashElvoNexPresents.alpha > 0.0f){
			alpha -= 0.0225f;
			_splashElvoNexPresents.alpha = alpha;
			yield return null;
		}
		_splashElvoNexPresents.alpha = 0.0f;
		alpha = 0.0f;
		
		yield return new WaitForSeconds(0.5f);
		// The welcome screen takes input as soon as its fade-in starts.
		_welcomeScreen.interactable = true;
		_welcomeScreen.blocksRaycasts = true;
		while(_welcomeScreen.alpha < 1.0f){
			alpha += 0.0225f;
			_welcomeScreen.alpha = alpha;
			yield return null;
		}
		_audioMenuTheme.loop = true;
		_audioMenuTheme.Play();
		_welcomeScreen.alpha = 1.0f;
	}
	
	IEnumerator Begin(){
		float alpha = 1.0f;
		// Steps 0.025 per frame, about 40 frames, before play is enabled.
		while(_introScreenCG.alpha > 0.0f){
			alpha -= 0.025f;
			_introScreenCG.alpha = alpha;
			yield return null;
		}
		_introScreenCG.alpha = 0.0f;
		
		IsReady = true;
		_beerMove.StartBeerMove();
		
		_barrelMoutingAnimator.SetTrigger("GetDown");
		_barrelsAnimator.SetTrigger("GetDown");
		yield return new WaitForSeconds(1.0f);
		
		// Setting Intro starts Update's countdown while score and clock stay paused.
		Intro = true;
		_audioCountdown.Play();
		// Selects and activates the input field so typing goes straight into it without a click.
		EventSystem.current.SetSelectedGameObject(_keyboardInput.InputField.gameObject, null);
		_keyboardInput.InputField.Select();
    	_keyboardInput.InputField.ActivateInputField();
		yield return new WaitForSeconds(3.0f);
		
		// The first jet is drawn without checking _lastRandomDirtyJet. Clearing Intro then starts
		// score and clock ticking.
		RandomDirtyJet = Random.Range(0, 4);
		Intro = false;
		_beerJet0.color = new Color(_beerJet0.color.r, _beerJet0.color.g, _beerJet0.color.b, 1.0f);
		_beerJet1.color = new Color(_beerJet1.color.r, _beerJet1.color.g, _beerJet1.color.b, 1.0f);
		_beerJet2.color = new Color(_beerJet2.color.r, _beerJet2.color.g, _beerJet2.color.b, 1.0f);
		_beerJet3.color = new Color(_beerJet3.color.r, _beerJet3.color.g, _beerJet3.color.b, 1.0f);
		
		_keyboardInput.GenerateNextQuiz();
		_audioSource.Play();
		StartCoroutine("SetRandomJet");
		
	}
	
	IEnumerator FadeOut(){
		// Fades the countdown digit from its current alpha by 0.0235 per frame.
		float alpha = _introTimeoutText.color.a;
		while(_introTimeoutText.color.a > 0.0f){
			alpha -= 0.0235f;
			_introTimeoutText.color = new Color(_introTimeoutText.color.r, _introTimeoutText.color.g, _introTimeoutText.color.b, alpha);
			yield return null;
		}
		_introTimeoutText.color = new Color(_introTimeoutText.color.r, _introTimeoutText.color.g, _introTimeoutText.color.b, 0.0f);
	}
	
	IEnumerator SetRandomJet(){
		while(!Intro && !End){
			// The integer Random.Range excludes its upper bound, so the wait is 1 or 2 seconds.
			// The new index may repeat the current one; the loop condition is rechecked only after
			// each change.
			int randomTimeToWait = Random.Range(1, 3);
			yield return new WaitForSeconds(randomTimeToWait);
			RandomDirtyJet = Random.Range(0, 4); 
			yield return null;
		}
	}
	
	IEnumerator FadeInEndScreen(){
		// Starts from the group's current alpha and pins it at 1 when done.
		float alpha = _endScreenCG.alpha;
		while(_endScreenCG.alpha < 1.0f){
			alpha += 0.0225f;
			_endScreenCG.alpha = alpha;
			yield return null;
		}
		_endScreenCG.alpha = 1.0f;
	}
	
	IEnumerator FoamsFadeHandler(){
		// Per frame, alpha1 falls and alpha0 rises by 0.035, about 29 frames. The foam at
		// BeerMove's current position fades out, while the other foams below full alpha follow
		// alpha0 upward. The position is reread each frame.
		float alpha1 = 1.0f;
		float alpha0 = 0.0f;
		while(alpha1 > 0.0f){
			alpha1 -= 0.035f;
			alpha0 += 0.035f;
			foreach(Image img in _espumasBeer){
				if(img.name.IndexOf(_beerMove.CurrentPosition.ToString()) != -1){
					img.color = new Color(img.color.r, img.color.g, img.color.b, alpha1);
				}else if(img.color.a < 1.0f){
					img.color = new Color(img.color.r, img.color.g, img.color.b, alpha0);
				}
			}
			foreach(Image img in _espumasMierda){
				if(img.name.IndexOf(_beerMove.CurrentPosition.ToString()) != -1){
					img.color = new Color(img.color.r, img.color.g, img.color.b, alpha1);
				}else if(img.color.a < 1.0f){
					img.color = new Color(img.color.r, img.color.g, img.color.b, alpha0);
				}
			}
			yield return null;
		}
	}
	
	/// <summary>
	/// Shows one of the three images for one second, then hides all three. An earlier run ending
	/// hides whatever a later run is showing.
	/// </summary>
	IEnumerator MMMegaTexts(int i_index){
		if(i_index == 1){
			_rrright.enabled = true;
			_wwwrong.enabled = false;
			_wwweldone.enabled = false;
		}else if(i_index == 2){
			_rrright.enabled = false;
			_wwwrong.enabled = true;
			_wwweldone.enabled = false;
		}else if(i_index == 3){
			_rrright.enabled = false;
			_wwwrong.enabled = false;
			_wwweldone.enabled = true;
		}
		yield return new WaitForSeconds(1);
		_rrright.enabled = false;
		_wwwrong.enabled = false;
		_wwweldone.enabled = false;
	}
}
