/*
 * Shows a prompt that follows the mouse while the cursor is over this object's collider, and hides
 * it again when the cursor leaves. Awake caches the prompt's label so that setPromptText can
 * change its text even while the prompt is hidden.
 */
using UnityEngine;

public class AttributeTitleScript : MonoBehaviour
{
    public Transform prompt;
    UILabel promptText;

    void Awake()
    {
        // Components can only be found on an active object, so the prompt is briefly activated to
        // fetch the label and then hidden again.
        if(prompt != null)
        {
            if (!prompt.gameObject.active)
            {
                prompt.gameObject.SetActiveRecursively(true);
            }
            promptText = prompt.gameObject.GetComponentInChildren<UILabel>();
            prompt.gameObject.SetActiveRecursively(false);
        }
    }
    void OnMouseOver()
    {
        prompt.gameObject.SetActiveRecursively(true);
        float width = Screen.width;
        float height = Screen.height;
        // The mouse position is shifted so the screen centre is the origin, then scaled so half
        // the width maps to 350 units and half the height to 255. Example: on an 800x600 screen, a
        // mouse at (600,450) becomes (200,150), then x = 350*200/400 = 175 and y = 255*150/300 =
        // 127.5.
        Vector3 mousePos = new Vector3(Input.mousePosition.x - width / 2, Input.mousePosition.y - height / 2, prompt.localPosition.z);
        mousePos.x = (350 * mousePos.x) / (width * 0.5f);
		 
        mousePos.y = (255 * mousePos.y) / (height * 0.5f);

        // Only these two named objects, each in its own scene, offset the prompt left of the
        // cursor, by 30 and 35 units.
        if (Application.loadedLevelName == "StartMenu" && this.gameObject.name == "Music")
        {
            prompt.localPosition = mousePos + Vector3.left * 30;
        }
        else if (Application.loadedLevelName == "MainMenu" && this.gameObject.name == "Home")
        {
            prompt.localPosition = mousePos + Vector3.left * 35;
        }
        else
        {
            prompt.localPosition = mousePos;
        }

    }
    void OnMouseExit()
    {
        prompt.gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Does nothing when Awake found no label.
    /// </summary>
    public void setPromptText(string str)
    {
        if(promptText != null)
            promptText.text = str;
    }
}
