/*
 * Drives the character tab of the select-level store, which shares a static selectStatusJudge flag
 * scheme with the weapon and toolkit tab scripts. When the manager allows select-level buttons, a
 * click clears the other two tabs' flags, marks this tab selected and calls ButtonScript's
 * character handler. Every click, allowed or not, also switches off the up and down arrow scripts'
 * repositioning. Each LateUpdate picks the pressed face from the attribute state. It then holds
 * the selected look while selection state is 1 and the flag is set, or restores the normal look
 * once when initButtonImage asks for it.
 */
using UnityEngine;

public class SelectLevel_CharacteScript : MonoBehaviour
{
    private ButtonScript button;
    private MainMenuUIManagerScript mainMenuUIManagerScript;

    private UIImageButton uiImageButton;
    private UISprite uiSprite;
    private string normalImage;
    private string hoverImage;
    private string pressImage;

    private UISprite target;

    /// <summary>
    /// Asks for a single restore of the normal face. init, clicks and leaving state 1 set it, and
    /// it is cleared after the restore.
    /// </summary>
    private bool initButtonImage;

    /// <summary>
    /// Static so the weapon and toolkit tab scripts can read and clear it; OnClick here clears
    /// their flags before setting this one.
    /// </summary>
    public static bool selectStatusJudge = false;

    private Vector3 gameObejctStartPoint;
    private Vector3 gameObjectEndPoint;
    public float gameObjectEndPoint_y = 5.0f;

    void init()
    {
        mainMenuUIManagerScript = GameObject.Find("MainMenuUIManagerScript").GetComponent<MainMenuUIManagerScript>();
        uiImageButton = this.gameObject.GetComponent<UIImageButton>();
        normalImage = uiImageButton.normalSprite;
        hoverImage = uiImageButton.hoverSprite;
        pressImage = uiImageButton.pressedSprite;
        uiSprite = this.gameObject.GetComponentInChildren<UISprite>();
        button = GameObject.Find("ButtonScript").GetComponent<ButtonScript>();
        // Resetting the static in Awake makes a newly loaded instance start unselected, whatever
        // value was left before.
        selectStatusJudge = false;

        if (target == null)
        {
            target = this.GetComponentInChildren<UISprite>();
        }

        initButtonImage = true;

        gameObejctStartPoint = this.gameObject.transform.localPosition;
        gameObjectEndPoint = this.gameObject.transform.localPosition + Vector3.up * gameObjectEndPoint_y;
    }

    void Awake()
    {
        init();
    }

    void OnClick()
    {
        if (mainMenuUIManagerScript.getActivateSelectLevelButton() == true)
        {
            SelectLevel_WeaponScript.selectStatusJudge = false;
            SelectLevel_ToolkitScript.selectStatusJudge = false;

            selectStatusJudge = true;

            initButtonImage = true;

            button.selectLevel_SelectCharacter();
        }

        SelectLevel_DownScript.startUpdateButtonPosition = false;
        SelectLevel_UpScript.startUpdateButtonPosition = false;
    }

    void LateUpdate()
    {
        if (mainMenuUIManagerScript.getActivateSelectLevelButton() == true)
        {
            // Attribute state 2 keeps the original pressed sprite; any other state presses with
            // the hover sprite.
            if (mainMenuUIManagerScript.getCurrentCharacterAttributeState() != 2)
            {
                uiImageButton.pressedSprite = hoverImage;
            }
            else
            {
                uiImageButton.pressedSprite = pressImage;
            }

            // While the selection state is not 1, each frame deselects the tab and sets the
            // attribute state back to 0.
            if (mainMenuUIManagerScript.getCurrentSelectLevelStates() != 1)
            {
                selectStatusJudge = false;

                initButtonImage = true;

                mainMenuUIManagerScript.setCurrentCharacterAttributeState(0);
            }

            if (mainMenuUIManagerScript.getCurrentSelectLevelStates() == 1 && selectStatusJudge == true)
            {
                uiSprite.spriteName = uiImageButton.pressedSprite;
                uiImageButton.normalSprite = uiImageButton.pressedSprite;
                uiImageButton.hoverSprite = uiImageButton.pressedSprite;

                // The selected tab is raised by gameObjectEndPoint_y local units, for example from
                // y=0 to y=5 with the default.
                this.gameObject.transform.localPosition = gameObjectEndPoint;

                target.MakePixelPerfect();
            }
            else if (selectStatusJudge == false && initButtonImage == true)
            {
                uiSprite.spriteName = normalImage;
                uiImageButton.normalSprite = normalImage;
                uiImageButton.hoverSprite = hoverImage;

                target.MakePixelPerfect();

                this.gameObject.transform.localPosition = gameObejctStartPoint;

                initButtonImage = false;
            }
        }
    }
}
