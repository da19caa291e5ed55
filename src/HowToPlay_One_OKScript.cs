/*
 * A click, or Space held at step 3, sets the step to 4 and ends step three; Space also disables
 * grenades.
 */
using UnityEngine;

public class HowToPlay_One_OKScript : MonoBehaviour {
	
	public HowToPlayInSceneScript howToPlayInSceneScript;
	
	void OnClick()
	{
		HowToPlayManagerScript.setCurrentSteps(3);
		HowToPlayManagerScript.setCurrentSteps(HowToPlayManagerScript.getCurrentSteps()+1);
		howToPlayInSceneScript.end_Three_Step();
	}
	
	void Update () {
		
		if(HowToPlayManagerScript.getCurrentSteps() == 3)
		{
			// GetKey repeats while held, but the step leaves 3 on the first frame, so this runs
			// once.
			if(Input.GetKey(KeyCode.Space))
			{
				HowToPlayManagerScript.setCurrentSteps(3);
				HowToPlayManagerScript.setCurrentSteps(HowToPlayManagerScript.getCurrentSteps()+1);
				howToPlayInSceneScript.end_Three_Step();
				GameInput.Instance().DisableGrenade();
			}
		}
		
	}
}
