/*
 * Runs the new-game button of the start menu. Awake caches scene objects, hides the restart
 * confirmation and sets the localized sprites. A click starts a fresh game at once when no "New
 * Game" key is saved; otherwise it shows the confirmation, whose yes button calls restartGame.
 * Other code can set the static updateCountry flag to request a sprite redraw, which LateUpdate
 * carries out.
 */
using UnityEngine;

public class Play_PlayButtonScript : MonoBehaviour
{
    public static bool updateCountry = false;
    StartMenu_LoadingScript startMenu_LoadingScript;
    ButtonScript button;
    UIImageButton uiImageButton;
    UISprite uiSprite;
    UIDatabaseScript dataBase;
    string normal;
    public GameObject wantTORestart;

    public void init()
    {
        button = GameObject.Find("ButtonScript").GetComponent<ButtonScript>();
        uiImageButton = this.gameObject.GetComponent<UIImageButton>();
        uiSprite = this.gameObject.GetComponentInChildren<UISprite>();
        normal = uiImageButton.normalSprite;
        dataBase = GameObject.Find("Database").GetComponentInChildren<UIDatabaseScript>();

        startMenu_LoadingScript = GameObject.Find("StartMenu_LoadingScript").GetComponent<StartMenu_LoadingScript>();
        wantTORestart.SetActiveRecursively(false);
        updateCountry = false;
    }

    void Awake()
    {
        init();
        UpdateIcon();
    }

    public void UpdateIcon()
    {
        // Only "cn" gets the Chinese sprite set; any other language code falls back to the English
        // one.
        if (UIDatabaseScript.getCurrentSelectLanguage() == "cn")
        {
            uiImageButton.normalSprite = "newGame_cn1";
            uiImageButton.pressedSprite = "newGame_cn2";
            uiImageButton.hoverSprite = "newGame_cn2";
            uiSprite.spriteName = "newGame_cn1";
            uiSprite.MakePixelPerfect();
        }
        else
        {
            uiImageButton.normalSprite = "new game1";
            uiImageButton.pressedSprite = "new game_light";
            uiImageButton.hoverSprite = "new game_light";
            uiSprite.spriteName = "new game1";
            uiSprite.MakePixelPerfect();
        }
        // Clearing the shared flag here means one request is consumed by the first redraw that
        // sees it.
        updateCountry = false;
    }

    public void setDisplay_WantToRestart(bool judge)
    {
        wantTORestart.SetActiveRecursively(judge);
    }

    public void restartGame()
    {
        // The language is read before DeleteAll wipes every saved key and written back afterwards,
        // so a reset keeps it. "New Game" is set so the continue button then treats a save as
        // present.
        string language = UIDatabaseScript.getCurrentSelectLanguage();
        PlayerPrefs.DeleteAll();

        PlayerPrefs.SetString("New Game", "1");
        SelectWaveScript.enterLevel = true;
        PlayerPrefs.SetString("setCurrentSelectLanguage", language);

        // The database is reinitialised from the rewritten prefs before the HowToPlay scene starts
        // loading.
        dataBase.init();

        startMenu_LoadingScript.StartSceneLoading("HowToPlay");
    }
    /// <summary>
    /// Public entry that runs the same click logic, used by the text label script.
    /// </summary>
    public void enterOnClick()
    {
        OnClick();
    }
    void OnClick()
    {
        if (!PlayerPrefs.HasKey("New Game"))
        {
            restartGame();
        }
        else
            wantTORestart.SetActiveRecursively(true);
    }

    void LateUpdate()
    {
        if (updateCountry)
            UpdateIcon();
    }
}
