using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Space starts the game the same way the menu button does.
		if (Input.GetKeyDown (KeyCode.Space)) {
			StartGame ();
		}
	}

	public void StartGame(){
		SceneManager.LoadScene ("Main");
	}
}
