/*
 * Sets the label white in Awake and again on every hover, press and click, so its color never
 * changes.
 */
using UnityEngine;

public class ButtonFontColorScript : MonoBehaviour {
	public UILabel font;
	void Awake () {
		font.color = Color.white;
	}
	
	void OnHover (bool isOver) 
	{
		if(isOver)
		{
			font.color = Color.white;
		}
		else
		{
			font.color = Color.white;
		}
	}
	
	void OnPress (bool isPressed) 
	{
		font.color = Color.white;
	}
	
	void OnClick()
	{
		font.color = Color.white;
	}
}
