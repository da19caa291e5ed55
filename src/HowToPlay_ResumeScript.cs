/*
 * Both the press and the release send setESCNum(1) to the HowToPlayInSceneScript on the object
 * named HowToPlay.
 */
using UnityEngine;

public class HowToPlay_ResumeScript : MonoBehaviour {

	HowToPlayInSceneScript howToPlayInSceneScript;

	void Awake()
	{
		howToPlayInSceneScript = GameObject.Find("HowToPlay").GetComponent<HowToPlayInSceneScript>();
	}
	 
	void OnPress (bool isPressed) 
	{
		howToPlayInSceneScript.setESCNum(1);
	}
}
