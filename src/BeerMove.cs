using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BeerMove : MonoBehaviour 
{
	//VARIABLES PUBLICAS
	public AudioSource _deslizamiento;

	//VARIABLES PRIVADAS
	private float _lerpTime = 0.65f;
	private float _lerpIntroTime = 2;
	private float _currentLerpTime;
	
	private int _currentPos;
	private Transform _beerT;
	private Vector3 _nextPos;

	private Vector3 _pos0;
	private Vector3 _pos1;
	private Vector3 _pos2;
	private Vector3 _pos3;

	private CanvasGroup _welcomeScreen;

	private bool _intro;
	private bool _lerp;
	private bool _introLerp;
	private bool _isRandom;

	private Text _debugBeerPosition;

	//GETTERS Y SETTERS
	public int CurrentPosition{
		get{return _currentPos;}
		// Values outside 0–3 update the label but leave _nextPos unchanged.
		set{
			_currentPos = value;
			_debugBeerPosition.text = "Beer Position " + _currentPos;
			if(_currentPos == 0){
				_nextPos = _pos0;
			}
			else if(_currentPos == 1){
				_nextPos = _pos1;
			}
			else if(_currentPos == 2){
				_nextPos = _pos2;
			}
			else if(_currentPos == 3){
				
				_nextPos = _pos3;
			}
		}
	}

	//FUNCIONES
	void Start () 
	{
		//Inicializar variables

		//booleanos
		_intro = false;
		_lerp = false;
		_isRandom = false;

		//Objetos
		_beerT = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();

		//cambiamos la posicion inicial a la izquierda de la pantalla
		_beerT.localPosition = new Vector3(-600, _beerT.localPosition.y, _beerT.localPosition.z);

		// Targets keep the glass's own height and sit 7 units left of each barrel centre.
		_pos0 = new Vector3(GameObject.Find("Barrel0").GetComponent<RectTransform>().localPosition.x - 7, _beerT.localPosition.y, 0);
		_pos1 = new Vector3(GameObject.Find("Barrel1").GetComponent<RectTransform>().localPosition.x - 7, _beerT.localPosition.y, 0);
		_pos2 = new Vector3(GameObject.Find("Barrel2").GetComponent<RectTransform>().localPosition.x - 7, _beerT.localPosition.y, 0);
		_pos3 = new Vector3(GameObject.Find("Barrel3").GetComponent<RectTransform>().localPosition.x - 7, _beerT.localPosition.y, 0);

		_debugBeerPosition = GameObject.Find("DebugBeerPosition").GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		//Entramos en Input, solo si se han cumplido la condiciones
		if(GameController.ThisInstance.IsReady && !GameController.ThisInstance.Intro && !GameController.ThisInstance.End){
			//COMPROBAR SI SE ESTA PULSANDO TECLA SI EL JUGADOR NO ESTA YA EN UNA DE LAS POSICIONES EXTREMAS
			if(Input.GetKeyDown(KeyCode.LeftArrow) && !GameController.ThisInstance.IsMoving){
				//Si estaba en reposo, se activa el audio
				if(!_deslizamiento.isPlaying){
					_deslizamiento.Play();
				}
				//Si no esta en la posicion 0
				if(_currentPos > 0)
				{
					//En lugar de asignar la posicion de manera mágica llamaremos a la propiedad
					CurrentPosition--;
					// Restarting the timer per move; a press is ignored while IsMoving is true, so
					// moves never overlap.
					_currentLerpTime = 0.0f;
					_lerp = true;
					GameController.ThisInstance.IsMoving = true;

				}
			}

			//Derecha
			if(Input.GetKeyDown(KeyCode.RightArrow) && !GameController.ThisInstance.IsMoving){
				//Si estaba en reposo, se activa el audio
				if(!_deslizamiento.isPlaying){
					_deslizamiento.Play();
				}
				//Si no esta en la posicion 3
				if(_currentPos < 3)
				{
					CurrentPosition++;
					_currentLerpTime = 0.0f;
					_lerp = true;
					GameController.ThisInstance.IsMoving = true;
				}
			}

			if(_lerp)
				BeerLerp();
		}

		// Runs outside the input check so the intro can play while the game is not yet ready.
		if(_introLerp)
			BeerIntroLerp();
	}

	public void StartBeerMove(){
		// Every round starts with the glass at barrel 0, where the intro slides it.
		CurrentPosition = 0;
		_currentLerpTime = 0.0f;
		_introLerp = true;
		// Every 5 seconds _lerpTime is reset, random in 0.5–1.15 s only when _isRandom is set.
		InvokeRepeating("RandomLerpTime", 5, 5);
		_intro = true;
	}


	//Cambio de posiciones segun un movimiento tipo "Lerp", movimiento de Amortiguamiento
	void BeerLerp()
	{
		//Avanzar tiempo
		_currentLerpTime += Time.deltaTime;
		
		// Clamping to _lerpTime makes t exactly 1 on the last frame and releases IsMoving so input
		// is accepted again.
		if(_currentLerpTime > _lerpTime)
		{
			_currentLerpTime = _lerpTime;
			_lerp = false;
			GameController.ThisInstance.IsMoving = false;
		}

		float t = _currentLerpTime / _lerpTime;
			// Smootherstep 6t^5-15t^4+10t^3: at t=0.5 gives 0.5, at t=1 gives 1, so the glass
			// lands exactly on _nextPos on the clamped frame.
			t = t * t * t * (t * (6f * t - 15f) + 10f);

		// Lerp starts from the current position each frame, so motion eases faster than the curve
		// alone; the final frame with t=1 still snaps to the target.
		_beerT.localPosition = Vector3.Lerp(_beerT.localPosition, _nextPos, t);
	}

	void BeerIntroLerp()
	{
		//Avanzar tiempo
		_currentLerpTime += Time.deltaTime;
		
		if(_currentLerpTime > _lerpIntroTime)
		{
			_currentLerpTime = _lerpIntroTime;
			_introLerp = false;
		}

		float t = _currentLerpTime / _lerpIntroTime;
		t = t * t * t * (t * (6f * t - 15f) + 10f);

		// The intro always ends at barrel 0, matching _currentPos starting at 0.
		_beerT.localPosition = Vector3.Lerp(_beerT.localPosition, _pos0, t);
	}

	void RandomLerpTime(){
		if(_isRandom)
			_lerpTime = Random.Range(0.5f, 1.15f);
		else
			_lerpTime = 0.65f;
	}

	//Iniciar animación de entrada del sprite en las barricas cuando entra en escena
	IEnumerator Begin()
	{
		//Inicializar variable
		_currentLerpTime = 0.0f;

		//Hasta que no llegue al countdown no hay lerp
		yield return new WaitForSeconds(3);
		
		_introLerp = true;

		InvokeRepeating("RandomLerpTime", 5, 5);
		
		_intro = true;
	}
}
