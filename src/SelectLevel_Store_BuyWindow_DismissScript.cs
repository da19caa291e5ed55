/*
 * Forwards clicks to ButtonScript's buy-window dismiss handler. Each time the object is enabled,
 * it also calls the sound manager's turnOnButtonInvalid_Sound.
 */
using UnityEngine;

public class SelectLevel_Store_BuyWindow_DismissScript : MonoBehaviour
{
    private ButtonScript button;

   private MusicAndSoundManagerScript musicAndSoundManagerScript;

    void init()
    {
        // init needs objects named ButtonScript and MusicAndSoundManagerScript in the scene,
        // because each chained GetComponent call throws if Find returns null.
        button = GameObject.Find("ButtonScript").GetComponent<ButtonScript>();

		musicAndSoundManagerScript = GameObject.Find("MusicAndSoundManagerScript").GetComponent<MusicAndSoundManagerScript>();
    }

    void Awake()
    {
        init();
    }

    void OnClick()
    {
        button.selectLevel_Store_BuyWindow_Dismiss();
    }

    void OnEnable()
    {
        // Runs init again when the sound manager reference is missing, and skips the sound call if
        // it is still missing.
        if (musicAndSoundManagerScript == null)
        {
            init();
        }

        if (musicAndSoundManagerScript != null)
        {
            musicAndSoundManagerScript.turnOnButtonInvalid_Sound();
        }
    }
}
