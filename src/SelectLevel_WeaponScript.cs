/*
 * Makes this button the weapon tab of the level-select screen, sharing the static
 * selectStatusJudge scheme with the toolkit and character tabs. It is the default tab: init
 * selects it, and LateUpdate reselects it whenever the select-level state leaves 1. When the
 * manager allows select-level buttons, a click clears the other two flags and calls ButtonScript.
 * Each LateUpdate shows the pressed and raised look while the tab is selected, or restores the
 * normal sprites and position once when it is not.
 */
using UnityEngine;

public class SelectLevel_WeaponScript : MonoBehaviour {
    private ButtonScript button;
    private MainMenuUIManagerScript mainMenuUIManagerScript;
    private UIImageButton uiImageButton;
    private UISprite uiSprite;
    private string normalImage;
    private string hoverImage;
    private string pressImage;
    private UISprite target;
    private bool initButtonImage;
    private Vector3 gameObejctStartPoint;
    private Vector3 gameObjectEndPoint;
    public float gameObjectEndPoint_y = 1.8f;
    public static bool selectStatusJudge = false;

    void init() {
        mainMenuUIManagerScript = GameObject.Find("MainMenuUIManagerScript").GetComponent<MainMenuUIManagerScript>();
        uiImageButton = gameObject.GetComponent<UIImageButton>();
        normalImage = uiImageButton.normalSprite;
        hoverImage = uiImageButton.hoverSprite;
        pressImage = uiImageButton.pressedSprite;
        uiSprite = gameObject.GetComponentInChildren<UISprite>();
        button = GameObject.Find("ButtonScript").GetComponent<ButtonScript>();
        // Starts selected, whereas the toolkit tab starts deselected.
        selectStatusJudge = true;
        if (target == null) {
            target = GetComponentInChildren<UISprite>();
        }
        initButtonImage = true;
        gameObejctStartPoint = gameObject.transform.localPosition;
        gameObjectEndPoint = gameObject.transform.localPosition + Vector3.up*gameObjectEndPoint_y;
    }

    void Awake() {
        init();    
    }

    void OnClick() {
        if (mainMenuUIManagerScript.getActivateSelectLevelButton()) {
            SelectLevel_CharacteScript.selectStatusJudge = false;
            SelectLevel_ToolkitScript.selectStatusJudge = false;
            selectStatusJudge = true;
            initButtonImage = true;
            button.selectLevel_Weapon();
        }
        // Cleared on every click, allowed or not, so the arrow scripts stop moving their buttons.
        SelectLevel_DownScript.startUpdateButtonPosition = false;
        SelectLevel_UpScript.startUpdateButtonPosition = false;
    }

    void LateUpdate() {
        if (mainMenuUIManagerScript.getActivateSelectLevelButton()) {
            // The real pressed image is used only while the character attribute state is 0; in any
            // other state the hover image stands in.
            if (mainMenuUIManagerScript.getCurrentCharacterAttributeState() != 0) {
                uiImageButton.pressedSprite = hoverImage;
            } else {
                uiImageButton.pressedSprite = pressImage;
            }
            if (mainMenuUIManagerScript.getCurrentSelectLevelStates() != 1) {
                // Outside state 1 the flag goes back to true, so this tab is selected again when
                // state 1 returns.
                selectStatusJudge = true;
                initButtonImage = true;
            }

            if(mainMenuUIManagerScript.getCurrentSelectLevelStates() == 1 && selectStatusJudge) {
                uiSprite.spriteName = uiImageButton.pressedSprite;
                uiImageButton.normalSprite = uiImageButton.pressedSprite;
                uiImageButton.hoverSprite = uiImageButton.pressedSprite;
                target.MakePixelPerfect();
                gameObject.transform.localPosition = gameObjectEndPoint;
            } else if (!selectStatusJudge && initButtonImage){
                uiSprite.spriteName = normalImage;
                uiImageButton.normalSprite = normalImage;
                uiImageButton.hoverSprite = hoverImage;
                target.MakePixelPerfect();
                // Only one restore happens per deselection; a click or a state change sets the
                // flag again.
                initButtonImage = false;
                gameObject.transform.localPosition = gameObejctStartPoint;
            }
        }
    }
}
