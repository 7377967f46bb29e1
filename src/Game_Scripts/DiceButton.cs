using UnityEngine;
using UnityEngine.UI;

public class DiceButton : MonoBehaviour {


	public Button diceButtonGO;
	// Use this for initialization
	void Start () {
		// Disabling only the Button component blocks clicks but keeps the button visible.
		diceButtonGO.enabled = false;
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void updateButton(){
	}

}
