/*
 * Plays an audio clip fetched by name from AssetBundleManager. Update polls each frame until the
 * lookup returns an object, and until then Play and Stop return without doing anything.
 */
using System;
using UnityEngine;

[System.Reflection.ObfuscationAttribute(Exclude = true)]
[RequireComponent(typeof(AudioSource))]
public class Source : MonoBehaviour
{
	public string name;
	
	public bool loop;
	
	protected UnityEngine.Object obj;
	
	protected bool sourceLoaded = false;
	
	public float volume = 1.0f;
	
	public bool playOnAwake = true;

    protected virtual void Start()
    {
        if (audio == null)
            gameObject.AddComponent<AudioSource>();
        audio.volume = volume;
    }

    public virtual void Play()
    {
        if (obj == null)
            return;

        AudioClip clip = obj as AudioClip;
        audio.loop = loop;

        // Looping clips replace the source's clip and restart it. One-shots go through
        // PlayOneShot, so repeated calls overlap.
        if (audio.loop)
        {
            audio.clip = clip;
            audio.Play();
        }
        else
        {
            audio.clip = clip;
            audio.PlayOneShot(clip,volume);
        }
    }

	public virtual void Stop()
	{
		if (obj == null)
			return;
		
		audio.loop = loop;
		
		// Only looping playback is stopped; one-shots play to the end.
		if (audio.loop)
		{
			audio.Stop();
		}
	}
	
	
	protected virtual 
	void Update()
	{
		if(sourceLoaded)
			return;
		
		obj = AssetBundleManager.Instance().GetOjbect(name);
		if(obj != null)
		{
			sourceLoaded = true;
		}
	}
}
