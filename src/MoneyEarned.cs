/*
 * Shows floating notices for money earned under this object. A notice that has finished is reused
 * before a new one is created from the prefab. The amount is cut to an int, so 12.9 shows as
 * "+12". Start finds the camera, so EarnMoney depends on Start having run.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoneyEarned : MonoBehaviour
{
	public GameObject earnedNoticePrefab;
	
	private List<MoneyEarnedNotice> earnedNotices;
	
	private ShooterGameCamera ptrCamera;
	
	// Use this for initialization
	void Start ()
	{
		earnedNotices = new List<MoneyEarnedNotice>();
		ptrCamera = Camera.main.GetComponent<ShooterGameCamera>();
	}
	
	public void EarnMoney(float num)
	{
		for (int i = 0; i < earnedNotices.Count; ++i)
		{
			if (earnedNotices[i].GetState() == Notice.State.End)
			{
				earnedNotices[i].Init((int)num, ptrCamera);
				return;
			}
		}
		GameObject obj = Instantiate(earnedNoticePrefab, this.transform.position, Quaternion.identity) as GameObject;
		obj.transform.parent = transform;
		obj.transform.localScale = earnedNoticePrefab.transform.localScale;
		MoneyEarnedNotice notice = obj.GetComponent<MoneyEarnedNotice>();
		notice.Init((int)num, ptrCamera);
		earnedNotices.Add(notice);
	}
}
