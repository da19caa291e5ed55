/*
 * A Source subclass whose mute state follows the sound setting every frame. When playOnAwake is
 * set, it tries once in Start to fetch its clip from the object cache and then plays it.
 */
using UnityEngine;

public class SoundSource : Source {
	
	protected override void Start()
	{
		base.Start();
		
		if(playOnAwake)
		{
			if (!sourceLoaded) {
				// The lookup key is this GameObject's name, so the clip in the bundle must carry
				// the same name.
				obj = AssetBundleManager.Instance().GetOjbect(name);
				if(obj != null)
				{
					sourceLoaded = true;
				}
			}
			// Mute is set before Play so a muted setting gives no audible first frame.
			if (UIDatabaseScript.getSoundStatus () == 0) {
				audio.mute = true;		
			} else {
				audio.mute = false;
			}
			Play();
		}
	}
	
	protected override void Update()
	{
		if (UIDatabaseScript.getSoundStatus () == 0) {
			audio.mute = true;		
		} else {
			audio.mute = false;
		}
		base.Update();
	}
}
