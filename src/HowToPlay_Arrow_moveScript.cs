/*
 * Bobs the object between its Awake position and 5 units above it, holding each for 0.25 s, from
 * enable until disable.
 */
using UnityEngine;
using System.Collections;

public class HowToPlay_Arrow_moveScript : MonoBehaviour {

	private Vector3 start;
	private Vector3 end;
	
	private float dis = 5.0f;
	
	private float waitTime = 0.25f;
	void Awake () {
		start = gameObject.transform.localPosition;
		end = gameObject.transform.localPosition + Vector3.up * dis;
	}
	
	IEnumerator startMove()
	{
		gameObject.transform.localPosition = start;
		yield return new WaitForSeconds(waitTime);
		gameObject.transform.localPosition = end;
		yield return new WaitForSeconds(waitTime);
		// Restarting by name keeps the chain stoppable with StopCoroutine("startMove") in
		// OnDisable.
		StartCoroutine("startMove");
	}
	
	void Update () {
	}
	
	void OnEnable()
	{
		StartCoroutine("startMove");
	}
	
	void OnDisable()
	{
		StopCoroutine("startMove");
	}
}
