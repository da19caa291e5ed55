/*
 * Animates a level progress slider by moving stored experience into it a fixed step per frame,
 * raising the level label whenever the slider fills, and saving both values to UIDatabaseScript
 * after every step until the experience reaches zero.
 */
using UnityEngine;

public class levelProgressBarScript : MonoBehaviour {
	public float needToEmpiricalValue  = 100;	
	public float progressBarSpeed = 5;
	private UISlider levelProgressBar;
	private UILabel levelNum;
	private float numberOfSteps;
	private float empiricalValue = 120;
	private float addValue = 0.01f;
	private int currentLevel;
	private float temporary;
	
	private void setEmpiricalValue(float n){
		empiricalValue = n;
	}
	
	private void setCurrentLevel(int n){
		currentLevel = n;
	}
	
	private void startProgressBarEvent(){
		print("empiricalValue" + empiricalValue);
		
		levelProgressBar.rawValue += numberOfSteps;
		empiricalValue -= numberOfSteps;
		// A full slider wraps back to zero and raises the level, so any amount past 1 is
		// discarded.
		if(levelProgressBar.rawValue >= 1){
			currentLevel++;
			levelProgressBar.rawValue = 0;
			levelNum.text = currentLevel.ToString();
		}
		if(empiricalValue <= 0){
			empiricalValue = 0;
		}
		
		UIDatabaseScript.setLastEmpiricalValue(empiricalValue);				
		UIDatabaseScript.setCurrentLevelNum(currentLevel);
	}
	
	private void init(){
		levelProgressBar = this.gameObject.GetComponent<UISlider>();
		levelNum = this.gameObject.GetComponentInChildren<UILabel>();	
		
		// The step is progressBarSpeed divided by needToEmpiricalValue; with the defaults, 5 / 100
		// = 0.05, so the slider fills in 20 frames.
		numberOfSteps = (1 / needToEmpiricalValue) * progressBarSpeed;
		
		empiricalValue = UIDatabaseScript.getLastEmpiricalValue();
		
		levelProgressBar.rawValue = 0;
		levelNum.text = UIDatabaseScript.getCurrentLevelNum().ToString();
		currentLevel = UIDatabaseScript.getCurrentLevelNum();
	}
	// Use this for initialization
	void Start () {
		init();
	}
	// Update is called once per frame
	void Update () {
		if(empiricalValue > 0){
			startProgressBarEvent();
		}
	}
}
