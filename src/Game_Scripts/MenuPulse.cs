/*
 * Pulses a material's alpha, giving each object a random phase and speed so several pulsing
 * objects drift apart.
 */
using UnityEngine;

public class MenuPulse : MonoBehaviour {

	Renderer thisRenderer;

	public float pulseSpeed = 4f;
	public float maxBrightness = 1.4f;
	public float minBrightness = 0.4f;


	float ranStartValue;
	float ranSpeedValue;


	void Start () {
		thisRenderer = gameObject.GetComponent <Renderer> ();
		ranStartValue = Random.Range (0.1f, 1f);
		ranSpeedValue = Random.Range (0.1f, 2f);

	}

	void Update () {
		// Alpha bounces between minBrightness and maxBrightness, 0.4 to 1.4 by default; the random
		// speed term only lengthens the period.
		Color newColor = new Color(1.0f, 1.0f, 1.0f, Mathf.PingPong (Time.time / (pulseSpeed + ranSpeedValue) + ranStartValue, maxBrightness - minBrightness) + minBrightness);
		thisRenderer.material.color = newColor;

	}
}
