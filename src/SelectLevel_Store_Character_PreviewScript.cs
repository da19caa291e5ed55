/*
 * Runs a character's preview button: a click re-reads ownership from UIDatabaseScript, asks
 * ButtonScript to equip an owned character or preview an unowned one, and plays the equip sound.
 * Each LateUpdate re-checks ownership and writes localization key "98" once the character is
 * owned. The buy button calls replaceCharacter after a purchase to go through the same click path.
 */
using UnityEngine;

// select level / store / character / preview button
public class SelectLevel_Store_Character_PreviewScript : MonoBehaviour
{
    private ButtonScript button;
    public Transform objectTranform;
    public string objectName;
    private bool have;

    // relation with music sound
    private MusicAndSoundManagerScript musicAndSoundManagerScript;

    // relation with UILocalize
    private UILocalize uiLocalize;
    /// <summary>
    /// Keeps the key from being written every frame once the character is owned; init clears it.
    /// </summary>
    private bool checkUpdateKey;

    private void initButton ()
    {
        have = UIDatabaseScript.getCharacterSelected(objectName);
        if (have) {
            if (!checkUpdateKey) {
                SelectLanguageScript.Instance().updateKey(uiLocalize, "98");
                checkUpdateKey = true;
            }
        }
    }

    private void init ()
    {
        // base init
        if (objectTranform != null)
            objectName = objectTranform.name;
        button = GameObject.Find("ButtonScript").GetComponent<ButtonScript>();
        have = UIDatabaseScript.getCharacterSelected(objectName);
        musicAndSoundManagerScript = GameObject.Find("MusicAndSoundManagerScript").GetComponent<MusicAndSoundManagerScript>();

        // UILocalize
        uiLocalize = this.gameObject.GetComponentInChildren<UILocalize>();
        checkUpdateKey = false;

        // init button UI
        initButton();
    }

    void Start ()
    {
        init();
    }

    public void replaceCharacter ()
    {
        OnClick();
    }

    void OnClick ()
    {
        // Ownership is read fresh on each click rather than taken from the cached field, so a
        // purchase made just before counts.
        have = UIDatabaseScript.getCharacterSelected(objectName);
        if (have) {
            button.selectLevel_Store_Equipe(this);
        }
        else {
            button.selectLevel_Store_Preview(this);
        }
        musicAndSoundManagerScript.turnOnEquipCharacter();
    }

    void LateUpdate ()
    {
        // init
        this.initButton();
    }

    void OnEnable ()
    {
        if (musicAndSoundManagerScript != null) {
            musicAndSoundManagerScript.UpdateSound();
        }

    }
}
