/*
 * Plays the enter prompt and the type sound each time this object is enabled, and calls
 * turnOffCancelPrompt when it is disabled. It does neither if Awake found no
 * MusicAndSoundManagerScript component.
 */
using UnityEngine;

public class EnterAndCancelPromptScript : MonoBehaviour {
	private MusicAndSoundManagerScript musicAndSoundManagerScript;
	void Awake () {
		musicAndSoundManagerScript=(MusicAndSoundManagerScript)GameObject.Find("MusicAndSoundManagerScript").GetComponent("MusicAndSoundManagerScript");
	}
	
	void OnEnable () {
		if(musicAndSoundManagerScript!=null){
			musicAndSoundManagerScript.turnOnEnterPrompt();
			musicAndSoundManagerScript.turnOnTypeSound();
		}
	}
	
	void OnDisable () {
		if(musicAndSoundManagerScript!=null){
			musicAndSoundManagerScript.turnOffCancelPrompt();
		}
	}
}
