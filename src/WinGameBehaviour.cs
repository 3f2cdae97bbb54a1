using UnityEngine;

public class WinGameBehaviour : MonoBehaviour {
	private PlayerBehaviour player;
	private float disntanceToPlayer;
	public float distanceToWin = 2;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Looked up every frame.
		player = FindObjectOfType(typeof(PlayerBehaviour)) as PlayerBehaviour;
		disntanceToPlayer = Vector3.Distance(player.transform.position, transform.position);
		if(disntanceToPlayer <= distanceToWin){
			// Destroyed before AddLight so it is counted once; AddLight may load YouWin.
			Destroy(gameObject);
			player.AddLight();
		}
			
	}
}
