/*
 * A pickup that reacts to the player's E-key Interact message. It arms the hand flashlight, hides
 * itself, fills the HUD bar with the current charge, marks objective 1 and starts the FLASHLIGHT
 * prompt event.
 */
using UnityEngine;

public class FlashLightBehaviour : MonoBehaviour {
	private PlayerBehaviour player;
	private EventsBehaviour events;
	// Use this for initialization
	void Start () {
		player = FindObjectOfType(typeof(PlayerBehaviour)) as PlayerBehaviour;
		events = FindObjectOfType(typeof(EventsBehaviour)) as EventsBehaviour;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Interact (){
		player.handLanterna.SetActiveRecursively(true);
		player.lanterna.animation.Play();
		audio.Play();
		renderer.enabled = false;
		Destroy(transform.GetChild(0).gameObject);
		// Turning off the collider takes the pickup out of the player's raycast, so holding E does
		// not call Interact again.
		collider.enabled = false;
		player.hudFlashLight.SetValueBar(player.chargeFlashLight);
		player.objectives.setNewObjective(1);
		events.SwitchEvent(Events.FLASHLIGHT);
	}
}
