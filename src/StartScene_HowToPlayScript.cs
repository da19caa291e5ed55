/*
 * Hides the how-to-play panel at Awake and shows it when clicked.
 */
using UnityEngine;

public class StartScene_HowToPlayScript : MonoBehaviour
{
    public GameObject howToPlay;
    void Awake()
    {
        howToPlay.SetActiveRecursively(false);
    }

    void OnClick()
    {
        howToPlay.SetActiveRecursively(true);
    }
}
