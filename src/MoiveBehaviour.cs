/*
 * Plays a flipbook. It loads every Texture2D under the Resources folder and shows the next one
 * every rateImages seconds, holding the last one. It loads nextScene when the audio stops.
 */
using UnityEngine;

public class MoiveBehaviour : MonoBehaviour {
	private Object[] textures;
	public float rateImages = 0.2f;	
	private float currentTime;
	private int indexImage;
	public string nextScene = "GamePlay 1";
	public string folder="video";
	public bool canSkipp;
	void Start () {
		textures = Resources.LoadAll(folder,typeof(Texture2D));
	}
	
	// Update is called once per frame
	void Update () {
		currentTime += Time.deltaTime;
		if(currentTime > rateImages){
			currentTime = 0;
			if(indexImage < textures.Length)
				renderer.material.mainTexture = textures[indexImage] as Texture;
			indexImage ++;
		}
		// && binds tighter than ||, so Return skips only when canSkipp is set, while the audio
		// ending always moves on.
		if(!audio.isPlaying || Input.GetKeyDown(KeyCode.Return) && canSkipp)
			Application.LoadLevel(nextScene);
	}
}
