/*
 * Runs the main menu from the keyboard and from public button methods. While the game controller
 * is not ready and the game has not ended, Space, O and C set a shared flag and start a coroutine
 * that plays the click, hides the button's base image until the key is released, then restores it
 * and calls the matching GameController action. Every coroutine clears all three flags when it
 * ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuHandler : MonoBehaviour {

	public AudioSource _click;

	public Image _optionsBtn;
	public Image _playBtn;
	public Image _creditsBtn;
	public Image _optionsImg;
	public Image _playImg;
	public Image _creditsImg;

	private bool _onOptions;
	private bool _onPlay;
	private bool _onCredits;
	private AudioSource _audioLogo;

	// Use this for initialization
	void Start () {
		_onOptions = false;
		_onPlay = false;
		_onCredits = false;
		_optionsBtn = GameObject.Find ("BtnOptions").GetComponent<Image> ();
		_playBtn = GameObject.Find ("BtnPlay").GetComponent<Image> ();
		_creditsBtn = GameObject.Find ("BtnCredits").GetComponent<Image> ();
		_optionsImg = GameObject.Find ("BtnOptionsBase").GetComponent<Image> ();
		_playImg = GameObject.Find ("BtnPlayBase").GetComponent<Image> ();
		_creditsImg = GameObject.Find ("BtnCreditsBase").GetComponent<Image> ();
		_audioLogo = GameObject.Find ("LogoMegaBEER").GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Menu keys are read only before the game is ready; once play starts, this handler ignores
		// them.
		if (!GameController.ThisInstance.IsReady) {

			if (Input.GetKeyDown (KeyCode.Space) && !GameController.ThisInstance.End) {
				OnPlayGame ();
			}

			if (Input.GetKeyDown (KeyCode.O) && !GameController.ThisInstance.End) {
				OnOptions ();
			}

			if (Input.GetKeyDown (KeyCode.C) && !GameController.ThisInstance.End) {
				OnCredits ();
			}
		}
	}

	public void OnPlayGame(){
		_onPlay = true;
		StartCoroutine("ChangeSpritePlay");
	}

	public void OnOptions(){
		_onOptions = true;
		StartCoroutine("ChangeSpriteOptions");
	}

	public void OnCredits(){
		_onCredits = true;
		StartCoroutine("ChangeSpriteCredits");
	}

	/// <summary>
	/// The flag is checked again after the wait because another menu coroutine finishing first
	/// clears every flag, and then this one skips its action.
	/// </summary>
	IEnumerator ChangeSpriteOptions(){

		if (_onOptions) {
			if (!_click.isPlaying) {
				_click.Play ();
			}
			_optionsImg.enabled = false;
		}

		// The action fires on key release; when started from a button click with O not held, the
		// loop ends at once.
		while (Input.GetKey (KeyCode.O)) {
			yield return null;
		}

		if (_onOptions) {
			GameController.ThisInstance.OptionsHandler ();
			_optionsImg.enabled = true;
		}

		_onOptions = false;
		_onPlay = false;
		_onCredits = false;
	}

	IEnumerator ChangeSpritePlay(){

		if (_onPlay) {
			if (!_click.isPlaying) {
				_click.Play ();
			}
			_playImg.enabled = false;
		}

		while (Input.GetKey (KeyCode.Space)) {
			yield return null;
		}

		if (_onPlay) {
			_playImg.enabled = true;
		}

		// The logo sound starts in the same frame that PlayGame is called.
		if (_onPlay) {
			_audioLogo.Play ();
			GameController.ThisInstance.PlayGame();
		}

		_onOptions = false;
		_onPlay = false;
		_onCredits = false;
	}

	IEnumerator ChangeSpriteCredits(){

		if (_onCredits) {
			if (!_click.isPlaying) {
				_click.Play ();
			}
			_creditsImg.enabled = false;
		}

		while (Input.GetKey (KeyCode.C)) {
			yield return null;
		}

		if (_onCredits) {
			GameController.ThisInstance.CreditsHandler();
			_creditsImg.enabled = true;
		}
	
		_onOptions = false;
		_onPlay = false;
		_onCredits = false;
	}
}
