/*
 * Makes a level-select button blink between a highlight sprite and its normal sprite, pausing the
 * blink while the pointer hovers over it. Awake runs init, which caches the main-menu manager,
 * sibling components and start positions. Only objects that also carry SelectLevel_MapScript
 * blink. LateUpdate drives the blink each frame until the manager's select-level state first reads
 * zero. EnterMission_Judge then latches true and is only reset by Awake, so blinking stops for the
 * rest of this object's life.
 */
using UnityEngine;

public class ButtonStateScript : MonoBehaviour
{

    MainMenuUIManagerScript mainMenuUIManager;

    SelectLevel_MissionScript selectLevel_Mission;
    SelectLevel_OptionScript selectLevel_Option;
    SelectLevel_MapScript selectLevel_Map;
    SelectLevel_StoreScript selectLevel_Store;

    UISprite store_UibuttonSprite;
    UIImageButton storeButton;
    string storeButtonNormal;
    string storeButtonHover;
    bool startMove = true;
    /// <summary>
    /// Upward offset, in local units, used in init to precompute the raised end points of the icon
    /// and font.
    /// </summary>
    float move_y = 3;
    /// <summary>
    /// Seconds into the current blink cycle, which runs about one second and then wraps to zero.
    /// </summary>
    float storeButtonBlinkTime;
    bool startBling = true;
    //=======use for icon and font==========
    public Transform font;
    public Transform icon;
    Vector3 iconStartPoint;
    Vector3 fontStartPoint;
    UISprite target;
    private Vector3 gameObject_startPoint;
    private Vector3 gameObject_endPoint;
    private Vector3 iconEndPoint;
    UISprite icon_UISprite;
    private Vector3 fontEndPoint;

    bool initjudge = true;
    /// <summary>
    /// The store sprite, image button and their sprite names are cached only when
    /// SelectLevel_MapScript is present. LateUpdate checks the same condition before blinking, so
    /// start_StoreButtonBlink only runs when they were cached. The object's own end point is set
    /// 6.2 units below its start.
    /// </summary>
    void init()
    {
        mainMenuUIManager = GameObject.Find("MainMenuUIManagerScript").GetComponent<MainMenuUIManagerScript>();
        selectLevel_Mission = this.gameObject.GetComponent<SelectLevel_MissionScript>();
        selectLevel_Option = this.gameObject.GetComponent<SelectLevel_OptionScript>();
        selectLevel_Map = this.gameObject.GetComponent<SelectLevel_MapScript>();
        selectLevel_Store = this.gameObject.GetComponent<SelectLevel_StoreScript>();
        if (selectLevel_Map != null)
        {
            store_UibuttonSprite = this.gameObject.GetComponentInChildren<UISprite>();
            storeButton = this.gameObject.GetComponent<UIImageButton>();
            storeButtonNormal = storeButton.normalSprite;
            storeButtonHover = storeButton.hoverSprite;
            storeButtonBlinkTime = 0f;
        }
        if (icon != null)
        {
            iconStartPoint = icon.localPosition;
            iconEndPoint = icon.localPosition + Vector3.up * move_y;
            icon_UISprite = icon.gameObject.GetComponent<UISprite>();
        }
        if(font != null)
        {
            fontStartPoint = font.localPosition;
            fontEndPoint = font.localPosition+Vector3.up * move_y;
        }
        startBling = true;
        // target is the first child UISprite; it is made pixel-perfect again after every blink
        // step.
        if (target == null)
        {
            target = GetComponentInChildren<UISprite>();
        }
       
        gameObject_startPoint = this.gameObject.transform.localPosition;
        gameObject_endPoint = this.gameObject.transform.localPosition+Vector3.down * 6.2f;
    }

    private bool EnterMission_Judge;
    void Awake()
    {
        init();

        EnterMission_Judge = false;
    }

    void Update()
    {
        
	}

    /// <summary>
    /// Hovering pauses the blink; leaving resumes it.
    /// </summary>
    void OnHover(bool isOver)
    {
        if (isOver)
        {
            startBling = false;
        }
        else
        {
            startBling = true;
        }
    }
    void start_StoreButtonBlink()
    {
        // Blinking waits until the tutorial is at step 26 or the completeHowToPlay key exists.
        if (HowToPlayManagerScript.getCurrentSteps() != 26 && !PlayerPrefs.HasKey("completeHowToPlay")) return;
        if (!startBling)
        {
            // While hovered, the timer is parked at 1. On resume, the first frame therefore shows
            // the normal sprite, and the next wraps the timer to zero.
            storeButtonBlinkTime = 1f;
            startMove = false;
            return;
        }
        // Example: at 0.3 the sprite is "Mission_Light", at 0.7 it is the normal sprite, and at
        // 1.02 the timer wraps to 0 with the sprite unchanged that frame. At exactly 0.5 the first
        // branch wins.
        if (storeButtonBlinkTime <= 0.5f)
        {
            store_UibuttonSprite.spriteName = "Mission_Light";
        }
        else if (storeButtonBlinkTime >= 0.5f && storeButtonBlinkTime <= 1f)
        {
			
            store_UibuttonSprite.spriteName = storeButtonNormal ;
             
        }
        else
        {
            storeButtonBlinkTime = 0;
        }
        storeButtonBlinkTime += Time.deltaTime;

        target.MakePixelPerfect();
    }
    void LateUpdate()
    {
        if (selectLevel_Map != null)
        {
            if (mainMenuUIManager.getCurrentSelectLevelStates() != 0 && !EnterMission_Judge)
            {
                start_StoreButtonBlink();
            }
        }

        // Once set, this latch keeps start_StoreButtonBlink from being called again.
        if (mainMenuUIManager.getCurrentSelectLevelStates() == 0)
        {
            EnterMission_Judge = true;
        }
    }
}
