/*
 * Shows a hint label on the main menu while how-to-play is on: each frame, manager state 1 shows
 * one label and state 2 the other, both only when the select-level state is 0, and a label whose
 * conditions fail is hidden.
 */
using UnityEngine;

public class NPCWritingDisplayScript : MonoBehaviour {

	private UILabel currentWriting;

	public MainMenuUIManagerScript mainMenuUIManager;

	/***********
	 * User Define
	 */

	public UILabel indicateClickWaveButton;

	public UILabel indicateClickWaveOneButton;

	void Display(UILabel last, UILabel next){
        // currentWriting stays null until the first Display, so this check covers the first call;
        // next must not be null.
        if ( last != null )
		    last.gameObject.active = false;

		next.gameObject.active = true;

		currentWriting = next;
	}

	void Awake () {
	}

	void initStart(){
	}

	void Start () {
		initStart();
	}

	void Update () {
		
	}

	void LateUpdate(){

		if( mainMenuUIManager.getCurrentState() == 1 && 
		    mainMenuUIManager.getCurrentSelectLevelStates() == 0 &&
		    HowToPlayManagerScript.getEnterHowToPlay()){
			Display(currentWriting,indicateClickWaveButton);
		}else{
			indicateClickWaveButton.gameObject.active = false;
		}

		if( mainMenuUIManager.getCurrentState() == 2 && 
		    mainMenuUIManager.getCurrentSelectLevelStates() == 0 &&
		    HowToPlayManagerScript.getEnterHowToPlay()){
			Display(currentWriting,indicateClickWaveOneButton);
		}else{
			indicateClickWaveOneButton.gameObject.active = false;
		}

	}

}
