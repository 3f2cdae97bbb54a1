using UnityEngine;

/// <summary>
/// Removes its object once timeToDestroy seconds have passed; EventsBehaviour adds it to the scare
/// props by name.
/// </summary>
public class DestroyAfterTimeBehaviour : MonoBehaviour {
	public float timeToDestroy;
	private float currentTimeToDestroy;
	
	// Update is called once per frame
	void Update () {
		currentTimeToDestroy += Time.deltaTime;
		if(currentTimeToDestroy > timeToDestroy)
			Destroy(gameObject);
	}
}
