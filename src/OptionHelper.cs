/*
 * Shows the prompt while the mouse is over this object's collider and moves it with the cursor; it
 * hides the prompt again when the mouse leaves.
 */
using UnityEngine;

public class OptionHelper : MonoBehaviour
{
	public Transform prompt;

	void OnMouseOver()
	{
		prompt.gameObject.SetActiveRecursively(true);
		float screenWidth = Screen.width;
		float screenHeight = Screen.height;
		Vector3 position = new Vector3(Input.mousePosition.x - screenWidth / 2, Input.mousePosition.y - screenHeight / 2, prompt.localPosition.z);
		// Maps the cursor, measured from the screen centre, to a range of ±350 by ±255. On an
		// 800×600 screen, a cursor at (600, 300) becomes (175, 0).
		position.x = 350 * position.x / (screenWidth * 0.5f);
		position.y = 255 * position.y / (screenHeight * 0.5f);
		prompt.localPosition = position;
	}
	
	void OnMouseExit()
	{
		prompt.gameObject.SetActiveRecursively(false);
	}
}
