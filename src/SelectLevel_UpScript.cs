/*
 * Positions and labels the store's up-arrow button. A click only forwards to ButtonScript; the
 * work happens in LateUpdate. That runs while the static startUpdateButtonPosition is true and the
 * select-level state is 1. It reads from StoreScript the current count, the per-page count and the
 * total for the list chosen by the character attribute state (0 weapons, 2 characters, 1
 * toolkits), then moves the arrow and writes the page text.
 */
using UnityEngine;

public class SelectLevel_UpScript : MonoBehaviour {
    private ButtonScript button;
    private StoreScript storeScript;
    private MainMenuUIManagerScript mainMenuUIManagerScript;
    private UIImageButton uiImageButton;
    private UISprite uiSprite;
    private string pressName;
    private string hoverName;
    private bool initButtonJudge;
    private Vector3 startPoint;
    private Vector3 endPoint;
    /// <summary>
    /// The weapon and toolkit tab clicks clear this flag, which stops the updates in LateUpdate.
    /// </summary>
    public static bool startUpdateButtonPosition = false;
    public UILabel pageNum;

    void init(){
        button = GameObject.Find("ButtonScript").GetComponent<ButtonScript>();
        storeScript = GameObject.Find("StoreScript").GetComponent<StoreScript>();
        mainMenuUIManagerScript = GameObject.Find("MainMenuUIManagerScript").GetComponent<MainMenuUIManagerScript>();
        uiImageButton = gameObject.GetComponent<UIImageButton>();
        uiSprite = gameObject.GetComponentInChildren<UISprite>();
        hoverName = uiImageButton.hoverSprite;
        pressName = uiImageButton.pressedSprite;
        initButtonJudge = true;
        startPoint = gameObject.transform.localPosition;
        // The arrow is parked 1000 units to the left of its start position when it is not needed.
        endPoint = gameObject.transform.localPosition + Vector3.left*1000; 
    }

    void Awake() {
        init();
    }

    void OnClick(){
        button.selectLevelStore_UpArrow();
    }

    void changeUIImageButton(int a, int b) {
        // The arrow is parked when the current count minus the per-page count is zero or less. For
        // example, a=4 and b=4 give 0, which moves it to endPoint, while a=8 and b=4 give 4, which
        // keeps it at startPoint.
        a -= b;
        if (a <= 0) {
            gameObject.transform.localPosition = endPoint;
        } else {
            gameObject.transform.localPosition = startPoint;
        }
    }

    void displayPageNum(int a, int len, int per) {
        // The length is rounded up to whole pages of per entries, for example 10 weapons by 4 make 3 pages.
        len += per - 1;
        int aPage;
        // Pages are a/per and len/per, with 0 clamped to 1. For a=8, len=10 and per=4 the text is "2/3".
        if ((a/per) == 0) {
            aPage = 1;
        } else {
            aPage = a/per;
        }
        int lenPage;
        // A zero len gives (per-1)/per, which is 0 for any per above zero, so the total shows as
        // 1.
        if ((len/per) == 0) {
            lenPage = 1;
        } else {
            lenPage = len/per;
        }
        pageNum.text = aPage.ToString() + "/"+ lenPage.ToString();
    }

    void LateUpdate() {
        if (!startUpdateButtonPosition) {
            return;     
        }
        // Nothing is updated outside select-level state 1, and an attribute state other than 0, 1
        // or 2 leaves the arrow and the text as they are.
        if(mainMenuUIManagerScript.getCurrentSelectLevelStates() == 1) {
            if (mainMenuUIManagerScript.getCurrentCharacterAttributeState() == 0 && initButtonJudge) {
                changeUIImageButton(storeScript.getCurrentDisplayWeaponButtonNum(), storeScript.getDisplayWeaponButtonNum());
                displayPageNum(storeScript.getCurrentDisplayWeaponButtonNum(), storeScript.getWeaponsLen(), storeScript.getDisplayWeaponButtonNum());
            }
            else if (mainMenuUIManagerScript.getCurrentCharacterAttributeState() == 2 && initButtonJudge) {
                changeUIImageButton(storeScript.getCurrentDisplayCharacterButtonNum(), storeScript.getDisplayCharacterButtonNum());
                displayPageNum(storeScript.getCurrentDisplayCharacterButtonNum(), storeScript.getCharactersLen(), storeScript.getDisplayCharacterButtonNum());
            }
            else if (mainMenuUIManagerScript.getCurrentCharacterAttributeState() == 1 && initButtonJudge){
                changeUIImageButton(storeScript.getCurrentDisplayToolkitButtonNum(), storeScript.getDisplayToolkitButtonNum());
                displayPageNum(storeScript.getCurrentDisplayToolkitButtonNum(), storeScript.getToolkitsLen(), storeScript.getDisplayToolkitButtonNum());
            } 
        }
    }
}
