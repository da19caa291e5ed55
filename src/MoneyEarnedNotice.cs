/*
 * Restarts a pooled notice as a "+amount" label, places it at once with the camera offset, and
 * plays the coin sound when one is assigned.
 */
using UnityEngine;

public class MoneyEarnedNotice : Notice
{
	public SoundSource getCoinSource;
	
	public override void Init(int num, ShooterGameCamera camera)
	{
		curDis = 0;
		state = State.Start;
		label.text = "+" + num;
		ptrCamera = camera;
		Vector3 pos = orginPos;
		pos.y -= ptrCamera.GetAngleV() * 6;
		pos.x += (ptrCamera.GetFOV() - 70) * 1.5f;
		transform.localPosition = pos;
		if(getCoinSource != null)
		{
			getCoinSource.Play();
		}
	}
}
