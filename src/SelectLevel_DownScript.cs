/*
 * Controls the store's down-arrow button. Clicks go to ButtonScript's down-arrow handler. While
 * the static startUpdateButtonPosition is true, each Update in selection state 1 moves the arrow
 * away or back by comparing a current count with a list length from StoreScript. The attribute
 * state picks the list: 0 uses the weapon values, 2 the character values, and 1 the toolkit
 * values.
 */
using UnityEngine;

public class SelectLevel_DownScript : MonoBehaviour
{
    private ButtonScript button;
    private StoreScript storeScript;
    private MainMenuUIManagerScript mainMenuUIManagerScript;

    private UIImageButton uiImageButton;
    private UISprite uiSprite;

    private string pressName;
    private string hoverName;

    private bool initButtonJudge;

    /// <summary>
    /// Static switch that the character tab's click sets to false; while it is false, Update leaves
    /// the arrow where it is.
    /// </summary>
    public static bool startUpdateButtonPosition = false;

    private Vector3 startPoint;
    private Vector3 endPoint;

    void init()
    {
        button = GameObject.Find("ButtonScript").GetComponent<ButtonScript>();
        storeScript = GameObject.Find("StoreScript").GetComponent<StoreScript>();
        mainMenuUIManagerScript = GameObject.Find("MainMenuUIManagerScript").GetComponent<MainMenuUIManagerScript>();

        uiImageButton = this.gameObject.GetComponent<UIImageButton>();
        uiSprite = this.gameObject.GetComponentInChildren<UISprite>();

        hoverName = uiImageButton.hoverSprite;
        pressName = uiImageButton.pressedSprite;

        initButtonJudge = true;

        startPoint = this.gameObject.transform.localPosition;
        // The away position is the start shifted 1000 local units right, so the object stays
        // active while out of place.
        endPoint = this.gameObject.transform.localPosition + Vector3.right * 1000;
    }

    void Awake()
    {
        init();
    }

    void OnClick()
    {
        button.selectLevelStore_DownArrow();
    }

    /// <summary>
    /// Moves the arrow to endPoint once a reaches b and puts it back otherwise; with a = 8 and b =
    /// 8 it moves away, and with a = 5 and b = 8 it returns.
    /// </summary>
    void changeUIImageButton(int a, int b)
    {
        if (a >= b)
        {
            this.gameObject.transform.localPosition = endPoint;
        }
        else
        {
            this.gameObject.transform.localPosition = startPoint;
        }
    }

    void Update()
    {
        if (startUpdateButtonPosition == false)
        {
            return;
        }

        // Only selection state 1 is handled; other states leave the position unchanged.
        if (mainMenuUIManagerScript.getCurrentSelectLevelStates() == 1)
        {
            if (mainMenuUIManagerScript.getCurrentCharacterAttributeState() == 0 && initButtonJudge == true)
            {
                changeUIImageButton(storeScript.getCurrentDisplayWeaponButtonNum(), storeScript.getWeaponsLen());
            }
            else if (mainMenuUIManagerScript.getCurrentCharacterAttributeState() == 2 && initButtonJudge == true)
            {
                changeUIImageButton(storeScript.getCurrentDisplayCharacterButtonNum(), storeScript.getCharactersLen());
            }
            else if (mainMenuUIManagerScript.getCurrentCharacterAttributeState() == 1 && initButtonJudge == true)
            {
                changeUIImageButton(storeScript.getCurrentDisplayToolkitButtonNum(), storeScript.getToolkitsLen());
            }
        }
    }
}
