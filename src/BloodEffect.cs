/*
 * Spawn places a hit effect at a given point; Dead places a death effect there plus a bloodstain
 * at this object's own position.
 */
using UnityEngine;

public class BloodEffect : MonoBehaviour {

	public GameObject hitEffect;
	public GameObject deadEffect;
	public GameObject bloodstain;
	
	// Use this for initialization
	void Start () {
		
	}
	
	public void Spawn(Vector3 pos) {
		Instantiate(hitEffect, pos, Quaternion.identity);	
	}
	
	public void Dead(Vector3 pos) {
		Instantiate(deadEffect, pos, Quaternion.identity);
		Instantiate(bloodstain, this.transform.position, bloodstain.transform.rotation);	
	}
}
