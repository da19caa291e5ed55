using UnityEngine;

public class MissionScript : MonoBehaviour {
	
	/****
	 * This script opens or closes the game Tutorial UI.
	 * MissionScript script work with the SelectLevel_BuyPromptSecondContinueButton.cs.
	 */

	public GameObject missionWindow; // Store game object Tutorial window panel. 
	
	private bool trunOffOrturnOnMission; // Open or close Tutorial flag.
	

	/***********
	 * Setters *
	 ***********/
	public void setTurnOffOrTurnOnMission(bool judge){
		trunOffOrturnOnMission = judge;
	}

	/*******************
	 * Object Lifetime *
	 *******************/
	void init(){
		trunOffOrturnOnMission = false;
	}

	void Start () {
		init();
	}

	void Update () {
		
		// The window is forced on every frame while the flag is set, and hidden only if it is
		// still active.
		if(trunOffOrturnOnMission && missionWindow != null){
			
			missionWindow.SetActiveRecursively(true);

			
		}else
			if(missionWindow != null && missionWindow.active)
			missionWindow.SetActiveRecursively(false);
	}

}
