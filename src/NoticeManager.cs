/*
 * Pools floating notices under this object and limits how often numbered ones appear. A number
 * that arrives within 0.3 s of the last one shown is queued, and Update releases one queued number
 * each time that gap has passed. A finished notice is reused when one exists; otherwise a new one
 * is created from noticePrefab and added to the pool. The ShowNotice overload without a number
 * skips both the rate limit and the queue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NoticeManager : MonoBehaviour
{
	public GameObject noticePrefab;
	
	private const float interval = 0.3f;
	
	private List<Notice> notices;
	
	private ShooterGameCamera ptrCamera;
	
	private float lastShownTime;
	
	private Queue<float> noticesToBeShown;
	
	// Use this for initialization
	void Start ()
	{
		notices = new List<Notice>();
		noticesToBeShown = new Queue<float>();
		ptrCamera = Camera.main.GetComponent<ShooterGameCamera>();
	}
	
	public void ShowNotice(float num)
	{
		// lastShownTime starts at 0, so numbers that arrive within the first 0.3 s of game time
		// are queued as well.
		if(Time.time - lastShownTime < interval)
		{
			noticesToBeShown.Enqueue(num);
			return;
		}
		for (int i = 0; i < notices.Count; ++i)
		{
			if (notices[i].GetState() == Notice.State.End)
			{
				// The cast to int cuts toward zero, so 7.9 shows as 7.
				notices[i].Init((int)num, ptrCamera);
				lastShownTime = Time.time;
				return;
			}
		}
		GameObject obj = Instantiate(noticePrefab, this.transform.position, Quaternion.identity) as GameObject;
		obj.transform.parent = transform;
		obj.transform.localScale = noticePrefab.transform.localScale;
		Notice notice = obj.GetComponent<Notice>();
		notice.Init((int)num, ptrCamera);
		notices.Add(notice);
		lastShownTime = Time.time;
	}
	
	public void ShowNotice()
	{
		for (int i = 0; i < notices.Count; ++i)
		{
			if (notices[i].GetState() == Notice.State.End)
			{
				notices[i].Init(ptrCamera);
				return;
			}
		}
		GameObject obj = Instantiate(noticePrefab, this.transform.position, Quaternion.identity) as GameObject;
		obj.transform.parent = transform;
		obj.transform.localScale = noticePrefab.transform.localScale;
		Notice notice = obj.GetComponent<Notice>();
		notice.Init(ptrCamera);
		notices.Add(notice);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// At most one queued number is shown per frame. Because ShowNotice sets lastShownTime
		// again, the next queued number waits another 0.3 s.
		if(Time.time - lastShownTime > interval)
		{
			if(noticesToBeShown.Count > 0)
			{
				ShowNotice(noticesToBeShown.Dequeue());
			}	
		}
	}
}
