using UnityEngine;

/// <summary>
/// Page-up arrow and page counter for the store lists on the weapon, character and toolkit pages.
/// </summary>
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
        // The arrow is hidden by moving it 1000 units left, not by disabling it.
        endPoint = gameObject.transform.localPosition + Vector3.left*1000; 
    }

    void Awake() {
        init();
    }

    void OnClick(){
        button.selectLevelStore_UpArrow();
    }

    /// <summary>
    /// Hides the arrow when a is at or below b, for example a=4, b=4 gives 0, so it is hidden on
    /// the first page.
    /// </summary>
    void changeUIImageButton(int a, int b) {
        a -= b;
        if (a <= 0) {
            gameObject.transform.localPosition = endPoint;
        } else {
            gameObject.transform.localPosition = startPoint;
        }
    }

    void displayPageNum(int a, int len) {
        // An odd length is rounded up to even before paging, for example 7 becomes 8.
        if (len%2 != 0) {
            len++;    
        }
        int aPage;
        // Pages are a/4 and len/4, with 0 clamped to 1. For a=8 and len=7 the text is "2/2"; for
        // a=3 and len=3 it is "1/1".
        if ((a/4) == 0) {
            aPage = 1;
        } else {
            aPage = a/4;
        }
        int lenPage;
        if ((len/4) == 0) {
            lenPage = 1;
        } else {
            lenPage = len/4;
        }
        pageNum.text = aPage.ToString() + "/"+ lenPage.ToString();
    }

    void LateUpdate() {
        // Stays idle until startUpdateButtonPosition is set; the tab clicks clear it.
        if (!startUpdateButtonPosition) {
            return;     
        }
        if(mainMenuUIManagerScript.getCurrentSelectLevelStates() == 1) {
            // Attribute state 0 is weapons, 2 is characters and 1 is toolkits.
            if (mainMenuUIManagerScript.getCurrentCharacterAttributeState() == 0 && initButtonJudge) {
                changeUIImageButton(storeScript.getCurrentDisplayWeaponButtonNum(), storeScript.getDisplayWeaponButtonNum());
                displayPageNum(storeScript.getCurrentDisplayWeaponButtonNum(), storeScript.getWeaponsLen());
            }
            else if (mainMenuUIManagerScript.getCurrentCharacterAttributeState() == 2 && initButtonJudge) {
                changeUIImageButton(storeScript.getCurrentDisplayCharacterButtonNum(), storeScript.getDisplayCharacterButtonNum());
                displayPageNum(storeScript.getCurrentDisplayCharacterButtonNum(), storeScript.getCharactersLen());
            }
            else if (mainMenuUIManagerScript.getCurrentCharacterAttributeState() == 1 && initButtonJudge){
                changeUIImageButton(storeScript.getCurrentDisplayToolkitButtonNum(), storeScript.getDisplayToolkitButtonNum());
                displayPageNum(storeScript.getCurrentDisplayToolkitButtonNum(), storeScript.getToolkitsLen());
            } 
        }
    }
}
