/*
 * Shows shield and blood-bag effects that follow their owner. Start creates hidden instances of
 * the three prefabs, and Update moves the active ones onto the owner each frame. ReduceDamage
 * turns the shield on for shieldLastTime seconds. GetBloodBag runs a timed two-stage blood effect.
 */
using UnityEngine;
using System.Collections;

public class Buff : MonoBehaviour {
	public GameObject shieldPrefab;
	public GameObject blood1Prefab;
	public GameObject blood2Prefab;
	public float shieldLastTime = 10f;
	public float bloodLastTime = 3f;
	
	private bool getShield = false;
	private bool gerBloodBag = false;
	
	private float shieldTimer = 0f;
	
	private GameObject shield;
	private GameObject blood1;
	private GameObject blood2;
	
	void Start () {
		shield = Instantiate(shieldPrefab, this.transform.position, shieldPrefab.transform.rotation) as GameObject;
		shield.SetActiveRecursively(false);
		
		blood1 = Instantiate(blood1Prefab, this.transform.position, blood1Prefab.transform.rotation) as GameObject;
		blood1.active = false;
		
		blood2 = Instantiate(blood2Prefab, this.transform.position, blood2Prefab.transform.rotation) as GameObject;
		blood2.active = false;
	}
	
	void Update () {
		if(getShield) {
			shieldTimer += Time.deltaTime;
			if(shieldTimer > shieldLastTime) {
				getShield = false;
				shieldTimer = 0f;
				shield.SetActiveRecursively(false);
				return;
			}else {
				shield.transform.position = this.transform.position;
			}
		}
		
		if(gerBloodBag) {
			blood1.transform.position = this.transform.position;
			blood2.transform.position = this.transform.position;
		}
	}
	
	public bool GetShield() {
		return getShield;
	}
	public void ReduceDamage() {
		getShield = true;
		// Calling this again while shielded restarts the full duration rather than adding to it.
		shieldTimer = 0f;
		shield.SetActiveRecursively(true);
		shield.SendMessage("Play");
	}
	
	public void GetBloodBag() {
		blood1.active = false;
		blood2.active = false;
		gerBloodBag = true;
		// The coroutine is stopped and started by name, so a new pickup cancels a running sequence
		// and starts it over.
		StopCoroutine("PlayBloodBagEffect");
		StartCoroutine("PlayBloodBagEffect");
	}
	
	/// <summary>
	/// With bloodLastTime at 3, blood1 shows from 0 to 3 seconds and blood2 from 0.5 to 3.5
	/// seconds. gerBloodBag stays true until the end, so Update keeps both on the owner.
	/// </summary>
	private IEnumerator PlayBloodBagEffect() {
		blood1.active = true;
		blood1.SendMessage("Play");
		yield return new WaitForSeconds(0.5f);
		blood2.active = true;
		yield return new WaitForSeconds(bloodLastTime - 0.5f);
		blood1.active = false;
		yield return new WaitForSeconds(0.5f);
		blood2.active = false;
		gerBloodBag = false;
	}
}
