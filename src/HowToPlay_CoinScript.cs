/*
 * Decrements the static tutorial coin count each time a Player-tagged collider enters this
 * trigger.
 */
using UnityEngine;

public class HowToPlay_CoinScript : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		if(other.tag != "Player"){ 
			return;
		}
		
		HowToPlayInSceneScript.coin--;
		
		
	}
}
