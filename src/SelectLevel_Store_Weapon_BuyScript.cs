/*
 * Runs one weapon's store button against the shared UIDatabaseScript records. Awake seeds the
 * level, price, attack and fire rate; Start reads ownership and the saved level back and fills the
 * labels. A click buys an unowned weapon through ButtonScript when money covers initObjectPrice,
 * or raises an owned one by a level, and hovering an owned weapon previews the next attack and
 * fire rate in green. Every LateUpdate refreshes the button text and shows the marker while the
 * weapon sits in either the main or the vice bar.
 */
using UnityEngine;

// select level / store / weapon / buy button
public class SelectLevel_Store_Weapon_BuyScript : MonoBehaviour
{
    /// <summary>
    /// Seeded as the stored price for every weapon except "HandGun" and "MP9", compared with the
    /// money in OnClick, and replaced by objectPrice[initLevel] after an upgrade.
    /// </summary>
    public float initObjectPrice = 100f;
    /// <summary>
    /// Shown in the attack label; after an upgrade it holds the current level's attack rather than
    /// the starting one, and initObjectFireRate follows the same rule.
    /// </summary>
    public float initObjectAttack = 100f;
    public float initObjectFireRate = 100f;
    private ButtonScript button;
    public Transform lockFont;
    public Transform lockFrame;
    public Transform objectTransform;
    public Transform needToMoeny;
    public string objectName;
    public bool have;
    /// <summary>
    /// Saved level from init, 0 during Awake. At level 2 the next price is objectPrice[2], the
    /// current attack and fire rate are objectAttack[1] and objectFireRate[1], and the hover
    /// preview uses index 2.
    /// </summary>
    private int initLevel;
    public float[] objectPrice;
    public UILabel displayPrice;
    public float[] objectAttack;
    public UILabel displayAttack;
    /// <summary>
    /// Indexed under the same bounds checks as objectAttack, so it needs at least as many entries.
    /// </summary>
    public float[] objectFireRate;
    public UILabel displayFireRate;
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

    // weapon preview button
    public SelectLevel_Store_Weapon_PreviewScript selectLevel_Store_Weapon_PreviewScript = null;

    public void setHave ( bool judge )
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
        // With no prices only the level is seeded.
        if (objectPrice.Length == 0)
            return;

        // "HandGun" and "MP9" take their stored price from objectPrice[0] instead of
        // initObjectPrice.
        if (objectName != "HandGun" && objectName != "MP9") {
            UIDatabaseScript.setObjectPrice(objectName, initObjectPrice, true);
            UIDatabaseScript.setEquipAttack(objectName, initObjectAttack, true);
            UIDatabaseScript.setObjecFireRate(objectName, initObjectFireRate, true);
        }
        else {
            UIDatabaseScript.setObjectPrice(objectName, objectPrice[0], true);
            UIDatabaseScript.setEquipAttack(objectName, initObjectAttack, true);
            UIDatabaseScript.setObjecFireRate(objectName, initObjectFireRate, true);
        }
    }

    void Awake ()
    {
        initUIDatabase();
        uiImageButton = this.gameObject.GetComponent<UIImageButton>();
        hoverName = uiImageButton.hoverSprite;
        pressName = uiImageButton.pressedSprite;
        musicAndSoundManagerScript = GameObject.Find("MusicAndSoundManagerScript").GetComponent<MusicAndSoundManagerScript>();

        // UILocalize
        uiLocalize = this.gameObject.GetComponentInChildren<UILocalize>();
    }

    private void unlock ( bool judge )
    {
        if (lockFont == null || lockFrame == null)
            return;

        // The marker shows when the weapon is the current id of either bar.
        if (UIDatabaseScript.getCurrentViceEquipId() == objectName || UIDatabaseScript.getCurrectEquipId() == objectName) {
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

    // replace equew's button sound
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

    void initButton ()
    {
        // have here comes from init or setHave and is not re-read, unlike the character button.
        if (have) {
            int starCounter = 0;
            // Counts lit stars from the first and stops at the first unlit one; only when all are
            // lit, or the array is empty, does the button switch sound and write key "101".
            for (int i = 0; i < star.Length; i++) {
                if (star[i].spriteName.Contains("light")) {
                    starCounter += 1;
                }
                else {
                    break;
                }
            }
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

    void init ()
    {
        // mainMenuUIManagerScript
        mainMenuUIManagerScript = GameObject.Find("MainMenuUIManagerScript").GetComponent<MainMenuUIManagerScript>();

        // get objectName
        if (objectTransform != null)
            objectName = objectTransform.name;

        // get ButtonScript object
        button = GameObject.Find("ButtonScript").GetComponent<ButtonScript>();

        // get buttonSound
        this.buttonSound = this.gameObject.GetComponent<ButtonSound>();

        // replace button sound
        replaceSound = false;

        // get equip whether have or not
        have = UIDatabaseScript.getWeaponselected(objectName);

        // get attrbute
        initLevel = UIDatabaseScript.getObjectLevelNum(objectName);

        // Unlike the character button, level stats are applied whether or not the weapon is owned.
        if (initLevel == 0) {
            this.updateAttackAndPriceUILabel();
        }
        else {
            this.updateObjectAttackAndPrice();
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

    private void updateDisplayStarNum ()
    {
        // init star
        for (int i = 0; i < initLevel && i < star.Length; i++) {
            star[i].spriteName = "lightStar";
        }
    }

    private void updateAttackAndPriceUILabel ()
    {

        // check
        if (displayPrice == null || displayAttack == null)
            return;

        // update price and attack
        displayPrice.text = UIDatabaseScript.getObjectPrice(objectName).ToString();
        displayAttack.text = initObjectAttack.ToString();
        displayFireRate.text = initObjectFireRate.ToString();
    }

    // set weapon's attack and price
    private void updateObjectAttackAndPrice ()
    {
        // update price
        if (initLevel > 0 && initLevel < objectPrice.Length) {
            // The price is stored and kept in initObjectPrice; at the top level, where initLevel
            // equals objectPrice.Length, both stay unchanged.
            UIDatabaseScript.setObjectPrice(objectName, objectPrice[initLevel], false);
            this.initObjectPrice = objectPrice[initLevel];
        }

        // update attack
        if (initLevel > 0 && initLevel <= objectAttack.Length) {
            // Attack and fire rate both use initLevel - 1, the level just reached.
            UIDatabaseScript.setEquipAttack(objectName, objectAttack[initLevel - 1], false);
            this.initObjectAttack = objectAttack[initLevel - 1];

            // update fire rate
            UIDatabaseScript.setObjecFireRate(objectName, objectFireRate[initLevel - 1], false);
            this.initObjectFireRate = objectFireRate[initLevel - 1];

            // update attack and price to UILabel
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
        // stats are applied and OnHover(true) previews the next level.
        if (button.selectLevel_Update(objectName)) {
            musicAndSoundManagerScript.turnOnUpgradeSound();

            // update weapon level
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

    // hover and set attack to number when player is upgrade
    void OnHover ( bool isOver )
    {
        // While the select-level buttons are inactive, any hover event resets both labels to white
        // and stored values.
        if (!mainMenuUIManagerScript.getActivateSelectLevelButton()) {
            if (!onClickJudge) {
                this.displayAttack.color = Color.white;
                this.displayFireRate.color = Color.white;
                this.updateAttackAndPriceUILabel();
            }
            onClickJudge = false;
            return;
        }

        // do nothing when objectName's object is lock
        if (!have)
            return;

        if (isOver) {

            // do nothing when initLevel >= object defence.Length to prevent index out of bond
            if (initLevel >= objectAttack.Length)
                return;

            // set attack number
            if (objectAttack[initLevel].ToString() != displayAttack.text) {
                // Each preview label is rewritten and turned green only when its text differs.
                this.displayAttack.text = objectAttack[initLevel].ToString();
                displayAttack.color = Color.green;
            }

            // set fire rate number
            if (objectFireRate[initLevel].ToString() != displayFireRate.text) {
                this.displayFireRate.text = objectFireRate[initLevel].ToString();
                displayFireRate.color = Color.green;
            }
        }
        else {
            // On leaving, both labels return to white and stored values unless onClickJudge is
            // set.
            if (!onClickJudge) {

                // reset attackLabel's color
                this.displayAttack.color = Color.white;
                this.displayFireRate.color = Color.white;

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
            // The cost checked is initObjectPrice; money equal to it still buys, since the test is
            // strictly greater.
            if (initObjectPrice > UIDatabaseScript.GetCurrentMoney()) {
                button.selectLevel_Store_DoNotBuy();
                return;
            }
            else {
                // ButtonScript gets this button before the buy window's buy action runs; the
                // stored price then becomes objectPrice[0], the first upgrade's price.
                button.selectLevel_Store_Buy(this, false);
                button.selectLevel_Store_BuyWindow_Buy();
                UIDatabaseScript.setObjectPrice(objectName, objectPrice[0], false);
                updateAttackAndPriceUILabel();
                // When a preview button is linked, its replaceEquip runs after the purchase.
                if (selectLevel_Store_Weapon_PreviewScript != null)
                    selectLevel_Store_Weapon_PreviewScript.replaceEquip();
            }
        }
        else {
            this.updateObject();
        }
    }

    /// <summary>
    /// Runs every frame so texts and the marker follow changes made elsewhere.
    /// </summary>
    void LateUpdate ()
    {
        // init button
        if (have)
            initButton();

        this.unlock(have);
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
