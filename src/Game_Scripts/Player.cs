/*
 * Tracks player life through GiveTakeLife, which shakes the camera on any amount under 1, loads
 * the Death scene at zero and caps life at maxlife.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour {

	public float life = 100;
	public float maxlife = 100f;
	public BoardLocation currentBoardLocation;
	public Slider lifeSlider;

	public GameObject mainCam;




	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void GiveTakeLife(float ammount){
		life = life + ammount;
		if (ammount < 1f) {
			mainCam.GetComponent<CameraShake> ().shake = 0.5f;
		}
		if(life <= 0){
			SceneManager.LoadScene ("Death");
		}
		if(life >= maxlife){
			life = maxlife;
		}
		// The slider takes a fraction, for example 50 of 100 shows 0.5.
		lifeSlider.value = life / maxlife;
	}





}
