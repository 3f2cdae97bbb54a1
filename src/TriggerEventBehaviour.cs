using UnityEngine;

public class TriggerEventBehaviour : MonoBehaviour {
	public Events eventToActive;
	EventsBehaviour events;
	// Use this for initialization
	void Start () {
		events = FindObjectOfType(typeof(EventsBehaviour)) as EventsBehaviour;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "Player"){
			events.SwitchEvent(eventToActive);
			// Trap skull triggers are removed, and others only turn off their collider; each fires
			// once.
			if(eventToActive == Events.TRAPSKULL)
				Destroy(gameObject);
			else
				collider.enabled = false;
		}
	}
}
