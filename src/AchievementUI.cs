/*
 * Shows a timed achievement notice. NoticeAppear picks an index, resets the timer and plays the
 * show animation. Update then rebuilds the caption each frame, keeps the matching sprite and the
 * board visible, and hides all of it once appearTime has passed.
 */
using UnityEngine;

public class AchievementUI : MonoBehaviour {
	public UILabel label;
	public UILabel reward;
	public GameObject[] sprites;
	
	public string[] descriptions;
	public GameObject board;
	
	private const float appearTime = 5.0f;
	private float timer = 0;
	private bool showNotice = false;
	private int showIndex = 0;

	public Animation anim;
	
	private SoundSource ptrSS;
	void Start () {
		ptrSS = gameObject.GetComponent<SoundSource>();
	}

	/// <summary>
	/// Hides every assigned sprite, the caption and the board; null slots in sprites are skipped.
	/// </summary>
	public void Init() {
		foreach(GameObject obj in sprites) {
			if(obj == null) {
				continue;	
			}
			obj.active = false;
		}
		label.text = string.Empty;
		board.active = false;
	}
	
	public void NoticeAppear(int index) {
		foreach(GameObject obj in sprites) {
			if(obj == null) {
				continue;	
			}
			obj.active = false;
		}
		timer = 0;
		board.active = true;
		showIndex = index;
		showNotice = true;
		anim.Play("achivementAnimShow");

		if (ptrSS != null)
			ptrSS.Play();		
 
		if(reward!=null)
		{
			// The reward amount is looked up by the index converted to a string.
			int num = UIDatabaseScript.getAchievementPrice(""+index);
			reward.text = "+"+num;
		}
	}
	
	
	
	void Update () {
		if(!showNotice) {
			return;	
		}

		// The caption is rebuilt from nothing every frame: the localized description, then a space
		// and the text for key "164", then the NGUI yellow color tag in front.
		label.text = null;
		SelectLanguageScript.Instance().updateKey(label.gameObject.GetComponent<UILocalize>(),descriptions[showIndex]);
		string colon = label.gameObject.GetComponent<UILocalize>().getValue("164");
		label.text += " "+colon;
		label.text = "[ffff00]"+label.text;
		sprites[showIndex].active = true;
		board.active = true;
		timer += Time.deltaTime;
		if(timer>appearTime) {
			sprites[showIndex].active = false;
			label.text = string.Empty;
			showNotice = false;
			board.active = false;
		}else if(timer>(appearTime- 0.5f)){
			anim.Play("achivementAnimHide");	
		}
	}
}
