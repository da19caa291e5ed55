/*
 * Forwards clicks to ButtonScript's music handler and passes the serialized turnOnOrTurnOff field,
 * so each button's inspector value picks the direction of the switch.
 */
using UnityEngine;

public class SelectLevel_Option_MusicScript : MonoBehaviour
{
    private ButtonScript button;

    public bool turnOnOrTurnOff;

    void init()
    {
        if (!turnOnOrTurnOff)
        {
            turnOnOrTurnOff = false;
        }

        button = GameObject.Find("ButtonScript").GetComponent<ButtonScript>();
    }

    void Start()
    {
        init();
    }

    void OnClick()
    {
        button.selectLevelOption_TurnOnTurnOffMusic(turnOnOrTurnOff);
    }
}
