/*
 * Drives an NGUI button that switches the application between windowed and full-screen mode and
 * keeps its icon and localized label in step with the mode. Start records Screen.fullScreen into
 * lastStatus and draws the matching face. Each OnClick flips the mode through ToggleFullScreen and
 * then redraws. The scene name picks one of two redraws: the StartMenu form also rewrites the
 * UIImageButton's three sprite names and resizes the sprite, while the other form only swaps the
 * sprite and label. OnHover shows the optional background only while the pointer is over the
 * button.
 */
using UnityEngine;

public class SelectFullScreenScript : MonoBehaviour
{
    private UISprite uiSprite;
    public Transform uiSprite_GameObject;

    public UILabel uiLabel;

    public Transform button_Background;

    private UILocalize localization;

    private bool checkOnClick;

    /// <summary>
    /// Mode the icon is drawn for. Start sets it from Screen.fullScreen and ToggleFullScreen sets
    /// it to the requested value, because the redraw right after a toggle reads this field rather
    /// than the screen.
    /// </summary>
    private bool lastStatus;

    void Start()
    {
        localization = uiLabel.gameObject.GetComponent<UILocalize>();

        // uiSprite is never assigned before this point, so it is fetched here.
        if (uiSprite == null)
        {
            uiSprite = uiSprite_GameObject.GetComponent<UISprite>();
        }

        lastStatus = Screen.fullScreen;

        if (Application.loadedLevelName == "StartMenu")
        {
            replaceIcon_StartMenu();
        }
        else
        {
            replaceIcon();
        }

        if (button_Background != null)
        {
            // The hover background starts hidden; after this only OnHover turns it on or off.
            button_Background.gameObject.active = false;
        }
    }

    void ToggleFullScreen()
    {
        if (Screen.fullScreen)
        {
            Screen.fullScreen = false;
            lastStatus = false;
        }
        else
        {
            Screen.fullScreen = true;
            lastStatus = true;
			// Only the switch into full screen calls GameQualityManager; leaving full screen does
			// not.
			GameQualityManager.Instance().FullScreen();
        }
    }

    /// <summary>
    /// This re-reads the child sprite on every call.
    /// </summary>
    void replaceIcon_StartMenu()
    {
        uiSprite = uiSprite_GameObject.GetComponentInChildren<UISprite>();

        // When lastStatus is true (full screen) the face uses normalScreen with label key 5, and
        // when false it uses FullScreen with key 4, so each face is named for the opposite of the
        // current mode.
        if (lastStatus)
        {
            uiSprite_GameObject.GetComponent<UIImageButton>().normalSprite = "normalScreen";
            uiSprite_GameObject.GetComponent<UIImageButton>().pressedSprite = "normalScreen";
            uiSprite_GameObject.GetComponent<UIImageButton>().hoverSprite = "normalScreen";

            uiSprite.spriteName = "normalScreen";
            uiSprite.MakePixelPerfect();

            // The key is stored as well as the text, so UILocalize keeps pointing at the same
            // entry as the text just set.
            uiLabel.text = localization.getValue("5");
            localization.key = "5";
        }
        else
        {
            uiSprite_GameObject.GetComponent<UIImageButton>().normalSprite = "FullScreen";
            uiSprite_GameObject.GetComponent<UIImageButton>().pressedSprite = "FullScreen";
            uiSprite_GameObject.GetComponent<UIImageButton>().hoverSprite = "FullScreen";

            uiSprite.spriteName = "FullScreen";
            uiSprite.MakePixelPerfect();
            uiLabel.text = localization.getValue("4");
            localization.key = "4";
        }
    }

    void replaceIcon()
    {
        if (lastStatus)
        {
            // uiSprite is null here if Start found no UISprite on the assigned object; the label
            // is still updated in that case.
            if (uiSprite != null)
            {
                uiSprite.spriteName = "normalScreen";
            }

            uiLabel.text = localization.getValue("5");
            localization.key = "5";
        }
        else
        {
            if (uiSprite != null)
            {
                uiSprite.spriteName = "FullScreen";
            }

            uiLabel.text = localization.getValue("4");
            localization.key = "4";
        }
    }

    void OnHover(bool isOver)
    {
        if (button_Background == null)
        {
            return;
        }

        if (isOver)
        {
            button_Background.gameObject.active = true;
        }
        else
        {
            button_Background.gameObject.active = false;
        }
    }

    void OnClick()
    {
        checkOnClick = true;

        ToggleFullScreen();

        if (Application.loadedLevelName == "StartMenu")
        {
            replaceIcon_StartMenu();
        }
        else
        {
            replaceIcon();
        }
    }

    void OnEnable()
    {
        // OnEnable can run before Start, so localization is fetched here as well; Start then
        // fetches it again without checking.
        if (localization == null)
        {
            localization = uiLabel.gameObject.GetComponent<UILocalize>();
        }
    }
}
