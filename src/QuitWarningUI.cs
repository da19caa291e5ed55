/*
 * Handles the quit confirmation: Yes quits through MessageCenter, while No restores the No
 * button's normal sprite and resumes the game.
 */
using UnityEngine;

public class QuitWarningUI : MonoBehaviour
{
    public UIImageButton no;

	// Use this for initialization
	void Start ()
    {
	}
	
	void Update ()
    {
	
	}

    void Yes()
    {
        MessageCenter.Instance().Quit();
    }

    void No()
    {
        no.target.spriteName = no.normalSprite;
        MessageCenter.Instance().Resume();
    }
}
