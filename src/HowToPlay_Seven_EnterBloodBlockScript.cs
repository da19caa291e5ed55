/*
 * A layer-8 collider entering advances the tutorial step by one and then destroys this object.
 */
using UnityEngine;

public class HowToPlay_Seven_EnterBloodBlockScript : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.layer == 8)
		{
			HowToPlayManagerScript.setCurrentSteps(HowToPlayManagerScript.getCurrentSteps()+1);
			Destroy(gameObject);
		}
	}
}
