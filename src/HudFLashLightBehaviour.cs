/*
 * Scales the bar's height by charge: scale.y = startY * value / totalCharge. For example, a charge
 * of 10 out of 100 with startY 1 gives 0.1.
 */
using UnityEngine;

public class HudFLashLightBehaviour : MonoBehaviour {
	public Transform bar;
	private Vector3 startSizeBar;
	public float totalCharge = 100f;
	
	/// <summary>
	/// Captured in Awake, so the full-size scale is known before any SetValueBar call.
	/// </summary>
	void Awake () {
		startSizeBar = bar.transform.localScale;
	}
	
	
	public void SetValueBar(float valueToSet){
		Vector3 tempSize;
		tempSize = startSizeBar;
		tempSize.y = (startSizeBar.y*valueToSet)/totalCharge;
		bar.transform.localScale = tempSize;
	}
}
