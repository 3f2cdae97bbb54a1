/*
 * Plays the heartbeat animation and sound every timeToHit seconds. Other scripts shorten timeToHit
 * to make it beat faster.
 */
using UnityEngine;

public class HeartHudBehaviour : MonoBehaviour {
	private float currentTimeToHit;
	public float timeToHit = 2;
	
	void Start () {
	
	}
	
	void Update () {
		currentTimeToHit += Time.deltaTime;
		if(currentTimeToHit > timeToHit){
			currentTimeToHit = 0;
			animation.Play();
			audio.Play();
		}
	}
}
