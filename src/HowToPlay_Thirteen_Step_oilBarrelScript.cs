/*
 * Keeps the barrel's Explosive and MeshCollider off until startThirteenStep turns them on. Each
 * LateUpdate sets the static oilBarrel count to 0 once the barrel's MeshRenderer is disabled.
 */
using UnityEngine;

public class HowToPlay_Thirteen_Step_oilBarrelScript : MonoBehaviour {
	
	private MeshRenderer oilBarrel;
	
	void Awake () {
		gameObject.GetComponent<Explosive>().enabled = false;
		gameObject.GetComponent<MeshCollider>().enabled = false;
		oilBarrel = gameObject.GetComponent<MeshRenderer>();
	}
	
	public void startThirteenStep()
	{
		gameObject.GetComponent<Explosive>().enabled = true;
		gameObject.GetComponent<MeshCollider>().enabled = true;
	}
	
	void LateUpdate()
	{
		if(!oilBarrel.enabled)
		{
			HowToPlayInSceneScript.oilBarrel = 0;
		}
	}
}
