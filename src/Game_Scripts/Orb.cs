using UnityEngine;

public class Orb : MonoBehaviour {

	AudioSource audioSource;
	public AudioClip sparkleSound;


	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
