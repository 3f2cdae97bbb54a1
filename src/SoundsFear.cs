/*
 * Every timeToPlaySound seconds, plays a random clip from soundsFears. The integer Random.Range
 * excludes its upper bound, so every index is valid, but an empty array fails when indexed.
 */
using UnityEngine;

public class SoundsFear : MonoBehaviour {
	public AudioClip[] soundsFears;
	private float currentTimeToPlaySound;
	public float timeToPlaySound = 10;
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		currentTimeToPlaySound += Time.deltaTime;
		if(currentTimeToPlaySound >= timeToPlaySound){
			currentTimeToPlaySound = 0;
			audio.clip = soundsFears[Random.Range(0,soundsFears.Length)];
			audio.Play();
		}
	}
}
