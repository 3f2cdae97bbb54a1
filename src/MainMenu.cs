/*
 * A scene switcher for the menu and lose screens. Return loads the intro from MainMenu or restarts
 * gameplay from YouLose, and Escape quits from either screen.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	public TextMesh textFeed;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Return))
			if(Application.loadedLevelName == "MainMenu")
			{
				Application.LoadLevel("IntroGame1");
				textFeed.text = "Carregando...";
			}
		if(Input.GetKeyDown(KeyCode.Return))
			if(Application.loadedLevelName == "YouLose")
			{
				Application.LoadLevel("GamePlay 1");
				textFeed.text = "Carregando...";
			}
		if(Input.GetKeyDown(KeyCode.Escape)){
				Application.Quit();
			}
	}
}
