/*
 * Hides the wave selector's left arrow by moving it 1000 units right of its Awake position, and
 * puts it back when the displayed number is above SelectWaveScript's getDisplayButtonNum value.
 * The check runs in LateUpdate only while the select-level state is 0. Clicks go through
 * ButtonScript.selectWave_LeftArrow.
 */
using UnityEngine;

public class SelectWave_LeftArrowScript : MonoBehaviour {

	private ButtonScript button;
	private SelectWaveScript waveScript;
	private Vector3 startPoint;
	private Vector3 endPoint;
	private MainMenuUIManagerScript mainMenuUIManagerScript;
	// Use this for initialization
	private void init () {
		button=(ButtonScript)GameObject.Find("ButtonScript").GetComponent("ButtonScript");
		waveScript=(SelectWaveScript)GameObject.Find("SelectWave0Script").GetComponent("SelectWaveScript");
		mainMenuUIManagerScript=(MainMenuUIManagerScript)GameObject.Find("MainMenuUIManagerScript").GetComponent("MainMenuUIManagerScript");

		startPoint=gameObject.transform.localPosition;
		endPoint = gameObject.transform.localPosition + Vector3.right*1000;
	}
	
	void Awake () {
		init ();	
	}
	
	private void changeUIImageButton(int a,int b){
		// The arrow is hidden when the displayed number minus the display count is 0 or less.
		// Example: with count 3, number 3 gives 0 and hides it, and number 6 gives 3 and shows it.
		a-=b;
		if(a<=0){
			gameObject.transform.localPosition=endPoint;
		}
		else{
			gameObject.transform.localPosition=startPoint;
		}
	}
	
	private void  OnClick () {
		button.selectWave_LeftArrow();
	}
	
	void LateUpdate () {
		if(mainMenuUIManagerScript.getCurrentSelectLevelStates()==0){
			changeUIImageButton(waveScript.getCurrentDisplayWaveButtonNum(),waveScript.getDisplayButtonNum());
		}
	}
}
