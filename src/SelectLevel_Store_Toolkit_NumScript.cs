using UnityEngine;

// select level / store / toolkit / num
public class SelectLevel_Store_Toolkit_NumScript : MonoBehaviour
{
    private UILabel label;
    public Transform objectTransform;
    public float objectMoney = 100f;
    public string objectName;
    public UILabel grenadesNum;

    private void initButton ()
    {
    }

    // init processing
    private void init ()
    {
        // base init
        if (objectTransform != null)
            objectName = objectTransform.name;
        label = transform.GetComponent<UILabel>();
        initButton();

        // keep label when grenades reach the limit
        if (grenadesNum != null && UIDatabaseScript.getToolkitSelected(objectName) == 99)
            return;

        // update display how many grenades player have
        if (grenadesNum != null)
            grenadesNum.text = UIDatabaseScript.getToolkitSelected(objectName).ToString();
    }

    void Start ()
    {
        init();
    }

    // update display how many grenades player have
    void Update ()
    {
        // Polled every frame, so the count follows purchases made elsewhere.
        if (this.gameObject.active) {
            if (grenadesNum != null && UIDatabaseScript.getToolkitSelected(objectName) == 99)
                return;

            if (grenadesNum != null)
                grenadesNum.text = UIDatabaseScript.getToolkitSelected(objectName).ToString();
        }
    }
}
