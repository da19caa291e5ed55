/*
 * A Source subclass that mutes itself according to the music setting each frame, and starts the
 * clip held in obj exactly once.
 */
using UnityEngine;


public class MusicSource : Source {

	private bool played;

	protected override void Start()
	{
		base.Start();
	}
	
	protected override void Update()
	{
		if (UIDatabaseScript.getMusicStatus () == 0) {
			audio.mute = true;		
		} else {
			audio.mute = false;
		}
		base.Update();
		
		// After the first start, later frames only update the mute state.
		if(played) {
			return;
		}
		
		if(obj != null)
		{
			// Playback starts on the first frame obj is non-null.
			audio.clip = obj as AudioClip;
			
			audio.Play();
			played = true;
			
		}
	}
}
