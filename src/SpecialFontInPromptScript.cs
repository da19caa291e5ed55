using UnityEngine;

public class SpecialFontInPromptScript : MonoBehaviour
{
    public string key;
    public string name;
    private UILabel uiLabel;
    private UILocalize uiLocalize;
    private string target;

    private void FindTargetString(string str)
    {
        target = str;
    }

    // UILocalize puts the plain text back each time it localizes, so the target is coloured again after it.
    void LateUpdate()
    {
        if (!string.IsNullOrEmpty(target) && !uiLabel.text.Contains("[ffff00]" + target))
        {
            uiLabel.text = uiLabel.text.Replace(target, "[ffff00]" + target + "[-]");
        }
    }
    void Awake()
    {
        uiLabel = gameObject.GetComponent<UILabel>();
        uiLocalize = gameObject.GetComponent<UILocalize>();

        if (!string.IsNullOrEmpty(name))
        {
            FindTargetString(name);
        }
        else if (key != null)
        {
            FindTargetString(uiLocalize.getValue(key));
        }
    }
}
