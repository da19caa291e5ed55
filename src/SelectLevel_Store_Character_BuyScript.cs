/*
 * Runs one character's store button against the shared UIDatabaseScript records. Awake seeds the
 * character's level, price and defence, passing true as every seeding call here does, while
 * purchases and upgrades pass false. Start reads back ownership and the saved level to fill the
 * price and defence labels and light the stars. A click buys the character through ButtonScript
 * when it is not owned and money suffices, or raises its level by one when it is, and hovering
 * previews the next level's defence in green. Every LateUpdate re-applies the button's
 * localization and shows the marker while this character is the current one.
 */
using UnityEngine;

// select level / store / character / buy button
public class SelectLevel_Store_Character_BuyScript : MonoBehaviour
{
    /// <summary>
    /// Purchase cost: OnClick compares it with the current money, and it is seeded as the stored
    /// price for every character except "SpecialForces".
    /// </summary>
    public float objectMoney = 100f;
    private ButtonScript button;
    public Transform lockFont;
    public Transform lockFrame;
    public Transform objectTransform;
    public string objectName;
    public bool have;
    /// <summary>
    /// Saved level, read in init, and still 0 when Awake seeds the record. It picks the next price
    /// as objectPrice[initLevel], the current defence as objectDefence[initLevel - 1] and the hover
    /// preview as objectDefence[initLevel]; for level 2 that is objectPrice[2], objectDefence[1]
    /// and objectDefence[2].
    /// </summary>
    private int initLevel;
    /// <summary>
    /// objectPrice[0] becomes the stored price right after a purchase, and the array length is the
    /// top level, since updateObject stops once initLevel equals it.
    /// </summary>
    public float[] objectPrice;
    public UILabel displayPrice;
    public float[] objectDefence;
    public UILabel displayDefence;
    /// <summary>
    /// Shown in the defence label; updateObjectAttackAndPrice overwrites it with the current
    /// level's defence, so after an upgrade it no longer holds the starting value.
    /// </summary>
    public float initObjectDefence = 100f;
    public UISprite[] star;

    // button hover and pressed sprite's name
    private UIImageButton uiImageButton;
    private string hoverName;
    private string pressName;

    // relation with hover button
    private MainMenuUIManagerScript mainMenuUIManagerScript;

    // relation with music sound
    private MusicAndSoundManagerScript musicAndSoundManagerScript;

    // relation with button sound
    private ButtonSound buttonSound;
    private bool replaceSound;

    // relation with UILocalize
    private UILocalize uiLocalize;
    private bool checkStar_UpdateKey;
    private bool checkUpgrade_UpdateKey;
    private bool checkEquip_UpdateKey;

    // judge button is clicked
    private bool onClickJudge;

    // character preview button
    public SelectLevel_Store_Character_PreviewScript selectLevel_Store_Character_PreviewScript = null;

    public void setHave (bool judge)
    {
        have = judge;
    }

    private void initUIDatabase ()
    {
        // base init
        if (objectTransform != null)
            objectName = objectTransform.name;

        // init
        UIDatabaseScript.setObjectLevelNum(objectName, initLevel, true);
        // With no defence values only the level is seeded, and price and defence stay unset for
        // this character.
        if (objectDefence.Length == 0)
            return;

        if (objectName != "SpecialForces") {
            UIDatabaseScript.setObjectPrice(objectName, objectMoney, true);
            UIDatabaseScript.setObjectDefence(objectName, initObjectDefence, true);
        }
        else {
            UIDatabaseScript.setObjectPrice(objectName, objectPrice[0], true);
            UIDatabaseScript.setObjectDefence(objectName, initObjectDefence, true);
        }
    }

    void Awake ()
    {
        // Seeding runs in Awake so it is in place before init reads the level and price back in
        // Start.
        initUIDatabase();
        uiImageButton = this.gameObject.GetComponent<UIImageButton>();
        hoverName = uiImageButton.hoverSprite;
        pressName = uiImageButton.pressedSprite;
        musicAndSoundManagerScript = GameObject.Find("MusicAndSoundManagerScript").GetComponent<MusicAndSoundManagerScript>();
        uiLocalize = this.gameObject.GetComponentInChildren<UILocalize>();
    }

    private void unlock ( bool judge )
    {
        if (lockFont == null || lockFrame == null)
            return;

        // The parent, the font and the frame are switched together while this character is the
        // current one, so none is left showing on its own.
        if (UIDatabaseScript.getCurrectCharacterId() == objectName) {
            lockFont.parent.gameObject.active = true;
            lockFont.gameObject.active = true;
            lockFrame.gameObject.active = true;

            if (!checkEquip_UpdateKey) {
                SelectLanguageScript.Instance().updateKey(lockFont.GetComponent<UILocalize>(), "100");
                checkEquip_UpdateKey = true;
            }

        }
        else {
            lockFont.parent.gameObject.active = false;
            lockFont.gameObject.active = false;
            lockFrame.gameObject.active = false;
        }
    }

    void initButton ()
    {
        // Ownership is re-read on every call, so a purchase recorded elsewhere shows up on the
        // next LateUpdate.
        have = UIDatabaseScript.getCharacterSelected(objectName);
        if (have) {
            int starCounter = 0;
            // Counts lit stars from the first one and stops at the first unlit; with five stars
            // and the first three lit the count is 3, so the key "97" branch is taken.
            for (int i = 0; i < star.Length; i++) {
                if (star[i].spriteName.Contains("light")) {
                    starCounter += 1;
                }
                else {
                    break;
                }
            }
            // All stars lit switches the click sound to "ButtonInvalid" and writes key "101",
            // once. An empty star array also matches, since 0 equals 0.
            if (starCounter == star.Length) {
                if (!checkStar_UpdateKey) {
                    this.replaceButtonSound();
                    SelectLanguageScript.Instance().updateKey(uiLocalize, "101");
                    checkStar_UpdateKey = true;
                }
            }
            else {
                if (!checkUpgrade_UpdateKey) {
                    SelectLanguageScript.Instance().updateKey(uiLocalize, "97");
                    checkUpgrade_UpdateKey = true;
                }
            }
        }
    }

    // init processing
    void init ()
    {
        // mainMenuUIManagerScript
        mainMenuUIManagerScript = GameObject.Find("MainMenuUIManagerScript").GetComponent<MainMenuUIManagerScript>();

        // get objectName
        if (objectTransform != null)
            objectName = objectTransform.name;

        // get ButtonScript object
        button = GameObject.Find("ButtonScript").GetComponent<ButtonScript>();

        // replace button sound
        replaceSound = false;

        // get character whether have or not
        have = UIDatabaseScript.getCharacterSelected(objectName);

        // get buttonSound
        this.buttonSound = this.gameObject.GetComponent<ButtonSound>();

        // get character level
        initLevel = UIDatabaseScript.getObjectLevelNum(objectName);
        // An owned character at level 0 shows the stored price and default defence, and at a
        // higher level has its level stats reapplied; an unowned character only gets its labels
        // filled when its level is 0.
        if (have) {
            if (initLevel == 0) {
                this.updateAttackAndPriceUILabel();
            }
            else {
                this.updateObjectAttackAndPrice();
            }
        }
        else {
            if (initLevel == 0) {
                this.updateAttackAndPriceUILabel();
            }
        }

        // UILocalize
        this.checkStar_UpdateKey = false;
        this.checkUpgrade_UpdateKey = false;
        this.checkEquip_UpdateKey = false;

        // init button
        initButton();
    }

    void Start ()
    {
        init();
    }

    // replace character button sound
    private void replaceButtonSound ()
    {
        if (replaceSound)
            return;

        // destroy
        Destroy(this.GetComponent<ButtonSound>());

        // replace
        buttonSound = this.gameObject.AddComponent<ButtonSound>();
        // The fresh ButtonSound gets the "BookMark_touch" hover clip and the "ButtonInvalid" click
        // clip in place of the old component's clips.
        buttonSound.hoverAudioName = "BookMark_touch";
        buttonSound.clickAudioName = "ButtonInvalid";
        replaceSound = true;
    }

    // hover and set attack to number when player is upgrade
    void OnHover ( bool isOver )
    {
        // While the select-level buttons are inactive, any hover event puts the defence label back
        // to white and stored values, then clears onClickJudge.
        if (!mainMenuUIManagerScript.getActivateSelectLevelButton()) {
            if (!onClickJudge) {
                this.displayDefence.color = Color.white;
                this.updateAttackAndPriceUILabel();
            }
            onClickJudge = false;
            return;
        }

        // do nothing when objectName's object is lock
        if (!have)
            return;

        // Hovering over an owned character previews the next level's defence: at level 1 it shows
        // objectDefence[1] in green, and at or past the array end nothing changes.
        if (isOver) {

            // do nothing when initLevel >= character defence.Length to prevent index out of bond
            if (initLevel >= objectDefence.Length)
                return;

            // set number
            if (objectDefence[initLevel].ToString() != displayDefence.text) {
                this.displayDefence.text = objectDefence[initLevel].ToString();
                displayDefence.color = Color.green;
            }
        }
        else {

            if (!onClickJudge) {

                // reset attackLabel's color
                this.displayDefence.color = Color.white;

                // reset attackLabel's number
                this.updateAttackAndPriceUILabel();
            }

            // disable onClickJudge to prevent player only hover without default update
            onClickJudge = false;
        }
    }

    // equip button click and change ui
    void OnClick ()
    {
        if (!mainMenuUIManagerScript.getActivateSelectLevelButton()) {
            return;
        }

        if (!have) {
            // Strictly greater, so money equal to the cost still buys: with objectMoney 100 and
            // 100 in hand the purchase goes ahead.
            if (objectMoney > UIDatabaseScript.GetCurrentMoney()) {
                button.selectLevel_Store_DoNotBuy();
                return;
            }
            else {
                // ButtonScript receives this button before the buy window's buy action runs; the
                // stored price then becomes objectPrice[0], the first upgrade's price, and the
                // labels show it.
                button.selectLevel_Store_Buy(this, false);
                button.selectLevel_Store_BuyWindow_Buy();
                UIDatabaseScript.setObjectPrice(objectName, objectPrice[0], false);
                updateAttackAndPriceUILabel();
                // The linked preview button's click path then runs, equipping or previewing
                // according to the ownership stored at that moment.
                if (selectLevel_Store_Character_PreviewScript != null)
                    selectLevel_Store_Character_PreviewScript.replaceCharacter();
            }
        }
        else {
            this.updateObject();
        }
    }

    /// <summary>
    /// Lights the first initLevel stars, capped at the array length; stars are never turned back
    /// off here.
    /// </summary>
    private void updateDisplayStarNum ()
    {
        // init star
        for (int i = 0; i < initLevel && i < this.star.Length; i++) {
            this.star[i].spriteName = "lightStar";
        }
    }

    private void updateAttackAndPriceUILabel ()
    {

        // check
        if (displayPrice == null || displayDefence == null)
            return;

        // update force attack and price
        displayPrice.text = UIDatabaseScript.getObjectPrice(objectName).ToString();
        displayDefence.text = initObjectDefence.ToString();
    }

    // set character's attack and price
    private void updateObjectAttackAndPrice ()
    {
        // update price
        if (initLevel > 0 && initLevel < objectPrice.Length)
            UIDatabaseScript.setObjectPrice(objectName, objectPrice[initLevel], false);

        // update attack
        if (initLevel > 0 && initLevel <= objectDefence.Length) {
            // Price uses initLevel while defence uses initLevel - 1: at level 3 the next price is
            // objectPrice[3] and the current defence objectDefence[2]. At the top level, where
            // initLevel equals objectPrice.Length, the price is left as it was.
            UIDatabaseScript.setObjectDefence(objectName, objectDefence[initLevel - 1], false);
            this.initObjectDefence = objectDefence[initLevel - 1];

            // update attack and defence to UILabel
            this.updateAttackAndPriceUILabel();

            // update to display star to how many star characterType item get
            this.updateDisplayStarNum();
        }
    }

    // update levle
    void updateObject ()
    {
        if (initLevel == objectPrice.Length)
            return;

        // ButtonScript decides whether the upgrade goes through. On success the stored level is
        // incremented from its own value, initLevel is re-read from it, the new stats are applied
        // and OnHover(true) previews the following level.
        if (button.selectLevel_Update(objectName)) {
            musicAndSoundManagerScript.turnOnUpgradeSound();

            // update character level
            UIDatabaseScript.setObjectLevelNum(objectName, UIDatabaseScript.getObjectLevelNum(objectName) + 1, false);

            // update force initLevel
            this.initLevel = UIDatabaseScript.getObjectLevelNum(objectName);

            // update attack and price
            this.updateObjectAttackAndPrice();

            // update to display attack of upgrade
            this.OnHover(true);
        }
        else {
            button.selectLevel_Store_DoNotBuy();
        }
    }

    void LateUpdate ()
    {
        // init button
        if (have)
            initButton();

        this.unlock(have);
    }

    void OnEnable ()
    {
        if (musicAndSoundManagerScript != null) {
            musicAndSoundManagerScript.UpdateSound();
        }
    }
}
