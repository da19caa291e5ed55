/*
 * Makes a text label act as the continue button. Mouse events on its collider are forwarded to the
 * continue button's ButtonSound and click logic, and a light object is placed over the label while
 * hovered. With no "New Game" key the label is grey and every mouse handler returns at once.
 */
using UnityEngine;

public class StartMenu_Button_Text_ContinueScript : MonoBehaviour
{
    public GameObject light;
    public Play_continueButtonScript play_continueButtonScript;
    ButtonSound buttonSound;

    // Use this for initialization
    void Start()
    {
        displayLight(false);
        buttonSound = play_continueButtonScript.gameObject.GetComponent<ButtonSound>();
        updateFontColor();
    }

    void updateFontColor()
    {
        // The colour is set only in Start, so it does not change if the key appears later in the
        // scene.
        if (!PlayerPrefs.HasKey("New Game"))
        {
            this.gameObject.GetComponent<UILabel>().color = Color.gray;
        }
        else
        {
            this.gameObject.GetComponent<UILabel>().color = Color.white;
        }

    }

    void displayLight(bool judge)
    {
        light.SetActiveRecursively(judge);
        if (judge)
        {
            // The light is moved to the label each time it is shown, so one light can serve
            // several labels.
            light.transform.localPosition = this.gameObject.transform.localPosition;
        }
    }
    void OnMouseExit()
    {
        if (!PlayerPrefs.HasKey("New Game"))  return;
        buttonSound.OnHover(false);
        displayLight(false);
    }
    void OnMouseEnter()
    {
        if (!PlayerPrefs.HasKey("New Game")) return;
        buttonSound.OnHover(true);
    }

    void OnMouseOver()
    {
        if (!PlayerPrefs.HasKey("New Game")) return;
        displayLight(true);
    }
    void OnMouseUpAsButton()
    {
        if (!PlayerPrefs.HasKey("New Game")) return;
        buttonSound.OnPress(true);
        play_continueButtonScript.enterOnClick();
    }

}
