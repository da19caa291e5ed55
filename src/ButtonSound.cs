/*
 * Plays hover and click clips for a UI element in response to OnHover and OnPress messages. All
 * instances share one static AudioSource attached to the scene's AudioListener. Clips are looked
 * up by name in the AssetBundleManager object cache on each Update until found, so a button still
 * works before its bundle arrives and simply plays nothing. Muting follows the sound setting every
 * frame.
 */
using UnityEngine;

public class ButtonSound : MonoBehaviour
{	
	
	
	public string hoverAudioName;
	public string clickAudioName;
	
	
	
	public float hoverAudioVolume = 1f;
	public float clickAudioVolume = 1f;
	
	
	/// <summary>
	/// Static and shared: the first instance whose Start finds or creates a listener sets it, and
	/// all later instances reuse it.
	/// </summary>
	private static AudioSource buttonSource;
	
	private Object hoverObj;
	private Object clickObj;
	
	
	
	private bool hoverSourceLoaded;
	private bool clickSourceLoaded;
	
	
	private void Start()
	{
		if (buttonSource == null)
		{
			// The source goes on an existing listener if there is one; otherwise a listener is
			// added to the main camera, or to any camera when there is no main camera.
			AudioListener listener = FindObjectOfType(typeof(AudioListener)) as AudioListener;
			
			if (listener == null)
			{
				Camera cam = Camera.main;
				
				if (cam == null) cam = FindObjectOfType(typeof(Camera)) as Camera;
				
				if (cam != null) 
					listener = cam.gameObject.AddComponent<AudioListener>();
				
			}
			
			
			
			if (listener != null)
			{
				// listener.audio is the AudioSource on the listener's GameObject; one is added
				// when it is missing.
				AudioSource source = listener.audio;
				
				if (source == null) 
					source = listener.gameObject.AddComponent<AudioSource>();
				
				buttonSource = source;
			}
			
		}
	
	}
	
	
	
    public void OnHover (bool isOver) 
    { 
		// Plays only when the pointer moves onto the element, not when it leaves, and only while
		// the component is enabled.
		if (enabled && isOver) 
			PlayHoverAudio(); 
	}
	
	
	
	
    public void OnPress (bool isPressed) 
    { 
		// Plays on press down, not on release.
		if (enabled && isPressed) 
			PlayClickAudio(); 
	}
	
	
	
	private void PlayHoverAudio()
    {
		if(hoverObj == null)
		{
			return;
		}
		
		// PlayOneShot lets overlapping clicks and hovers sound together on the one shared source.
		buttonSource.PlayOneShot (hoverObj as AudioClip, hoverAudioVolume);
	}
	
	
	private void PlayClickAudio()
	{
		if(clickObj == null)
		{
			return;
		}
		
		buttonSource.PlayOneShot (clickObj as AudioClip, clickAudioVolume);
	}
	
	private void Update()
	{
		// A sound status of 0 mutes the shared source, which silences every button at once.
		if (UIDatabaseScript.getSoundStatus () == 0) {
			buttonSource.mute = true;		
		} else {
			buttonSource.mute = false;
		}
		if (!hoverSourceLoaded) {
			// Once a clip is found, its flag stops further lookups.
			hoverObj =  AssetBundleManager.Instance().GetOjbect(hoverAudioName);
	
			if(hoverObj != null)
			{
				hoverSourceLoaded = true;
			}
		}
		if (!clickSourceLoaded) {
			clickObj = AssetBundleManager.Instance().GetOjbect(clickAudioName);
			
			if(clickObj != null)
			{
				clickSourceLoaded = true;
			}
		}
	}
}
