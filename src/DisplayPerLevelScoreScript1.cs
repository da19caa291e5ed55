using UnityEngine;

/// <summary>
/// Appends the high score of the displayed level to the label's localized text.
/// </summary>
public class DisplayPerLevelScoreScript1 : MonoBehaviour
{
    string str;
    UILabel uiLabel;
    SelectWaveScript selectWaveScript;
    string lastStr;
    string title;
    void Awake()
    {
        uiLabel = this.gameObject.GetComponent<UILabel>();
        selectWaveScript = GameObject.Find("SelectWave0Script").GetComponent<SelectWaveScript>();
    }
    void UpdateHighScore(string score)
    {
        // A text this method did not write is the localized title; the score of the level shown is
        // appended to it anew each time, so it follows the level arrows.
        if (lastStr != uiLabel.text)
        {
            title = uiLabel.text;
        }
        string text;
        // The separator is added only if the text lacks a colon.
        if(title.Contains(":"))
        {
            text = title + " " + score;
        }
        else
        {
            text = title + " : " + score;
        }
        uiLabel.text = text;
        lastStr = text;
    }
    void LateUpdate()
    {
            // The wave button number is 1-based and GetHighScore takes a 0-based index.
            str = UIDatabaseScript.GetHighScore(selectWaveScript.getCurrentDisplayWaveButtonNum() - 1).ToString();
            UpdateHighScore(str);
    }
}
