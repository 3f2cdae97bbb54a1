using UnityEngine;

public class WaterBehaviour : MonoBehaviour {
	public float speedWalter = 0.2f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		renderer.material.mainTextureOffset += new Vector2(speedWalter * Time.deltaTime,speedWalter * Time.deltaTime);
		// Keeps the normal map scrolling in step with the main texture.
		renderer.material.SetTextureOffset("_BumpMap", renderer.material.mainTextureOffset);
	}
}
