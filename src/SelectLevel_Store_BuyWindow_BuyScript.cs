/*
 * Forwards clicks to ButtonScript's buy-window buy handler; ButtonScript is found by name in
 * Start.
 */
using UnityEngine;

public class SelectLevel_Store_BuyWindow_BuyScript : MonoBehaviour
{
    private ButtonScript button;

    void init()
    {
        button = GameObject.Find("ButtonScript").GetComponent<ButtonScript>();
    }

    void Start()
    {
        init();
    }

    void OnClick()
    {
        button.selectLevel_Store_BuyWindow_Buy();
    }
}
