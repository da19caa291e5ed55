/*
 * Each frame this checks three achievement conditions held in UIDatabaseScript, credits each coin
 * reward once, queues a popup index and plays queued popups through AchievementUI with a sound. It
 * then writes the new balance into BuyObjectScript's money label. The same LateUpdate shows or
 * hides the achievement panel from a flag that other scripts set. Awake must run first: it creates
 * the queue and looks up the BuyObjectScript and MusicAndSoundManagerScript objects by name, and
 * both LateUpdate paths use them. Start then collects the panel's numbered children and hides the
 * panel.
 */
using UnityEngine;
using System.Collections;

public class AchievementScript : MonoBehaviour {
	private int displayButtonNum;
	public Transform achievement;
	private bool firstInitAchievement;
	private bool turnOffOrTurnOnAchievement;
	private Transform [] buttons;
	private Vector3 [] buttonsStartPoint;
	
	private int currentDisplayWaveButtonNum;
	private bool rightArrow;
	private bool leftArrow;
	
	private int buttonsLen;
	private bool initMenuJudge;
	private BuyObjectScript buyObjectScript;
	private MusicAndSoundManagerScript musicAndSoundManagerScript;
	
	public AchievementUI achievementUI;
	private Queue aniQueue;
	
	public UnityEngine.GameObject ani_Board;
	public UILabel getCoinNum;
	
	public int getDisplayButtonNum(){
		return displayButtonNum;
	}
	
	public int getCurrentDisplayWaveButtonNum(){
		return currentDisplayWaveButtonNum;
	}
	
	public void setRightArrow(bool judge){
		rightArrow=judge;
	}
	
	public void setLeftArrow(bool judge){
		leftArrow=judge;
	}
	
	public void setTurnOffTurnOnAchievement(bool judge){
		turnOffOrTurnOnAchievement=judge;
	}
	
	private void init(){
		turnOffOrTurnOnAchievement=false;
		firstInitAchievement=true;	
		initArray();
	}
	
	private void initArray(){
			buttonsStartPoint=new Vector3[displayButtonNum];
		// The panel is activated first because GetComponentsInChildren skips inactive children by
		// default, so a hidden panel would miss its buttons.
		if(achievement!=null && !achievement.gameObject.active){
			achievement.gameObject.SetActiveRecursively(true);
		}
		
		Transform [] objects=achievement.gameObject.GetComponentsInChildren<Transform>();
		buttons = new Transform[objects.Length];
		
		if(achievement!=null){
			// Children are taken in name order, achievement_0, achievement_1 and so on. The inner
			// scan accepts only the next expected number, and the outer pass repeats that scan, so
			// a child listed before its predecessor is picked up on a later pass. Index 0 is
			// skipped because it is the panel's own transform.
			for(int i=1;i<objects.Length;i++){
				for(int j=1;j<objects.Length;j++){
					if(objects[j].name==("achievement_"+buttonsLen.ToString())){
						buttons[buttonsLen]=objects[j];
						buttonsLen++;
					}
				}
			}
		}
		
		
		// Only indexes that were both found and below displayButtonNum get a start position; the
		// rest keep Vector3.zero.
		for(int i=0;i<displayButtonNum;i++){
			if(i<buttonsLen){
				buttonsStartPoint[i]=buttons[i].position;
			}
		}

	}
	
	void Awake () {
		buttonsLen=0;
		
		aniQueue=new Queue();
		ani_Board.active=false;
		
		buyObjectScript=(BuyObjectScript)GameObject.Find("BuyObjectScript").GetComponent("BuyObjectScript");
		musicAndSoundManagerScript=(MusicAndSoundManagerScript)GameObject.Find("MusicAndSoundManagerScript").GetComponent("MusicAndSoundManagerScript");
		
	}
	
	void Start () {
        init();
		turnOffAchievement();
	}
	

	private void turnOnAchievement (){
		achievement.gameObject.SetActiveRecursively(true);
	}
	
	private void turnOffAchievement (){
		achievement.gameObject.SetActiveRecursively(false);
		// Each close also resets the displayed page to 0.
		currentDisplayWaveButtonNum=0;
		initMenuJudge=true;
	}
	
	public void NoticeAppear( int index ){
		// Popup index 0, 1 and 2 map to notice ids 12, 13 and 3; any other index leaves -1. The
		// index is queued only when the notice is reported as not yet appeared, and
		// UIDatabaseScript.NoticeAppear is called for the same id at that moment.
		int noticeId = -1;
		if( index == 0 ){
			noticeId = 12;
		}else if( index == 1 ){
			noticeId = 13;
		}else if( index == 2 ){
			noticeId = 3;
		}
		
		if( UIDatabaseScript.IsNoticeAppeared(noticeId) == 0 ){
			UIDatabaseScript.NoticeAppear(noticeId);
			aniQueue.Enqueue(index);
		}
	}
	
	private void playAni(){
		// Queued indexes are taken only while ani_Board is inactive; each one plays the
		// achievement sound and is passed to AchievementUI.
		for( int i = 0 ; i < aniQueue.Count ; i++ ){
			
			if( !ani_Board.active ){
				musicAndSoundManagerScript.turnOnGetAchievementSound();
				
				int index = (int)aniQueue.Dequeue();
				achievementUI.NoticeAppear(index);
				// AchievementUI looks the reward up by notice index, as the levels number them; the
				// menu's popups 0 to 2 show what they paid instead.
				achievementUI.reward.text = "+" + (index == 0 ? 10000 : index == 1 ? 1000 : UIDatabaseScript.getAchievementPrice("3"));
			}
			
		}
		
	}
	
	private void getAchievementJudge( ){
		//收集完全武器通知
		if( UIDatabaseScript.Achievement_GetAllWeapon() && UIDatabaseScript.IsNoticeAppeared(12) == 0 ){
			NoticeAppear(0);
			
			UIDatabaseScript.setCurrentMoney(UIDatabaseScript.GetCurrentMoney() + 10000);
			getCoinNum.text = "+10000";
		}
		
		
		if( UIDatabaseScript.Achievement_GetAllCharacter() && UIDatabaseScript.IsNoticeAppeared(13) == 0 ){
			NoticeAppear(1);
			
			UIDatabaseScript.setCurrentMoney(UIDatabaseScript.GetCurrentMoney() + 1000);
			getCoinNum.text = "+1000";
		}
		
		// The third reward needs incremental money of at least 10000 (10000 qualifies, 9999 does
		// not), and its amount comes from getAchievementPrice("3").
		if( UIDatabaseScript.IsNoticeAppeared(3) == 0 && UIDatabaseScript.getIncrementalMoney() >= 10000 ){
			NoticeAppear(2);
			
			UIDatabaseScript.setCurrentMoney(UIDatabaseScript.GetCurrentMoney() + UIDatabaseScript.getAchievementPrice("3"));
			getCoinNum.text = "+" + UIDatabaseScript.getAchievementPrice("3").ToString();
		}
		
		// Popups play after all three checks, so every reward earned in the same frame is queued
		// first.
		playAni( );
		
		buyObjectScript.label_money.text=UIDatabaseScript.GetCurrentMoney().ToString();
	}
	
	void LateUpdate () {
		getAchievementJudge( );
		
		if(achievement!=null){
			// While the flag is true the panel is activated every frame. firstInitAchievement
			// records that it was open, so when the flag turns false turnOffAchievement runs once
			// instead of every frame.
			if(turnOffOrTurnOnAchievement){
				turnOnAchievement();
				firstInitAchievement=false;
			}else if(!firstInitAchievement){
				turnOffAchievement();
				firstInitAchievement=true;
			}
		}
	}
	
}
