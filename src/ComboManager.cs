/*
 * Shows the running combo count on a label and pulses the label larger at milestones. Each Combo
 * call bumps the count and rewrites the text, and ResetCombo clears it and hides the kill label. A
 * multiple of comboPerLevel sets the Expand state, and Update then grows the label to 1.3 times
 * its start scale, shrinks it back in UnExpand, and settles in Static.
 */
using UnityEngine;

public class ComboManager : MonoBehaviour
{
    public enum ComboState
    {
        Static,
        Expand,
        UnExpand,
    }

    public UILabel textCombo;			//Combo文字
    public UILabel killed;              // 杀死敌人数 - 文字
    public int comboPerLevel = 10;		//多少个连击算一个等级

    private int comboNum;				//当前连击数
    private ComboState state;			//状态 :静止，放大，还原

    private float orginScale;
    private float destScale;
    /// <summary>
    /// This is scale units per second, not a fraction. With a start scale of 1 the target is 1.3,
    /// so at 60 frames per second one frame adds about 0.83 and each half of the pulse clamps after
    /// a single frame.
    /// </summary>
    private float scaleSpeed = 50.0f;

    void Start()
    {

        // The kill label is found by scene path when it is not assigned, and this lookup must come
        // before ResetCombo, which writes to it.
        if (killed == null)
        {
            GameObject _obj = GameObject.Find("InGameUI/Camera/Anchor/InGame/Kill");
            killed = _obj.GetComponent<UILabel>();
        }

        ResetCombo();

        state = ComboState.Static;

        orginScale = textCombo.transform.localScale.x;
        destScale = 1.3f * orginScale;
    }

    public void ResetCombo()
    {
        comboNum = 0;		//当前连击数
        textCombo.text = string.Empty;
        killed.text = string.Empty;
        // The label stays hidden until the next Combo call shows it again. The label's scale and
        // pulse state are left as they are.
        killed.gameObject.active = false;
    }

    public void Combo()
    {   
        ++comboNum;
        // The text starts as the count plus a space, and the localized suffix is appended below.
        textCombo.text = string.Empty + comboNum + " ";           // 显示 X
        killed.gameObject.active = true;
        if(comboNum>1)
        {
            textCombo.text += killed.GetComponent<UILocalize>().getValue("65");
        }else
        {
            
            // For a count of exactly 1 with Russian selected, the text is rebuilt from two
            // CheckComboNumber labels around the number, replacing the text set above.
            if(UIDatabaseScript.getCurrentSelectLanguage() == "ru")
            {
                textCombo.text = textCombo.gameObject.GetComponent<CheckComboNumber>().combo_ru_1.text
                                                      +" 1 "+
                                 textCombo.gameObject.GetComponent<CheckComboNumber>().combo_ru_2.text;
            }else
            {
                
                textCombo.text += killed.GetComponent<UILocalize>().getValue("64");
            }
            
        }

        // With comboPerLevel 10 the pulse starts at 10, 20, 30 and so on. A value of 0 would make
        // this modulo throw DivideByZeroException.
        if (comboNum % comboPerLevel == 0)				//combo数增加到一定程度就变大，直到地一定程度再变小
        {
            state = ComboState.Expand;
        }
    }


    void Update()
    {
        switch (state)
        {
            case ComboState.Static:
                break;
            case ComboState.Expand:
                Expand();
                break;
            case ComboState.UnExpand:
                UnExpand();
                break;
            default:
                break;
        }
    }

    void Expand()
    {
        float scale = textCombo.transform.localScale.x;

        scale += Time.deltaTime * scaleSpeed;
        if (scale > destScale)
        {
            scale = destScale;
            state = ComboState.UnExpand;
        }

        textCombo.transform.localScale = new Vector3(scale, scale, 1);
    }

    void UnExpand()
    {
        float scale = textCombo.transform.localScale.x;

        scale -= Time.deltaTime * scaleSpeed;
        if (scale < orginScale)
        {
            scale = orginScale;
            state = ComboState.Static;
        }

        textCombo.transform.localScale = new Vector3(scale, scale, 1);
    }

}
