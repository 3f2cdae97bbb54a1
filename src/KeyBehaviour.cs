using UnityEngine;

/// <summary>
/// Key pickup hides the mesh and collider rather than destroying, and sets the flag that shows the
/// HUD key.
/// </summary>
public class KeyBehaviour : MonoBehaviour {
	private PlayerBehaviour player;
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
		renderer.enabled = false;
		collider.enabled = false;
		player.haveKey = true;
	}
}
