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
    void Awake()
    {
        uiLabel = this.gameObject.GetComponent<UILabel>();
        selectWaveScript = GameObject.Find("SelectWave0Script").GetComponent<SelectWaveScript>();
    }
    void UpdateHighScore(string str1)
    {
        // Skips the update while the label still holds the text this method last wrote. Once
        // localization rewrites the text, the score is appended again.
        if (lastStr == uiLabel.text)
        {
            return ;
        }
        string temp;
        // The separator is added only if the text lacks a colon.
        if(uiLabel.text.Contains(":"))
        {
            temp = uiLabel.text + " " + str1;
        }
        else
        {
            temp = uiLabel.text + " : " + str1;
        }
        uiLabel.text = temp;
        lastStr = temp;
    }
    void LateUpdate()
    {
            // The wave button number is 1-based and GetHighScore takes a 0-based index.
            str = UIDatabaseScript.GetHighScore(selectWaveScript.getCurrentDisplayWaveButtonNum() - 1).ToString();
            UpdateHighScore(str);
    }
}
