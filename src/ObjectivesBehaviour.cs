/*
 * Keeps one completion flag per objective renderer. ShowObjectives and HideObjectives toggle the
 * paper and the completed entries, guarded by isShow so they act only when the state changes.
 * setNewObjective takes a 1-based id, and YouWin loads once every flag is set.
 */
using UnityEngine;

public class ObjectivesBehaviour : MonoBehaviour {
	public Renderer[] objectives;
	private bool[] checkObjectives;
	public Renderer paper;
	
	// Use this for initialization
	void Start () {
		checkObjectives = new bool[objectives.Length];
		HideObjectives();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ShowObjectives(){
		if(!isShow){
			for (int i = 0; i < objectives.Length; i++) {
				if(checkObjectives[i])
					objectives[i].enabled = true;
			}
			paper.enabled = true;	
			isShow = true;
		}
	}
	
	public void HideObjectives(){
		if(isShow){
			for (int i = 0; i < objectives.Length; i++) {
				objectives[i].enabled = false;
			}
			isShow = false;
			paper.enabled = false;
		}
	}
	
	/// <summary>
	/// Starts true so that the HideObjectives call in Start actually hides everything.
	/// </summary>
	private bool isShow = true;
	
	public void setNewObjective(int idObjective){
		// The id is 1-based, so id 1 sets index 0. An id of 0, or one above the objective count,
		// is out of range.
		checkObjectives[idObjective  - 1] = true;
		CheckEndGame();
	}
	
	private void CheckEndGame(){
		bool check = true;
		for (int i = 0; i < checkObjectives.Length; i++) {
			if(!checkObjectives[i]){
				check = false;
			}
		}
		
		if(check){			
			Application.LoadLevel("YouWin");
		}
	}
}
