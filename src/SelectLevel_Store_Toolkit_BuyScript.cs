/*
 * Drives a toolkit store button in one of two modes set by needToSpendMoney. When it is false the
 * item is upgradable: Awake seeds its level, price and attribute in UIDatabaseScript, Start reads
 * the saved level back, clicks raise it one level through ButtonScript and hovering previews the
 * next value in green. When it is true the item is bought with money: the label shows the grenade
 * count as "X" and the number, each click buys through ButtonScript, and a count of 99 or more
 * switches the button to the "ButtonInvalid" click sound and key "101".
 */
using UnityEngine;

// select level / store / toolkit / buy button
public class SelectLevel_Store_Toolkit_BuyScript : MonoBehaviour
{
    public float objectMoney = 100f;
    private ButtonScript button;
    public Transform objectTransform;
    public string objectName;
    public UILabel displayObjectNum;
    /// <summary>
    /// Saved level, only read in upgradable mode; it is 0 during Awake and in the money mode.
    /// objectAttribute[initLevel - 1] is the current value and objectAttribute[initLevel] the hover
    /// preview.
    /// </summary>
    private int initLevel;
    /// <summary>
    /// Its length is the top level, where updateObject stops; in upgradable mode objectPrice[0] is
    /// the seeded price.
    /// </summary>
    public float[] objectPrice;
    public UILabel displayPrice;
    public float[] objectAttribute;
    public UILabel displayAttribute;
    public float initAttribute = 10f;
    public UISprite[] star;

    // relation with hover button
    private MainMenuUIManagerScript mainMenuUIManagerScript;

    // relation with music sound
    private MusicAndSoundManagerScript musicAndSoundManagerScript;

    private ButtonSound buttonSound;
    private bool replaceSound;

    // relation with UILocalize
    private bool checkMax_UpdateKey;

    // judge button is clicked
    private bool onClickJudge;

    public bool needToSpendMoney = true;

    private void initUIDatabase ()
    {
        // base init
        if (objectTransform != null)
            objectName = objectTransform.name;
        // Only upgradable items are seeded; the money mode writes nothing to the store here. The
        // labels get the inspector values directly until Start refreshes them.
        if (!needToSpendMoney) {
            UIDatabaseScript.setObjectLevelNum(objectName, initLevel, true);
            UIDatabaseScript.setObjectPrice(objectName, objectPrice[0], true);
            UIDatabaseScript.setToolkitAttribute(objectName, initAttribute, true);
            displayPrice.text = this.objectMoney.ToString();
            displayAttribute.text = this.initAttribute.ToString();
        }
    }

    void Awake ()
    {
        // UILocalize
        checkMax_UpdateKey = false;

        initUIDatabase();
        musicAndSoundManagerScript = GameObject.Find("MusicAndSoundManagerScript").GetComponent<MusicAndSoundManagerScript>();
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

        // get buttonSound
        this.buttonSound = this.gameObject.GetComponent<ButtonSound>();

        // get equip level or toolkit level
        if (!needToSpendMoney) {
            initLevel = UIDatabaseScript.getObjectLevelNum(objectName);
            if (initLevel == 0) {
                this.updateAttackAndPriceUILabel();
            }
            else {
                this.updateobjectAttributeAndPrice();
            }
        }
        else {
            // The money mode shows the stored grenade count instead of level stats.
            this.displayObjectNum.text = "X" + UIDatabaseScript.getGrenadesNum().ToString();
            // At 99 or more the button switches sound and writes key "101" right away.
            if (UIDatabaseScript.getGrenadesNum() >= 99) {
                this.replaceButtonSound();
                if (!checkMax_UpdateKey) {
                    SelectLanguageScript.Instance().updateKey(this.gameObject.GetComponentInChildren<UILocalize>(), "101");
                    checkMax_UpdateKey = true;
                }
            }
        }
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
        buttonSound.hoverAudioName = "BookMark_touch";
        buttonSound.clickAudioName = "ButtonInvalid";
        replaceSound = true;
    }

    private void updateDisplayStarNum ()
    {
        // init star
        int starCounter = 0;
        // Lights the first initLevel stars and counts them; with five stars, level 5 lights all
        // five and the count matches. An empty star array matches at any level.
        for (int i = 0; i < initLevel && i < this.star.Length; i++) {
            this.star[i].spriteName = "lightStar";
            starCounter += 1;
        }

        if (starCounter == this.star.Length) {
            this.replaceButtonSound();
            if (!checkMax_UpdateKey) {
                SelectLanguageScript.Instance().updateKey(this.gameObject.GetComponentInChildren<UILocalize>(), "101");
                checkMax_UpdateKey = true;
            }
        }
    }

    private void updateAttackAndPriceUILabel ()
    {

        // check
        if (displayPrice == null || displayAttribute == null)
            return;

        // update force attack and price
        displayPrice.text = UIDatabaseScript.getObjectPrice(objectName).ToString();
        // "Atk" gets a leading plus sign, so an attribute of 5 reads "+5".
        if (objectName == "Atk")
            displayAttribute.text = "+" + UIDatabaseScript.getToolkitAttribute(objectName).ToString();

        else
            displayAttribute.text = UIDatabaseScript.getToolkitAttribute(objectName).ToString();
    }

    // set force's attack and price
    private void updateobjectAttributeAndPrice ()
    {
        // update price
        if (initLevel > 0 && initLevel < objectPrice.Length)
            UIDatabaseScript.setObjectPrice(objectName, objectPrice[initLevel], false);

        // update attack
        if (initLevel > 0 && initLevel <= objectAttribute.Length) {
            // At level 3 the stored attribute becomes objectAttribute[2] and the price
            // objectPrice[3].
            UIDatabaseScript.setToolkitAttribute(objectName, objectAttribute[initLevel - 1], false);

            // update price and attribute to UILabel
            this.updateAttackAndPriceUILabel();

            // update to display star to how many star weapon get
            this.updateDisplayStarNum();
        }
    }

    // update levle
    void updateObject ()
    {
        // No upgrade past the top level, the length of objectPrice.
        if (initLevel == objectPrice.Length)
            return;

        // ButtonScript decides; on success the stored level goes up by one, initLevel is re-read,
        // stats are applied and OnHover(true) shows the next preview.
        if (button.selectLevel_Update(objectName)) {
            musicAndSoundManagerScript.turnOnUpgradeSound();

            // update toolkit level
            UIDatabaseScript.setObjectLevelNum(objectName, UIDatabaseScript.getObjectLevelNum(objectName) + 1, false);

            // update force initLevel
            this.initLevel = UIDatabaseScript.getObjectLevelNum(objectName);

            // update attack and price
            this.updateobjectAttributeAndPrice();

            // update to display attack of upgrade
            this.OnHover(true);
        }
        else {
            button.selectLevel_Store_DoNotBuy();
        }
    }

    // hover and set attack to number when player is upgrade
    void OnHover ( bool isOver )
    {
        // purchasable items show no upgrade preview
        if (needToSpendMoney)
            return;

        // With the select-level buttons inactive, any hover event resets the attribute label to
        // white and stored values.
        if (!mainMenuUIManagerScript.getActivateSelectLevelButton()) {
            if (!onClickJudge) {
                this.displayAttribute.color = Color.white;
                this.updateAttackAndPriceUILabel();
            }
            onClickJudge = false;
            return;
        }

        // The bounds check keeps the preview index in range; at level 2 the label shows
        // objectAttribute[2] in green.
        if (isOver) {

            // do nothing when initLevel >= object defence.Length to prevent index out of bond
            if (initLevel >= objectAttribute.Length)
                return;

            // set number
            if (objectAttribute[initLevel].ToString() != displayAttribute.text) {
                if (objectName == "Atk")
                    this.displayAttribute.text = "+" + objectAttribute[initLevel].ToString();

                else
                    this.displayAttribute.text = objectAttribute[initLevel].ToString();
                displayAttribute.color = Color.green;
            }
        }
        else {
            if (!onClickJudge) {

                // reset attackLabel's color
                this.displayAttribute.color = Color.white;

                // reset attackLabel's number
                this.updateAttackAndPriceUILabel();
            }

            // disable onClickJudge to prevent player only hover without default update
            onClickJudge = false;
        }
    }

    void OnClick ()
    {
        if (!mainMenuUIManagerScript.getActivateSelectLevelButton()) {
            return;
        }

        // Upgradable items upgrade on click; the money mode goes through the money check and
        // purchase.
        if (!needToSpendMoney) {
            this.updateObject();
        }
        else {
            // Strictly greater, so money exactly equal to objectMoney still buys.
            if (objectMoney > UIDatabaseScript.GetCurrentMoney()) {
                button.selectLevel_Store_DoNotBuy();
            }
            else {
                // The 99 cap is checked before buying, so a full stock returns without calling the
                // purchase.
                if (UIDatabaseScript.getGrenadesNum() >= 99) {
                    this.replaceButtonSound();
                    if (!checkMax_UpdateKey) {
                        SelectLanguageScript.Instance().updateKey(this.gameObject.GetComponentInChildren<UILocalize>(), "101");
                        checkMax_UpdateKey = true;
                    }
                    return;
                }

                // The upgrade sound plays before ButtonScript handles the purchase.
                musicAndSoundManagerScript.turnOnUpgradeSound();

                button.selectLevel_Store_Buy(this, true);
                button.selectLevel_Store_BuyWindow_Buy();
                // The count label is re-read after the buy so it shows the stored number.
                this.displayObjectNum.text = "X" + UIDatabaseScript.getGrenadesNum().ToString();
            }
        }
    }

    /// <summary>
    /// Asks the sound manager to refresh whenever the button is enabled again.
    /// </summary>
    void OnEnable ()
    {
        if (musicAndSoundManagerScript != null) {
            musicAndSoundManagerScript.UpdateSound();
        }
    }
}
