/*
 * Makes a text label act as the new-game button. It forwards hover and release to the new-game
 * button's ButtonSound and click logic, and shows the light over the label while hovered.
 */
using UnityEngine;

public class StartMenu_Button_Text_NewGameScript : MonoBehaviour
{

    public GameObject light;
    public Play_PlayButtonScript play_PlayButtonScript;
    ButtonSound buttonSound;

    // Use this for initialization
    void Start()
    {
        displayLight(false);
        buttonSound = play_PlayButtonScript.gameObject.GetComponent<ButtonSound>();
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
    /// enterOnClick either restarts at once or shows the restart confirmation.
    /// </summary>
    void OnMouseUpAsButton()
    {
        buttonSound.OnPress(true);
        play_PlayButtonScript.enterOnClick();
    }

}
