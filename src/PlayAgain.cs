using UnityEngine;

public class PlayAgain : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Space restarts the game only once it is ready and has ended, so it never overlaps the
		// menu's Space handling.
		if (GameController.ThisInstance.IsReady && Input.GetKeyDown (KeyCode.Space) && GameController.ThisInstance.End) {
			GameController.ThisInstance.PlayGame ();
		}
	}
}
