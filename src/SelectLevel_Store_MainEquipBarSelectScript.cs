/*
 * Highlights the main equipment bar. A click hands ButtonScript the id of the currently equipped
 * main weapon, and each LateUpdate sets every sprite state to "Equip_2" while the stored selected
 * bar is "main", restoring the original sprite otherwise.
 */
using UnityEngine;

// select level / store / main equip bar select
public class SelectLevel_Store_MainEquipBarSelectScript : MonoBehaviour
{
    private UIImageButton UIButton;
    private ButtonScript button;

    private UISprite UiSprite;
    private string defaultSprite;

    private void Awake ()
    {
        button = GameObject.Find("ButtonScript").GetComponent<ButtonScript>();
        UIButton = this.gameObject.GetComponent<UIImageButton>();

        // default
        UiSprite = this.gameObject.GetComponentInChildren<UISprite>();
        // Captured in Awake, before any LateUpdate can overwrite the child sprite, so the restore
        // uses the original name.
        this.defaultSprite = UiSprite.spriteName;
    }

    private void OnClick ()
    {
        button.selectLevel_Store_ClickMainEquipBar(UIDatabaseScript.getCurrectEquipId());
        // The swap button beside the bars shows the weapon of the bar now chosen.
        SelectLevel_EquipReplacecript.setReplaceJudge(true);
    }

    private void LateUpdate ()
    {
        // change button's image
        if (UIDatabaseScript.getSelectEquipBar() == "main") {
            UiSprite.spriteName = "Equip_2";
            UIButton.normalSprite = "Equip_2";
            UIButton.pressedSprite = "Equip_2";
            UIButton.hoverSprite = "Equip_2";
        }
        else {
            UiSprite.spriteName = this.defaultSprite;
            UIButton.normalSprite = this.defaultSprite;
            UIButton.pressedSprite = this.defaultSprite;
            UIButton.hoverSprite = this.defaultSprite;
        }
    }
}
