/*
 * Keeps a store button's sprite and label in line with the currently equipped main or vice item.
 * On click it sends the other bar's item id to ButtonScript. A static replaceJudge flag is set in
 * Awake, by clicks or through setReplaceJudge. The next LateUpdate to see that flag rebuilds the
 * sprite and label once and then clears it.
 */
using UnityEngine;

public class SelectLevel_EquipReplacecript: MonoBehaviour
{

    public UILabel uiLabel;
    private UISprite uiSprite;

    private UIImageButton uiImageButton;
    private MusicAndSoundManagerScript musicAndSoundManagerScript;

    private ButtonScript button;

    /// <summary>
    /// Static, so one click or setReplaceJudge call flags every instance. The first instance whose
    /// LateUpdate sees it clears it, so other instances may not rebuild for that change.
    /// </summary>
    private static bool replaceJudge;

    void Awake()
    {
        button = GameObject.Find("ButtonScript").GetComponent<ButtonScript>();

        uiSprite = this.gameObject.GetComponentInChildren<UISprite>();
        uiImageButton = this.gameObject.GetComponentInChildren<UIImageButton>();

        replaceJudge = true;

        musicAndSoundManagerScript = GameObject.Find("MusicAndSoundManagerScript").GetComponent<MusicAndSoundManagerScript>();
    }

    public static void setReplaceJudge(bool judge)
    {
        replaceJudge = judge;
    }

    void OnClick()
    {
        // When the main bar is selected, the vice id goes to the vice-bar handler; otherwise the
        // main id goes to the main-bar handler.
        if (UIDatabaseScript.getSelectEquipBar() == "main")
        {
            button.selectLevel_Store_ClickViceEquipBar(UIDatabaseScript.getCurrentViceEquipId());
        }
        else
        {
            button.selectLevel_Store_ClickMainEquipBar(UIDatabaseScript.getCurrectEquipId());
        }

        replaceJudge = true;

        musicAndSoundManagerScript.turnOnEquipWeapon();
    }

    void replace()
    {
        if (UIDatabaseScript.getSelectEquipBar() == "main")
        {
            uiSprite.spriteName = UIDatabaseScript.getCurrectEquipId();
            uiImageButton.normalSprite = UIDatabaseScript.getCurrectEquipId();
            // The hover sprite is the id with _light appended, so an id X hovers as X_light.
            uiImageButton.hoverSprite = UIDatabaseScript.getCurrectEquipId() + "_light";
            uiImageButton.pressedSprite = UIDatabaseScript.getCurrectEquipId();
            uiSprite.MakePixelPerfect();

            // The label reads 1 for the main bar and 2 for the vice bar.
            uiLabel.text = "1";
        }
        else
        {
            uiSprite.spriteName = UIDatabaseScript.getCurrentViceEquipId();
            uiImageButton.normalSprite = UIDatabaseScript.getCurrentViceEquipId();
            uiImageButton.hoverSprite = UIDatabaseScript.getCurrentViceEquipId() + "_light";
            uiImageButton.pressedSprite = UIDatabaseScript.getCurrentViceEquipId();
            uiSprite.MakePixelPerfect();

            uiLabel.text = "2";
        }
    }

    void LateUpdate()
    {
        if (replaceJudge == true)
        {
            replace();

            replaceJudge = false;
        }
    }
}
