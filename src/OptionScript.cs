using UnityEngine;

public class OptionScript : MonoBehaviour {
	
	/***********************
	 * Description:
	 * 
	 * This script for to control Option window setup information. Open and close it, setting Music and Sound and auto aim. 
	 * Because just for main menu scene, So this script just Awake GameSettings object.
	 * MainMenuManagerScript script with in together used.
	 ***********************/
	
	public Transform option; // for setup option ui display information.

	
	public UIImageButton turnOnMusicButton; // for to setup turn on music button.
	
	public UIImageButton turnOffMusicButton; // for to setup turn off music button.
	
	
	public UIImageButton turnOnSoundButton; // for to setup turn on sound button.
	
	public UIImageButton turnOffSoundButton; // for to setup turn off sound button.
	
	
	public UIImageButton turnOnAutoAimButton; // for to setup turn on auto aim button.
	
	public UIImageButton turnOffAutoAimButton; // for to setup turn off auto aim button.
	
	private bool musicJudge = true;
	private bool soundJudge = true;
	private bool autoAimJudge = true;

	private bool firstInitOption;

	private bool turnOffOrTurnOnOption; // Control open or close Player option window entity.

	private Transform music; // Store music entity.
	
	private Transform sound; // Store sound entity.
	
	/***********
	 * Setters *
	 ***********/
	public void setTurnOffTurnOnOption(bool judge){
		turnOffOrTurnOnOption = judge;
	}

	public void setTurnOffTurnOnSound(bool judge){
		soundJudge = judge;
		
		UIDatabaseScript.setTurnOnOrTurnOffSound(judge);
	}

	public void setTurnOffTurnOnMusic(bool judge){
		musicJudge = judge;
		
		UIDatabaseScript.setTurnOnOrTurnOffMusic(judge);
	}

	public void setTurnOffTurnOnAutoAim(bool judge){
		autoAimJudge = judge;
		
		UIDatabaseScript.setTurnOnOrTurnOffAutoAim(judge);
	}
	

	/*******************
	 * Object Lifetime *
	 *******************/
	void init(){
		// Starting with firstInitOption true lets Update skip a second hide, since init already
		// hid the window.
		firstInitOption = true;

		turnOffOrTurnOnOption = false;
		
		musicJudge = UIDatabaseScript.getTurnOnOrTurnOffMusic();

		soundJudge = UIDatabaseScript.getTurnOnOrTurnOffSound();

		autoAimJudge = UIDatabaseScript.getTurnOnOrTurnOffAutoAim();
		
		turnOffOption();
	}



	void Start () {
		init();
	}

	/// <summary>
	/// Redrawn every frame while open, so button sprites follow the flags as soon as a setter
	/// changes them.
	/// </summary>
	private void turnOnOption(){
		
		if(!option.gameObject.active)
			option.gameObject.SetActiveRecursively(true);

		if(musicJudge)
			turnOnMusic();
		else
			turnOffMusic();

		if(soundJudge)
			turnOnSound();
		else
			turnOffSound();

		if(autoAimJudge)
			turnOnAutoAim();
		else
			turnOffAutonAim();
	}

	private void turnOffOption(){

		option.gameObject.SetActiveRecursively(false);
	}

	private void turnOnMusic(){

		// The active choice keeps its normal sprite on hover and press; the other choice shows its
		// "_touch" sprite, so only the inactive button reacts.
		turnOnMusicButton.hoverSprite = turnOnMusicButton.normalSprite;
		turnOnMusicButton.pressedSprite = turnOnMusicButton.normalSprite;

		turnOffMusicButton.hoverSprite = turnOffMusicButton.normalSprite + "_touch";
		turnOffMusicButton.pressedSprite = turnOffMusicButton.normalSprite + "_touch";
	}

	private void turnOffMusic(){

		turnOffMusicButton.hoverSprite = turnOffMusicButton.normalSprite;
		turnOffMusicButton.pressedSprite = turnOffMusicButton.normalSprite;
		
		turnOnMusicButton.hoverSprite = turnOnMusicButton.normalSprite + "_touch";
		turnOnMusicButton.pressedSprite = turnOnMusicButton.normalSprite + "_touch";

	}

	private void turnOnSound(){

		turnOnSoundButton.hoverSprite = turnOnSoundButton.normalSprite;
		turnOnSoundButton.pressedSprite = turnOnSoundButton.normalSprite;
		
		turnOffSoundButton.hoverSprite = turnOffSoundButton.normalSprite + "_touch";
		turnOffSoundButton.pressedSprite = turnOffSoundButton.normalSprite + "_touch";

		
	}

	private void turnOffSound(){
		turnOffSoundButton.hoverSprite = turnOffSoundButton.normalSprite;
		turnOffSoundButton.pressedSprite = turnOffSoundButton.normalSprite;
		
		turnOnSoundButton.hoverSprite = turnOnSoundButton.normalSprite + "_touch";
		turnOnSoundButton.pressedSprite = turnOnSoundButton.normalSprite + "_touch";
	}

	private void turnOnAutoAim(){
		
		turnOnAutoAimButton.hoverSprite = turnOnAutoAimButton.normalSprite;
		turnOnAutoAimButton.pressedSprite = turnOnAutoAimButton.normalSprite;

		turnOffAutoAimButton.hoverSprite = turnOffAutoAimButton.normalSprite + "_touch";
		turnOffAutoAimButton.pressedSprite = turnOffAutoAimButton.normalSprite + "_touch";
	}
	
	private void turnOffAutonAim(){
		turnOffAutoAimButton.hoverSprite = turnOffAutoAimButton.normalSprite;
		turnOffAutoAimButton.pressedSprite = turnOffAutoAimButton.normalSprite;
		
		turnOnAutoAimButton.hoverSprite = turnOnAutoAimButton.normalSprite + "_touch";
		turnOnAutoAimButton.pressedSprite = turnOnAutoAimButton.normalSprite + "_touch";
	}
	
	void Update () {

		if(option != null){

			// Closing hides the window only once after it was open, rather than every frame.
			if(turnOffOrTurnOnOption){

				
				turnOnOption();

				firstInitOption = false;

			}else{
				// first to init option
				if(!firstInitOption){
					
					
					turnOffOption();
					
					firstInitOption = true;
				}

			}
		}

	}
}
