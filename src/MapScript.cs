/*
 * Shows or hides the map object according to a flag set by setTurnOffTurnOnMap. Start hides it.
 * Update reactivates it every frame while the flag is on, and firstInitMap limits hiding to once
 * per switch-off.
 */
using UnityEngine;

public class MapScript : MonoBehaviour {
	public Transform map;
	private bool firstInitMap;
	private bool turnOffOrTurnOnMap;	
	public void setTurnOffTurnOnMap(bool judge){
		turnOffOrTurnOnMap = judge;
	}
	
	// Use this for initialization
	void init () {		
		firstInitMap = true;			
		turnOffOrTurnOnMap = false;
		turnOffMap();
	}
	void Start () {
		init();
	}

	#region turnOnEachObject
	void turnOnMap(){
		map.gameObject.SetActiveRecursively(true);		
	}
	#endregion
	
	#region turnOffEachObject
	void turnOffMap(){
		map.gameObject.SetActiveRecursively(false);		
	}
	#endregion	
	
	// Update is called once per frame
	void Update () {
		if(map != null){	
			if(turnOffOrTurnOnMap){
				turnOnMap();
				firstInitMap = false;
			}
			else if(!firstInitMap){
				turnOffMap();
				firstInitMap = true;
			}
		}	
	}
}
