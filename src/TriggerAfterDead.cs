/*
 * Waits interval seconds after WinAfterDead is called, then tells MessageCenter the game is
 * complete.
 */
using UnityEngine;
using System.Collections;

public class TriggerAfterDead : MonoBehaviour {
	public float interval = 3;

	public void WinAfterDead()
	{
		StartCoroutine(Settlement());
	}

	private IEnumerator Settlement()
	{
		yield return  new WaitForSeconds(interval);

		MessageCenter.Instance().GameComplete();
	}
}
