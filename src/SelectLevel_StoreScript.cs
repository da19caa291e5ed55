/*
 * Makes the store tab of the select-level menu, shown as selected while the manager reports
 * selection state 1. Awake records the original normal sprite, the rest and raised positions of
 * the optional icon and label, and a button position 6.2 units lower. Each LateUpdate re-applies
 * the selected look in state 1. Outside state 1, when selectStatusJudge is set, it restores the
 * normal look once and clears the flag. Clicks are ignored while select-level buttons are
 * inactive; otherwise ButtonScript's wave-back handler runs and then its store handler.
 */
using UnityEngine;

public class SelectLevel_StoreScript : MonoBehaviour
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

    private Vector3 gameObject_startPoint;
    private Vector3 gameObject_endPoint;


    void init()
    {
        mainMenuUIManagerScript = GameObject.Find("MainMenuUIManagerScript").GetComponent<MainMenuUIManagerScript>();
        uiImageButton = this.gameObject.GetComponent<UIImageButton>();
        // Saved before LateUpdate replaces normalSprite with the pressed sprite; the hover sprite
        // is neither saved nor changed.
        normalImage = uiImageButton.normalSprite;
        uiSprite = this.gameObject.GetComponentInChildren<UISprite>();
        button = GameObject.Find("ButtonScript").GetComponent<ButtonScript>();
        selectStatusJudge = false;

        

        if (icon != null)
        {
            iconStartPoint = icon.localPosition;

            // With the default move_y of 0.5, an icon at y=-3 is raised to y=-2.5.
            iconEndPoint = icon.localPosition + Vector3.up * move_y;
            icon_UISprite = icon.gameObject.GetComponent<UISprite>();
        }

        if (font != null)
        {
            fontStarePoint = font.localPosition;
            fontEndPoint = font.localPosition + Vector3.up * move_y;
        }

        // target is private and unset before this, so it always ends up as the first child
        // UISprite, the same lookup as uiSprite.
        if (target == null)
        {

            target = this.GetComponentInChildren<UISprite>();
        }

        gameObject_startPoint = this.gameObject.transform.localPosition;
        // A button at local y=40 sits at y=33.8 while selected and returns to 40 on restore.
        gameObject_endPoint = this.gameObject.transform.localPosition + Vector3.down * 6.2f;
    }

    void Awake()
    {
        init();
    }

    /// <summary>
    /// The press value is ignored; both press and release queue a restore for the next LateUpdate
    /// outside state 1.
    /// </summary>
    void OnPress(bool isPressed)
    {
        selectStatusJudge = true;
    }

    void OnClick()
    {
        if (mainMenuUIManagerScript.getActivateSelectLevelButton() == false)
        {
            return;
        }

        button.selectWave_Back();
        button.selectLevel_Store();
    }

    /// <summary>
    /// Adds or removes the HighLight suffix for the three known icon names. It needs icon_UISprite,
    /// which exists only when icon was assigned.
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
        // Checked on every frame, so the selected look overrides any sprite change made earlier in
        // the frame.
        if (mainMenuUIManagerScript.getCurrentSelectLevelStates() == 1)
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

            // Makes the first frame after state 1 ends take the restore branch.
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

            this.gameObject.transform.localPosition = gameObject_startPoint;
        }
    }

}
