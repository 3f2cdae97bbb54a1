using UnityEngine;

public class InteractObjectBehaviour : MonoBehaviour {
	private PlayerBehaviour player;
	public int indiceObjective;
	// Use this for initialization
	void Start () {
		player = FindObjectOfType(typeof(PlayerBehaviour)) as PlayerBehaviour;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Interact (){
		player.lanterna.animation.Play();
		audio.Play();
		// Turns off the whole object so it cannot be collected twice.
		gameObject.SetActiveRecursively(false);		
		// The index counts from 1, matching setNewObjective.
		player.objectives.setNewObjective(indiceObjective);
	}
}
