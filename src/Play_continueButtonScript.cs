/*
 * Runs the continue button of the start menu, where the "New Game" PlayerPrefs key marks an
 * existing save. Without it, the button uses one sprite for normal, pressed and hover, its sounds
 * are blanked, and clicks do nothing. With it, a click loads MainMenu if either tutorial-complete
 * key exists, and otherwise restarts through the new-game button. Setting the static updateCountry
 * flag triggers a redraw in LateUpdate.
 */
using UnityEngine;

public class Play_continueButtonScript : MonoBehaviour
{
    public static bool updateCountry = false;
    ButtonScript button;
    string normal;

    UIImageButton uiImageButton;
    UISprite uiSprite;
    Play_PlayButtonScript playButtonScript;

    StartMenu_LoadingScript startMenu_LoadingScript;

    public void init()
    {
        button = GameObject.Find("ButtonScript").GetComponent<ButtonScript>();
        uiImageButton = this.gameObject.GetComponent<UIImageButton>();
        uiSprite = this.gameObject.GetComponentInChildren<UISprite>();
        normal = uiImageButton.normalSprite;
        playButtonScript = GameObject.Find("Newgame").GetComponent<Play_PlayButtonScript>();
        startMenu_LoadingScript = GameObject.Find("StartMenu_LoadingScript").GetComponent<StartMenu_LoadingScript>();
    }

    /// <summary>
    /// Clears the hover and click audio names of each ButtonSound here. No branch of UpdateIcon
    /// restores them, so they stay blank while this object lives.
    /// </summary>
    private void replaceMusic()
    {
        foreach (ButtonSound buttonSound in gameObject.GetComponents<ButtonSound>())
        {
            if (buttonSound != null)
            {
                buttonSound.hoverAudioName = string.Empty;
                buttonSound.clickAudioName = string.Empty;
            }
        }
    }
    public void UpdateIcon()
    {
        // Four sprite sets: "cn" or any other language, crossed with whether a save exists.
        if (UIDatabaseScript.getCurrentSelectLanguage() == "cn")
        {
            if (!PlayerPrefs.HasKey("New Game"))
            {
                uiImageButton.normalSprite = "continueGame_cn3";
                uiImageButton.pressedSprite = "continueGame_cn3";
                uiImageButton.hoverSprite = "continueGame_cn3";
                uiSprite.spriteName = "continueGame_cn3";
                uiSprite.MakePixelPerfect();
                replaceMusic();
            }
            else
            {
                uiImageButton.normalSprite = "continueGame_cn1";
                uiImageButton.pressedSprite = "continueGame_cn2";
                uiImageButton.hoverSprite = "continueGame_cn2";
                uiSprite.spriteName = "continueGame_cn1";
                uiSprite.MakePixelPerfect();
            }

        }
        else
        {
            if (!PlayerPrefs.HasKey("New Game"))
            {
                uiImageButton.normalSprite = "continue game3";
                uiImageButton.pressedSprite = "continue game3";
                uiImageButton.hoverSprite = "continue game3";
                uiSprite.spriteName = "continue game3";
                uiSprite.MakePixelPerfect();
                replaceMusic();
            }
            else
            {
                uiImageButton.normalSprite = "continue game1";
                uiImageButton.pressedSprite = "continue game_light";
                uiImageButton.hoverSprite = "continue game_light";
                uiSprite.spriteName = "continue game1";
                uiSprite.MakePixelPerfect();
            }
        }
        updateCountry = false;
    }
    void Start()
    {
        init();
        UpdateIcon();
    }

    public void enterOnClick()
    {
        OnClick();
    }
    void OnClick()
    {
        // With no save the click is ignored.
        if (PlayerPrefs.HasKey("New Game"))
        {
            if (PlayerPrefs.HasKey("completeHowToPlay") || PlayerPrefs.HasKey("completeHowToPlay_1"))
            {
                Debug.Log("laile");
                startMenu_LoadingScript.StartSceneLoading("MainMenu");
                return;
            }
            // A save without either tutorial key goes through restartGame, which wipes the prefs
            // and opens HowToPlay.
            playButtonScript.restartGame();
        }
    }

    void LateUpdate()
    {
        if (updateCountry)
            UpdateIcon();
    }
}
