using UnityEngine;

public class BeerSprite : MonoBehaviour {

	private float _purity;

	public float Purity{
		get { return _purity; }
		// A full glass (100%) counts one beer and starts again empty.
		set { _purity = value;
			if(_purity >= 1.0f){
				GameController.ThisInstance.CountBeers++;
				GameController.ThisInstance.Score = 0.0f;
			}
		}
	}
}
