/*
 * On click, passes a fixed site address to the ButtonScript found in the scene.
 */
using UnityEngine;

public class StartMenu_SiteScript : MonoBehaviour
{
    ButtonScript button;
    void Awake()
    {
        button = GameObject.Find("ButtonScript").GetComponent<ButtonScript>();
    }
    void OnClick()
    {
        button.connectTo("publishers.example/");
    }
}
