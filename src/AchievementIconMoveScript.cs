/*
 * Raises the first child UISprite 3 units in local space while the pointer hovers, and plays the
 * achievement button sound. It puts the sprite back when the pointer leaves, and a click sets it
 * to the UIImageButton's pressed sprite. Start must run first, since hover uses the positions and
 * sound manager it stores.
 */
using UnityEngine;

public class AchievementIconMoveScript : MonoBehaviour {
	
	private Vector3 gameObejctStartPoint;
	private Vector3 gameObjectEndPoint;
	private float  gameObjectEndPoint_y = 3.0f;
	
	private UISprite target;
	private string normalSprite;
	private string hoverSprite;
	private string pressedSprite;
	
	private MusicAndSoundManagerScript musicAndSoundManagerScript;
	
	void Start () {
		gameObejctStartPoint  = gameObject.GetComponentInChildren<UISprite>().transform.localPosition;
		// For a start y of 10, the hover position has y 13.
		gameObjectEndPoint = gameObject.GetComponentInChildren<UISprite>().transform.localPosition + Vector3.up * gameObjectEndPoint_y;
		
		if(target == null)
		{
			target = gameObject.GetComponentInChildren<UISprite>();
		}
		
		pressedSprite = gameObject.GetComponent<UIImageButton>().pressedSprite;
		
		musicAndSoundManagerScript = GameObject.Find("MusicAndSoundManagerScript").GetComponent<MusicAndSoundManagerScript>();
		
	}
	
	
	
	void OnHover (bool judge) {
		if(judge)
		{
			gameObject.GetComponentInChildren<UISprite>().transform.localPosition = gameObjectEndPoint;
			musicAndSoundManagerScript.turnOnAchievementButton_Sound();
		}
		else
		{
			gameObject.GetComponentInChildren<UISprite>().transform.localPosition = gameObejctStartPoint;
		}
	}
	
	void OnClick()
	{
		if(target != null)
		{
			target.spriteName = pressedSprite;
			target.MakePixelPerfect();
		}
	}
	
}
