/*
 * Drives one weapon entry in the level-select store: it reads whether the named weapon is selected
 * in UIDatabaseScript, and a click hands this entry to ButtonScript as either an equip or a
 * preview, then plays the equip sound. The selection is polled every LateUpdate, so the label key
 * switches once the weapon becomes selected.
 */
using UnityEngine;

public class SelectLevel_Store_Weapon_PreviewScript : MonoBehaviour {
    private ButtonScript button;
    public Transform objectTransform;
    public string objectName;
    private MusicAndSoundManagerScript musicAndSoundManagerScript;
    private bool have;
    private bool checkUpdateKey;

    void initButton() {
        have = UIDatabaseScript.getWeaponselected(objectName);
        // checkUpdateKey limits the key swap to one time; only init clears it.
        if (have && !checkUpdateKey) {
            SelectLanguageScript.Instance().updateKey(gameObject.GetComponentInChildren<UILocalize>(), "98");
            checkUpdateKey = true;
        }
    }

    void init() {
        // A null objectTransform keeps the objectName set in the inspector.
        if (objectTransform != null) {
            objectName = objectTransform.name;    
        }
        button = GameObject.Find("ButtonScript").GetComponent<ButtonScript>();
        have = UIDatabaseScript.getWeaponselected(objectName);
        checkUpdateKey = false;
        initButton();
    }

    void Start() {
        init();
        musicAndSoundManagerScript = GameObject.Find("MusicAndSoundManagerScript").GetComponent<MusicAndSoundManagerScript>();   
    }

    public void replaceEquip() {
        OnClick();
    }

    void OnClick() {
        have = UIDatabaseScript.getWeaponselected(objectName);
        if (have) {
            button.selectLevel_Store_Equipe(this);
        }
        else{
            button.selectLevel_Store_Preview(this);
        }
        SelectLevel_EquipReplacecript.setReplaceJudge(true);
        musicAndSoundManagerScript.turnOnEquipWeapon();
    }

    void LateUpdate() {
        initButton();
    }

    void OnEnable() {
        // The manager is null until Start has run, so an enable before Start skips the refresh.
        if (musicAndSoundManagerScript != null) {
            musicAndSoundManagerScript.UpdateSound();    
        }
    }
}
