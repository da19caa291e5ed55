/*
 * Appends addDetail to the label once. UpdateString runs each LateUpdate but returns while the
 * label still holds the text it last wrote, so it appends again only after that text changes.
 */
using UnityEngine;

public class TextAddDetailScript : MonoBehaviour {
    private UILabel uiLabel;
    public string addDetail;
    private string lastString;
    
    void Start() {
        uiLabel = gameObject.GetComponent<UILabel>();
    }

    void UpdateString(string str) {
        if (lastString == uiLabel.text) {
            return;
        }
        uiLabel.text = uiLabel.text + " " + str;
        lastString = uiLabel.text;
    }

    void LateUpdate() {
        UpdateString(addDetail); 
    }
}
