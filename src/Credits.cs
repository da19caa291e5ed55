/*
 * Toggles the credit object and its children when Z is released while left Ctrl and left Alt are
 * held.
 */
using UnityEngine;

public class Credits : MonoBehaviour {
	public GameObject credit;
		
	void Update () {
		if (Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.LeftAlt)&& Input.GetKeyUp(KeyCode.Z)) {
			if(credit.active) {
			credit.SetActiveRecursively(false);
			}else{
			credit.SetActiveRecursively(true);
			}
		}
	}
}
