using UnityEngine;

public class SpecialFontInPromptScript : MonoBehaviour
{
    public string key;
    public string name;
    private UILabel uiLabel;
    private UILocalize uiLocalize;

    private void FindTargetString(string str)
    {

    }
    void Awake()
    {
        uiLabel = gameObject.GetComponent<UILabel>();
        uiLocalize = gameObject.GetComponent<UILocalize>();

        // Serialized string fields are usually empty rather than null, so name tends to win over
        // key.
        if (name != null)
        {
            FindTargetString(name);
        }
        else if (key != null)
        {
            FindTargetString(uiLocalize.getValue(key));
        }
    }
}
