/*
 * Sends clicks on the mission button to ButtonScript's mission handler, except while the
 * how-to-play flag is set.
 */
using UnityEngine;

public class SelectLevel_MissionScript : MonoBehaviour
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
            button.selectLevel_Mission();
        }
    }
}
