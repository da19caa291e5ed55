/*
 * Disables this object's BoxCollider while the main-menu manager reports the select-level button
 * active, and re-enables it otherwise, rechecking every LateUpdate.
 */
using UnityEngine;

public class IsolationButtonScript : MonoBehaviour
{
    MainMenuUIManagerScript mainMenuUIManagerScript;
    void Awake()
    {
        mainMenuUIManagerScript = GameObject.Find("MainMenuUIManagerScript").GetComponent<MainMenuUIManagerScript>();
    }

    void LateUpdate()
    {
        if (mainMenuUIManagerScript.getActivateSelectLevelButton() )
        {
            this.gameObject.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            this.gameObject.GetComponent<BoxCollider>().enabled = true;
        }
    }

}
