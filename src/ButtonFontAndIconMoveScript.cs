/*
 * Lifts an optional icon and label by move_y while hovered and switches the icon to its highlight
 * sprite, restoring both on hover exit. The clickJudge flag blocks hover-in after Awake, a press
 * or a click, until the next hover exit clears it. So the first hover after loading, and a hover
 * right after a click, leave the button unraised.
 */
using UnityEngine;

public class ButtonFontAndIconMoveScript : MonoBehaviour {
	public float move_y = 0.5f;
	
	private Vector3 iconStartPoint;
	private Vector3 fontStartPoint;
	private Vector3 iconEndPoint;
	private Vector3 fontEndPoint;
	
	public Transform icon;
	public Transform font;
	
	UISprite icon_UISprite;
	
	private bool clickJudge;
	
	private bool initjudge = true;
	
	void Awake () 
	{
		if(initjudge == true)
		{
			if(icon!=null)
			{
				iconStartPoint = icon.localPosition;
				// With move_y 0.5, an icon at y 20 rises to 20.5 on hover.
				iconEndPoint = icon.localPosition + Vector3.up * move_y;
				
				icon_UISprite = icon.gameObject.GetComponent<UISprite>();
			}
			if(font!=null)
			{
				fontStartPoint = font.localPosition;
				fontEndPoint = font.localPosition + Vector3.up * move_y;
			}
		    initjudge = false;
		}
		clickJudge = true;

	}
	
	
	void Update () 
	{
	}
	
	
	/// <summary>
	/// Maps achievement, map and shop to their HighLight names when judge is true, and back when
	/// false; any other sprite name is left as is. It needs icon_UISprite, which Awake sets only
	/// when icon is assigned.
	/// </summary>
	private void iconHighLight(bool judge)
	{
		if(judge)
		{
			if(icon_UISprite.spriteName == "achievement")
			{
				icon_UISprite.spriteName = "achievementHighLight";
			}
			else if(icon_UISprite.spriteName == "map")
			{
				icon_UISprite.spriteName = "mapHighLight";
			}
			else if(icon_UISprite.spriteName == "shop")
			{
				icon_UISprite.spriteName = "shopHighLight";
			}
		}
		else
		{
			if(icon_UISprite.spriteName == "achievementHighLight")
			{
				icon_UISprite.spriteName = "achievement";
			}
			else if(icon_UISprite.spriteName == "mapHighLight")
			{
				icon_UISprite.spriteName = "map";
			}
			else if(icon_UISprite.spriteName == "shopHighLight")
			{
				icon_UISprite.spriteName = "shop";
			}
		}
	}
	
	
	void OnHover (bool isOver) 
	{
		if(isOver)
		{
			if(clickJudge)
			{
				return;
			}
			
			if(icon != null)
			{
				icon.localPosition = iconEndPoint;
				iconHighLight(true);
			}
			if(font != null)
			{
				font.localPosition = fontEndPoint;
			}
		}
		else
		{
			
			clickJudge = false;
			
			if(icon != null)
			{
				icon.localPosition = iconStartPoint;
				iconHighLight(false);
			}
			if(font != null)
			{
				font.localPosition = fontStartPoint;
			}
		}
	}
	
	void OnPress (bool isPressed) 
	{
		clickJudge = true;
	}
	
	void OnClick()
	{
		clickJudge = true;
	}
	
	
}
