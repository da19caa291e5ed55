/*
 * Flip-book animation. Each frame, only the sprite at the current index is active. The index
 * advances once more than 1/frameRate seconds have passed and goes back to 0 after the last
 * sprite. Hide stops the animation and turns off every sprite until Init clears the hidden flag
 * and restarts from the first sprite.
 */
using UnityEngine;

public class SpriteAnimation : MonoBehaviour
{
	public float frameRate;
	
	public GameObject[] sprites;
	
	private float timer;
	
	private int index;
	
	private bool hide;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	public void Init ()
	{
		index = 0;
		hide = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(hide)
			return;
		for(int i = 0; i < sprites.Length; ++i)
		{
			sprites[i].active = false;
		}
		timer += Time.deltaTime;
		// With frameRate 10, each sprite shows for just over 0.1 s, because the timer is reset to
		// 0 rather than keeping the extra time.
		if(timer > 1 / frameRate)
		{
			index++;
			if(index > sprites.Length - 1)
			{
				index = 0;
			}
			timer = 0;
		}
		sprites[index].active = true;
	}
	
	void Hide()
	{
		hide = true;
		for(int i = 0; i < sprites.Length; ++i)
		{
			sprites[i].active = false;
		}
	}
}
