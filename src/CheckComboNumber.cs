/*
 * Plays this object's animation whenever its own UILabel text changes while the label is enabled,
 * and switches the two combo_ru labels off every frame.
 */
using UnityEngine;

public class CheckComboNumber : MonoBehaviour {

	public UILabel combo_ru_1;
	public UILabel combo_ru_2;
	
	private UILabel label;
	private Animation anim ;
	private string preText;
	private UILocalize uiLocalize;
	
	void Start()
	{
		label = GetComponent<UILabel>();
		anim = GetComponent<Animation>();
		preText = label.text;
		
		
	}
	
	// Update is called once per frame
	void Update () {
		combo_ru_1.gameObject.active = false;
		combo_ru_2.gameObject.active = false;
		if(label.enabled && preText != label.text )
		{
			anim.Play();
			preText = label.text;
		}
	}
}
