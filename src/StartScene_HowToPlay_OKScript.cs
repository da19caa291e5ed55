/*
 * Hides the how-to-play panel when clicked.
 */
using UnityEngine;

public class StartScene_HowToPlay_OKScript : MonoBehaviour
{
    public GameObject howToPlay;
    void OnClick()
    {
        howToPlay.SetActiveRecursively(false);
    }
}
