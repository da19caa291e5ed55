/*
 * A bomb the player defuses by staying inside its trigger for removeTime seconds. OnTriggerStay
 * adds up the time and reports progress. Past removeTime it hides its renderers, drops the HUD
 * marker, reports the removal and stops the ticking sound. Leaving the trigger resets progress,
 * and Init, sent by RemoveTimeBomb, arms the bomb again.
 */
using UnityEngine;

public class TimeBomb : MonoBehaviour {

	public float removeTime;
	public SoundSource didaSource;
	public SoundSource startRemoveSource;
	public SoundSource removedSource;

	float timer;
	bool triggered;
	Renderer[] renderers;
	void Awake()
	{
		renderers = gameObject.GetComponentsInChildren<Renderer>();
	}

	void Init()
	{
		timer = 0f;
		triggered = false;
		foreach(Renderer render in renderers)
		{
			render.enabled = true;
		}
		MessageCenter.Instance().AddNoticePoint(transform);
		if(didaSource != null)
		{
			didaSource.Play();
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if( other.tag != "Player")
		{
			return;
		}
		// A defused bomb plays no start sound when the player enters again.
		if(triggered)
		{
			return;
		}

		if(startRemoveSource != null)
		{
			startRemoveSource.Play();
		}
	}

	void OnTriggerStay(Collider other)
	{
		if( other.tag != "Player")
		{
			return;
		}
		if(triggered)
		{
			return;
		}

		// Zoom is cleared on every frame spent defusing.
		GameInput.Instance().ClearZoom();

		timer += Time.deltaTime;
		// With removeTime 4 and 2 seconds inside, progress is 0.5.
		float per = timer/removeTime;
		MessageCenter.Instance().UpdateRemoveBombProgress(per, this);
		
		if(timer > removeTime)
		{
			// triggered blocks further progress until Init clears it.
			triggered = true;
			foreach(Renderer render in renderers)
			{
				render.enabled = false;
			}
			MessageCenter.Instance().RemoveNoticePoint(transform);
			MessageCenter.Instance().RemoveTimeBomb();
			timer = 0f;

			if(removedSource != null)
			{
				removedSource.Play();
			}

			if(didaSource != null)
			{
				didaSource.Stop();
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		if( other.tag != "Player")
		{
			return;
		}
		timer = 0f;
		MessageCenter.Instance().UpdateRemoveBombProgress(0f, this);
	}

	public void Reset()
	{
		Init();
	}

	public void Interrupt()
	{
		timer = 0f;
		MessageCenter.Instance().UpdateRemoveBombProgress(0f, this);
	}

	public void Stop()
	{
		// Freezes the bomb as a defusal does, but without hiding it or reporting the removal.
		triggered = true;
		MessageCenter.Instance().UpdateRemoveBombProgress(0f, this);
	}

	void Update () {
	
	}
}
