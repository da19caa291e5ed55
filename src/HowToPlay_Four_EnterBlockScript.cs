/*
 * When a layer-8 collider enters, ends step four if the step is 4 before advancing, then advances
 * by one. It ends step seven when the new step is 8, e.g. 7 becomes 8.
 */
using UnityEngine;

public class HowToPlay_Four_EnterBlockScript : MonoBehaviour {

	public HowToPlayInSceneScript howToPlayInSceneScript;
	
	
	void OnTriggerEnter(Collider other)
	{
		
		if(other.gameObject.layer == 8)
		{
			if(HowToPlayManagerScript.getCurrentSteps() == 4)
			{
				howToPlayInSceneScript.end_Four_Step();
			}
			
				
			HowToPlayManagerScript.setCurrentSteps(HowToPlayManagerScript.getCurrentSteps()+1);
			
			if(HowToPlayManagerScript.getCurrentSteps() == 8)
			{
				howToPlayInSceneScript.end_Seven_Step();
			}
		}
		
	}
}
