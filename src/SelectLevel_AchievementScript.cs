/*
 * Makes a main-menu tab button that opens the achievement page and shows itself as selected while
 * the menu manager reports selection state 4. Awake caches the button parts, the button's own rest
 * and lowered positions, and the rest and raised positions of the optional icon and label. Each
 * LateUpdate either forces the selected look or restores the normal look once; selectStatusJudge
 * marks that a restore is pending. OnPress also sets that flag, so sprite changes from pressing an
 * unselected tab are undone on the next frame.
 */
using UnityEngine;

public class SelectLevel_AchievementScript : MonoBehaviour
{
    private ButtonScript button;
    private MainMenuUIManagerScript mainMenuUIManagerScript;

    private bool selectStatusJudge;

    private UIImageButton uiImageButton;
    private UISprite uiSprite;
    private string normalImage;

    public Transform icon;
    public Transform font;

    public float move_y = 0.5f;

    private Vector3 iconStartPoint;
    private Vector3 fontStarePoint;

    private Vector3 iconEndPoint;
    private Vector3 fontEndPoint;

    private UISprite target;

    private UISprite icon_UISprite;

    private Vector3 gameObject_StartPoint;
    private Vector3 gameObject_endPoint;

    void init()
    {
        mainMenuUIManagerScript = GameObject.Find("MainMenuUIManagerScript").GetComponent<MainMenuUIManagerScript>();
        uiImageButton = this.gameObject.GetComponent<UIImageButton>();
        // normalImage is captured before LateUpdate overwrites normalSprite with the pressed
        // sprite, so it is the only record of the original face.
        normalImage = uiImageButton.normalSprite;
        uiSprite = this.gameObject.GetComponentInChildren<UISprite>();
        button = GameObject.Find("ButtonScript").GetComponent<ButtonScript>();
        selectStatusJudge = false;

      

        if (icon != null)
        {
            iconStartPoint = icon.localPosition;

            // move_y is added in local units; with the default 0.5, an icon at y=10 is raised to
            // y=10.5 while selected.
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
        // The selected tab sits 6.2 local units lower; for a button at y=0 the end point is
        // y=-6.2.
        gameObject_endPoint = this.gameObject.transform.localPosition + Vector3.down * 6.2f;
    }

    void Awake()
    {
        init();
    }

    void OnPress(bool isPressed)
    {
        selectStatusJudge = true;
    }

    void OnClick()
    {
        // Clicks are ignored while the manager reports the select-level buttons as inactive;
        // otherwise both ButtonScript calls run, in this order.
        if (mainMenuUIManagerScript.getActivateSelectLevelButton() == false)
        {
            return;
        }

        button.selectWave_Back();
        button.selectLevel_Achievement();
    }

    /// <summary>
    /// Maps each of the three known icon names to its HighLight form when judge is true, or back
    /// when it is false; any other name is left unchanged. It needs icon_UISprite, which only
    /// exists when icon was assigned.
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
        // The selected look is re-applied on every frame in state 4, so it returns even if the
        // sprite was changed earlier in the frame.
        if (mainMenuUIManagerScript.getCurrentSelectLevelStates () == 4)
        {
            uiSprite.spriteName = uiImageButton.pressedSprite;
            uiImageButton.normalSprite = uiImageButton.pressedSprite;

            target.MakePixelPerfect();

            if (icon != null)
            {
                icon.localPosition = iconEndPoint;

                iconHighLight(true);
            }

            if (font != null)
            {
                font.localPosition = fontEndPoint;
            }

            // Setting the flag here makes the first frame after the state leaves 4 take the
            // restore branch.
            selectStatusJudge = true;

            this.gameObject.transform.localPosition = gameObject_endPoint;
        }
        else if (selectStatusJudge == true)
        {
            uiSprite.spriteName = normalImage;
            uiImageButton.normalSprite = normalImage;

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
