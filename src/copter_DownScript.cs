/*
 * Finds the music and sound manager on wake and plays the copter-down sound every time this object
 * becomes enabled.
 */
using UnityEngine;

public class copter_DownScript : MonoBehaviour {
	private MusicAndSoundManagerScript musicAndSoundManagerScript;
	// Use this for initialization
	void Awake () {
		musicAndSoundManagerScript = GameObject.Find("MusicAndSoundManagerScript").GetComponent<MusicAndSoundManagerScript>();
	}
	
	void OnEnable () {
		musicAndSoundManagerScript.turnOnCopterDownSound();
	}
}
