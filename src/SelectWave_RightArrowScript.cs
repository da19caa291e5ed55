/*
 * Hides the wave selector's right arrow by moving it 1000 units right of its Awake position once
 * the displayed number reaches SelectWaveScript's getButtonsLen value. The check runs in
 * LateUpdate only while the select-level state is 0. Clicks go through
 * ButtonScript.selectWave_RightArrow.
 */
using UnityEngine;

public class SelectWave_RightArrowScript : MonoBehaviour {

	private ButtonScript button;
	private SelectWaveScript waveScript;
	private Vector3 startPoint;
	private Vector3 endPoint;
	private MainMenuUIManagerScript mainMenuUIManagerScript;
	private void init () {
		button=(ButtonScript)GameObject.Find("ButtonScript").GetComponent("ButtonScript");
		waveScript=(SelectWaveScript)GameObject.Find("SelectWave0Script").GetComponent("SelectWaveScript");
		startPoint=gameObject.transform.localPosition;
		endPoint = gameObject.transform.localPosition + Vector3.right*1000;
		mainMenuUIManagerScript=(MainMenuUIManagerScript)GameObject.Find("MainMenuUIManagerScript").GetComponent("MainMenuUIManagerScript");
	}
	
	void Awake () {
		init ();	
	}
	
	private void  OnClick () {
		button.selectWave_RightArrow();
	}
	
	private void changeUIImageButton(int a,int b){
		// Example with a total of 12: number 12 hides the arrow and number 9 shows it.
		if(a>=b){
			gameObject.transform.localPosition=endPoint;
		}
		else{
			gameObject.transform.localPosition=startPoint;
		}
	}
	
	void LateUpdate () {
		if(mainMenuUIManagerScript.getCurrentSelectLevelStates()==0){
			changeUIImageButton(waveScript.getCurrentDisplayWaveButtonNum(),waveScript.getButtonsLen());
		}
	}
}
