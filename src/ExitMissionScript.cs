/*
 * Stops the type sound whenever this object is disabled, using the MusicAndSoundManagerScript
 * found by name in Awake.
 */
using UnityEngine;

public class ExitMissionScript : MonoBehaviour {
	private MusicAndSoundManagerScript musicAndSoundManagerScript;
	void Awake () {
		musicAndSoundManagerScript=(MusicAndSoundManagerScript)GameObject.Find("MusicAndSoundManagerScript").GetComponent("MusicAndSoundManagerScript");
	}

	void OnDisable () {
		musicAndSoundManagerScript.turnOffTypeSound();
	}
}
