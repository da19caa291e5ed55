/*
 * Writes the inspector-set version into this object's label once at Start, prefixed "V ".
 */
using UnityEngine;

public class VersionScript : MonoBehaviour
{
    public string version;
    UILabel uiLabel;
    void Start()
    {
        uiLabel = this.gameObject.GetComponent<UILabel>();
        uiLabel.text =  "V "+  version;
    }
}
