/*
 * On click, returns the menu through ButtonScript.selectWave_Back and sets
 * SelectLevel_WaveScript.openLevelIntroduce; ButtonScript is looked up by name in Awake.
 */
using UnityEngine;

public class SelectWave_BackScript : MonoBehaviour {

	private ButtonScript button;
	// Use this for initialization
	private void init () {
		button=(ButtonScript)GameObject.Find("ButtonScript").GetComponent("ButtonScript");
	}
	
	void Awake () {
		init ();
	}
	
	private void  OnClick () {
		button.selectWave_Back();
		SelectLevel_WaveScript.openLevelIntroduce=true;
	}
}
