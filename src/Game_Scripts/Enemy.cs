/*
 * Holds an enemy's attack strength, orb count and board location, and plays its move clip; Awake
 * assigns the clip so PlayMoveSound needs no argument.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {

	public float attackStrength = 7;
	public float orbsToKill = 1;
	public BoardLocation currentBoardLocation;

	AudioSource audioSource;
	public AudioClip moveSound;

	void Awake () {
		audioSource = GetComponent <AudioSource>();
		audioSource.clip = moveSound;
	}

	public void PlayMoveSound(){
		audioSource.Play ();
	}


	// Update is called once per frame
	void Update () {
		
	}
}
