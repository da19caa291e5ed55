/*
 * Sends option-button clicks to ButtonScript's option handler, except while the how-to-play flag
 * is set.
 */
using UnityEngine;

public class SelectLevel_OptionScript : MonoBehaviour
{ 
    private ButtonScript button;

    void init()
    {
        button = GameObject.Find("ButtonScript").GetComponent<ButtonScript>();
    }

    void Awake()
    {
        init();
    }

    void OnClick()
    {
        if (HowToPlayManagerScript.getEnterHowToPlay() == false)
        {
            button.selectLevel_Option();
        }
    }
}
