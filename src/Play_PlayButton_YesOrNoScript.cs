/*
 * Handles the restart confirmation's buttons. "yes" sets the current level to 0, flags a first
 * entry and calls restartGame on the "Newgame" object; any other value hides the confirmation.
 */
using UnityEngine;

public class Play_PlayButton_YesOrNoScript : MonoBehaviour
{
    Play_PlayButtonScript newGame;
    UISprite uiSprite;
    UIImageButton uiImageButton;

    public string yesOrNo;
    void Start()
    {
        newGame = GameObject.Find("Newgame").GetComponent<Play_PlayButtonScript>();
        uiSprite = this.gameObject.GetComponentInChildren<UISprite>();
        uiImageButton = this.gameObject.GetComponent<UIImageButton>();
    }

    void OnClick()
    {
        if (yesOrNo == "yes")
        {
            MessageCenter.Instance().CurLevel = 0;
            SelectWaveScript.firstEnterGame = true;
            newGame.restartGame();
        }
        else
        {
            newGame.setDisplay_WantToRestart(false);
        }
    }

    void OnDisable()
    {
        // The null check skips objects disabled before Start ran. Otherwise the sprite returns to
        // the normal one, so the button reappears in its normal look.
        if (uiSprite != null)
        {
            uiSprite.spriteName = uiImageButton.normalSprite;
            uiSprite.MakePixelPerfect();
        }
    }
}
