/*
 * Closes the tutorial NPC prompt and resumes step running on a click or on Space, and Space also
 * disables grenade input. Enabling the object plays the prompt and typing sounds, and disabling it
 * plays the cancel prompt sound. The Space check runs in Update, so it works only while this
 * component is enabled and active.
 */
using UnityEngine;

public class HowToPlay_AllSteps_OkScript : MonoBehaviour {
	
	
	public HowToPlayInSceneScript howToPlayInSceneScript;
	
	private MusicAndSoundManagerScript musicAndSoundManagerScript;
	
	void Awake () 
	{
		
		musicAndSoundManagerScript = GameObject.Find("MusicAndSoundManagerScript").GetComponent<MusicAndSoundManagerScript>();
	}
	
	void OnClick () 
	{
		howToPlayInSceneScript.setDisplayNpcPrompt(false);
		howToPlayInSceneScript.setRunStep(true);
	}
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Space))
		{
			howToPlayInSceneScript.setDisplayNpcPrompt(false);
			howToPlayInSceneScript.setRunStep(true);
			GameInput.Instance().DisableGrenade();
		}
	}
	
	void OnEnable()
	{
		if(musicAndSoundManagerScript != null)
		{
			musicAndSoundManagerScript.turnOnEnterPrompt();
			musicAndSoundManagerScript.turnOnTypeSound();
		}
		
		
	}
	
	void OnDisable()
	{
		if(musicAndSoundManagerScript != null)
		{
			musicAndSoundManagerScript.turnOffCancelPrompt();
		}
	}
}
