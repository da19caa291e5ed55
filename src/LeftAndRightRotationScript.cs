/*
 * Relays a left or right button's press state to RotateCharacterScript's static flags. Any name
 * other than "left" counts as right.
 */
using UnityEngine;

public class LeftAndRightRotationScript : MonoBehaviour
{
	float t = 0f;
    bool press = false;
    public string name = "left";

    void Awake()
    {
        t = 0f;
        press = false;
    }

	void  OnPress ( bool isPress  )
	{
        if (isPress)
        {
            if (name == "left")
            {
                RotateCharacterScript.left = true;
            }
            else
            {
                RotateCharacterScript.right = true;
            }
        }
        RotateCharacterScript.startRoatation = isPress;

        // On release both direction flags are cleared, so releasing one button also clears the
        // other's flag.
        if (!isPress)
        {
            RotateCharacterScript.left = false;
            RotateCharacterScript.right = false;
        }
	}
}
