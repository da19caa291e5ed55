/*
 * Makes this button the toolkit tab of the level-select screen, one of three tabs that share the
 * static selectStatusJudge flags. If MainMenuUIManagerScript allows select-level buttons, a click
 * clears the weapon and character flags, sets this one and calls ButtonScript. Every LateUpdate
 * then redraws the tab from those flags and the manager's states: a selected tab shows its pressed
 * sprite and is raised, and a deselected tab is restored and lowered once.
 */
using UnityEngine;

public class SelectLevel_ToolkitScript : MonoBehaviour {
    private ButtonScript button;
    private MainMenuUIManagerScript mainMenuUIManagerScript;
    private UIImageButton uiImageButton;
    private UISprite uiSprite;
    private string normalImage;
    private string hoverImage;
    private string pressImage;
    private UISprite target;
    private bool initButtonImage;
    /// <summary>
    /// Both points are captured in init; the end point is raised by gameObjectEndPoint_y, so with
    /// the default 1.8 it sits 1.8 units above the start.
    /// </summary>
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
        // Starts deselected, unlike the weapon tab, whose init sets its flag true.
        selectStatusJudge = false;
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
            SelectLevel_WeaponScript.selectStatusJudge = false;
            SelectLevel_CharacteScript.selectStatusJudge = false;
            selectStatusJudge = true;
            initButtonImage = true;
            button.selectLevel_Toolkit();    
        }
        // These are cleared even when the click is refused, so the arrow scripts stop
        // repositioning.
        SelectLevel_DownScript.startUpdateButtonPosition = false;
        SelectLevel_UpScript.startUpdateButtonPosition = false;
    }

    void LateUpdate() {
        if(mainMenuUIManagerScript.getActivateSelectLevelButton()) {
            // The real pressed image is used only while the character attribute state is 1;
            // otherwise hoverImage stands in.
            if (mainMenuUIManagerScript.getCurrentCharacterAttributeState() != 1) {
                uiImageButton.pressedSprite = hoverImage;
            } else {
                uiImageButton.pressedSprite = pressImage;
            }
            // Outside select-level state 1 the tab is deselected, queued for one restore, and the
            // attribute state is written back to 0 on each frame.
            if (mainMenuUIManagerScript.getCurrentSelectLevelStates() != 1) {
                selectStatusJudge = false;
                initButtonImage = true;
                mainMenuUIManagerScript.setCurrentCharacterAttributeState(0);
            }
            
            if(mainMenuUIManagerScript.getCurrentSelectLevelStates() == 1 && selectStatusJudge) {
                uiSprite.spriteName = uiImageButton.pressedSprite;
                // Copying the pressed sprite into normal and hover keeps the tab looking pressed
                // under hover.
                uiImageButton.normalSprite = uiImageButton.pressedSprite;
                uiImageButton.hoverSprite = uiImageButton.pressedSprite;
                target.MakePixelPerfect();
                gameObject.transform.localPosition = gameObjectEndPoint;
            }
            else if (!selectStatusJudge && initButtonImage){
                uiSprite.spriteName = normalImage;
                uiImageButton.normalSprite = normalImage;
                uiImageButton.hoverSprite = hoverImage;
                target.MakePixelPerfect();
                // Clearing the flag limits the restore to one frame until a click or a state
                // change sets it again.
                initButtonImage = false;
                gameObject.transform.localPosition = gameObejctStartPoint;
            }
        }
    }
}
