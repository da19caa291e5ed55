/*
 * Completes once the player has defused every bomb in timeBombs. Init activates and arms each
 * bomb. Removed, relayed from each TimeBomb, counts up and updates the HUD until the count reaches
 * the array's length.
 */
using UnityEngine;

// 拆除炸弹任务
public class RemoveTimeBomb : Mission
{
	public GameObject[] timeBombs;

	int num;
	int curNum;

	void Start()
	{
		num = timeBombs.Length;
	}

	public override void Init()
	{
		foreach (GameObject gameObj in timeBombs)
		{
			gameObj.SetActiveRecursively(true);
			gameObj.SendMessage("Init");
		}

		curNum = 0;
		completed = false;
		MessageCenter.Instance().UpdateMissionState("TimeBomb", curNum, num);
	}

	public void Removed()
	{
		if(completed)
		{
			return;
		}
		curNum++;
		
		MessageCenter.Instance().UpdateMissionState("TimeBomb", curNum, num);

		if (curNum == num)
		{
			completed = true;
		}
	}

	public override void MyReset()
	{
		foreach (GameObject gameObj in timeBombs)
		{
			gameObj.SetActiveRecursively(false);
		}
	}
}
