/*
 * Makes a text label act as the more-games button. It forwards hover and release to the
 * ButtonSound and enterOnClick of Play_MoreGameScript's object, and shows the light over the label
 * while hovered.
 */
using UnityEngine;

public class StartMenu_Button_Text_MoreGameScript : MonoBehaviour
{

    public GameObject light;
    public Play_MoreGameScript play_moreButtonScript;
    ButtonSound buttonSound;

    // Use this for initialization
    void Start()
    {
        displayLight(false);
        buttonSound = play_moreButtonScript.gameObject.GetComponent<ButtonSound>();
    }

    void displayLight(bool judge)
    {
        light.SetActiveRecursively(judge);
        if (judge)
        {
            light.transform.localPosition = this.gameObject.transform.localPosition;
        }
    }
    void OnMouseExit()
    {
        buttonSound.OnHover(false);
        displayLight(false);
    }
    void OnMouseEnter()
    {
        buttonSound.OnHover(true);
    }

    void OnMouseOver()
    {
        displayLight(true);
    }
    /// <summary>
    /// Unity sends this only when the mouse is released over the same collider it was pressed on.
    /// </summary>
    void OnMouseUpAsButton()
    {
        buttonSound.OnPress(true);
        play_moreButtonScript.enterOnClick();
    }

}
