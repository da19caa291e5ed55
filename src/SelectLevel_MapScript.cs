/*
 * Makes the map tab of the select-level menu, shown as selected while the manager reports
 * selection state 0. Awake caches the button parts, the original normal and hover sprites, and the
 * rest and moved positions of the button, icon and label. selectStatusJudge starts true, so the
 * first frame outside state 0 writes the normal look. Each LateUpdate then either re-applies the
 * selected look or restores the normal look once. Clicks call ButtonScript's map handler only
 * while the how-to-play flag is not set.
 */
using UnityEngine;

public class SelectLevel_MapScript : MonoBehaviour
{
    private ButtonScript button;
    public int selectWaveNum;

    private MainMenuUIManagerScript mainMenuUIManagerScript;


    private bool selectStatusJudge;

    private UIImageButton uiImageButton;
    private UISprite uiSprite;
    private string normalImage;
    /// <summary>
    /// hoverImage is kept because the selected look overwrites hoverSprite, which the achievement
    /// and store tabs leave alone.
    /// </summary>
    private string hoverImage;

    public Transform icon;
    public Transform font;

    public float move_y = 0.5f;

    private Vector3 iconStartPoint;
    private Vector3 fontStarePoint;

    private Vector3 iconEndPoint;
    private Vector3 fontEndPoint;

    private UISprite target;
    private UISprite icon_UISprite;

    private Vector3 gameObject_endPoint;
    private Vector3 gameObject_StartPoint;

    /// <summary>
    /// The selected tab drops by this many local units; a button at y=20 sits at y=13.8 while
    /// selected.
    /// </summary>
    private float gameObject_y = 6.2f;

    void init()
    {
        mainMenuUIManagerScript = GameObject.Find("MainMenuUIManagerScript").GetComponent<MainMenuUIManagerScript>();
        uiImageButton = this.gameObject.GetComponent<UIImageButton>();
        normalImage = uiImageButton.normalSprite;
        hoverImage = uiImageButton.hoverSprite;
        uiSprite = this.gameObject.GetComponentInChildren<UISprite>();
        button = GameObject.Find("ButtonScript").GetComponent<ButtonScript>();
        selectStatusJudge = true;

        if (icon != null)
        {
            iconStartPoint = icon.localPosition;

            iconEndPoint = icon.localPosition + Vector3.up * move_y;
            icon_UISprite = icon.gameObject.GetComponent<UISprite>();
        }

        if (font != null)
        {
            fontStarePoint = font.localPosition;
            fontEndPoint = font.localPosition + Vector3.up * move_y;
        }

        if (target == null)
        {

            target = this.GetComponentInChildren<UISprite>();
        }

        gameObject_StartPoint = this.gameObject.transform.localPosition;
        gameObject_endPoint = this.gameObject.transform.localPosition + Vector3.down * gameObject_y;
    }

    void Awake()
    {
        init();
    }

    /// <summary>
    /// The press value is ignored, so both press and release queue a restore that undoes press
    /// sprite changes on the next frame outside state 0.
    /// </summary>
    void OnPress(bool isPressed)
    {
        selectStatusJudge = true;
    }

    void OnClick()
    {
        // While the how-to-play flag is set, the click does nothing.
        if (HowToPlayManagerScript.getEnterHowToPlay() == false)
        {
            button.selectLevel_Map();
        }
    }

    /// <summary>
    /// Swaps the three known icon names with their HighLight forms in either direction; unknown
    /// names are left as they are, and a second call with the same judge changes nothing more.
    /// </summary>
    void iconHighLight(bool judge)
    {
        if (judge)
        {
            if (icon_UISprite.spriteName == "achievement")
            {
                icon_UISprite.spriteName = "achievementHighLight";
            }
            else if (icon_UISprite.spriteName == "map")
            {
                icon_UISprite.spriteName = "mapHighLight";
            }
            else if (icon_UISprite.spriteName == "shop")
            {
                icon_UISprite.spriteName = "shopHighLight";
            }
        }
        else
        {
            if (icon_UISprite.spriteName == "achievementHighLight")
            {
                icon_UISprite.spriteName = "achievement";
            }
            else if (icon_UISprite.spriteName == "mapHighLight")
            {
                icon_UISprite.spriteName = "map";
            }
            else if (icon_UISprite.spriteName == "shopHighLight")
            {
                icon_UISprite.spriteName = "shop";
            }
        }
    }

    void LateUpdate()
    {
        // The selected look is re-applied on every frame in state 0, and the flag is set so that
        // leaving state 0 triggers exactly one restore.
        if (mainMenuUIManagerScript.getCurrentSelectLevelStates() == 0)
        {
            uiSprite.spriteName = uiImageButton.pressedSprite;
            uiImageButton.normalSprite = uiImageButton.pressedSprite;
            uiImageButton.hoverSprite = uiImageButton.pressedSprite;

            if (icon != null)
            {
                icon.localPosition = iconEndPoint;

                iconHighLight(true);
            }

            if (font != null)
            {
                font.localPosition = fontEndPoint;
            }

            this.gameObject.transform.localPosition = gameObject_endPoint;

            target.MakePixelPerfect();

            selectStatusJudge = true;

        }
        else if (selectStatusJudge == true)
        {
            uiSprite.spriteName = normalImage;
            uiImageButton.normalSprite = normalImage;
            // Restoring hoverSprite as well undoes the selected look's overwrite of all three
            // faces.
            uiImageButton.hoverSprite = hoverImage;

            target.MakePixelPerfect();

            selectStatusJudge = false;

            if (icon != null)
            {
                icon.localPosition = iconStartPoint;

                iconHighLight(false);
            }

            if (font != null)
            {
                font.localPosition = fontStarePoint;
            }

            this.gameObject.transform.localPosition = gameObject_StartPoint;
        }
    }
}
