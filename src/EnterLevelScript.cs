/*
 * Drives one level button on the wave-select screen. judgeUnlock reads the displayed number from
 * SelectWaveScript, uses that number minus one as the level index, and shows the medal and lock
 * for it, graying and silencing locked buttons. OnClick refuses locked levels, finishes tutorial
 * step 2 when it is pending, marks levels from index 10 up as complete, saves, and sets the scene
 * to enter. LateUpdate keeps the typewriter's looping type sound in step with its on or off state.
 * Awake must run before the others because it finds every script they call.
 */
using UnityEngine;

public class EnterLevelScript : MonoBehaviour {
	public string levelName;
	public GameObject Lock;
	public UILabel introduce;
	public UISprite levelImage;
	
	private Transform levelTab;
	private Transform locks;
	private bool unlock;
	
	public int waveNum;
	private howToPlayButtoncript howToPlayButton;
	private UIImageButton uiImageButton;
	private string pressImageButton;
	private UISprite uiSprite;
	private SelectWaveScript selectWaveScript;
	private MusicAndSoundManagerScript musicAndSoundManagerScript;
	private TypewriterEffectPro typeWriter;
	private int step=2;
	public UILocalize uiLocalize;
	public GameObject medal;
	
	public void setUnlock(bool judge){
		unlock=judge;		
	}
	
	private void init(){
		unlock=true;
		
		// GetComponentsInChildren includes this object. When several names match, the last one
		// wins, and a name containing both words counts as lock.
		Transform [] children = base.gameObject.GetComponentsInChildren<Transform>();
		for(int i=0;i<children.Length;i++){
			if(children[i].name.Contains("lock")){
				locks=children[i];
			}else if(children[i].name.Contains("Label")){
				levelTab=children[i];
			}
		}
		
		howToPlayButton=(howToPlayButtoncript)base.gameObject.GetComponent("howToPlayButtoncript");
		
		uiImageButton=(UIImageButton)base.gameObject.GetComponent("UIImageButton");
		// The hover sprite is saved before replaceButton can overwrite it with grayFrame.
		pressImageButton=uiImageButton.hoverSprite;
		
		uiSprite=base.gameObject.GetComponentInChildren<UISprite>();
		
		selectWaveScript=(SelectWaveScript)GameObject.Find("SelectWave0Script").GetComponent("SelectWaveScript");
		
		musicAndSoundManagerScript=(MusicAndSoundManagerScript)GameObject.Find("MusicAndSoundManagerScript").GetComponent("MusicAndSoundManagerScript");
		typeWriter=base.gameObject.transform.parent.GetComponentInChildren<TypewriterEffectPro>();
	}
	
	void Awake() {
		init ();
	}
	
	private void initHowToPlay(){
		// Only the first wave button starts tutorial step 2, and only while the tutorial is on and
		// that step is unfinished.
		if(waveNum==0 && HowToPlayManagerScript.getEnterHowToPlay() && !HowToPlayManagerScript.getFinishStepJudge(step)){
			Debug.Log("HowToPlayManagerScript.getEnterHowToPlay( ) = "+HowToPlayManagerScript.getEnterHowToPlay());
				howToPlayButton.setStep(step);
				howToPlayButton.initHowToplay();
		}
	}
	
	void Start () {
		initHowToPlay ();
			
	}
	
	private void replaceMusic(){
		// Clearing both names leaves a locked button without hover and click sounds.
		ButtonSound [] buttonSound = base.gameObject.GetComponents<ButtonSound>();
		foreach(ButtonSound target in buttonSound){
			if(target!=null){
				target.hoverAudioName=string.Empty;
				target.clickAudioName=string.Empty;
			}
		}
	}
	
	private void replaceButton(){
		// Returns early once the button is grayed, so the sprite reset and sound clearing happen
		// only once.
		if(uiImageButton.normalSprite=="grayFrame"){
			return;
		}
		
		uiImageButton.normalSprite = "grayFrame";
		uiImageButton.pressedSprite = "grayFrame";
		uiImageButton.hoverSprite = "grayFrame";
		uiSprite.spriteName="grayFrame";
		uiSprite.MakePixelPerfect();
		
		replaceMusic();
	}
	
	public void judgeUnlock(){
		// Displayed number 0 is skipped, and number n maps to level index n - 1. Example: number
		// 11 gives index 10, so the medal's first child sprite is hidden.
		if(selectWaveScript.getCurrentDisplayWaveButtonNum() != 0){
			
			//★★★由成就決定獎盃有沒有出現★★★
			if( UIDatabaseScript.IsMissionComplete( selectWaveScript.getCurrentDisplayWaveButtonNum() - 1 ) == 1 ){
				medal.SetActiveRecursively(true);
				
				if(  selectWaveScript.getCurrentDisplayWaveButtonNum() - 1 >= 10 ){ //沒有完美獎牌
					medal.gameObject.GetComponentInChildren<UISprite>().gameObject.active = false;
				}
				
			} else {
				medal.SetActiveRecursively(false);
			}
			
			//★★★由成就決定続き蛇籠出現與否★★★
			if( levelName == "Map(12)" ){
				if( UIDatabaseScript.IsNoticeAppeared(20) == 0 ){
					Lock.SetActiveRecursively(true);
					replaceButton();
				} else{
					SelectLanguageScript.Instance().updateKey(uiLocalize,"88");
					Lock.SetActiveRecursively(false);
				}
			}
			else{
				if( !UIDatabaseScript.getLevelUnlockStatus( selectWaveScript.getCurrentDisplayWaveButtonNum() - 1 ) ){
					Lock.SetActiveRecursively(true);
					replaceButton();
				}else {	
					Lock.SetActiveRecursively(false);
				}
			}
		}
		
		
	}
	
	private void OnClick() {
		
		//確認等級已解鎖最新版
		if( !UIDatabaseScript.getLevelUnlockStatus( selectWaveScript.getCurrentDisplayWaveButtonNum() - 1 ) ){
			return;
		}
		
		
		//★★★由成就決定続き蛇籠按鈕要不要改前往以外版★★★
		if( levelName == "Map(12)" && UIDatabaseScript.IsNoticeAppeared(20) == 0 ){
			return;
		}
		
		
		
		if(unlock && waveNum==0 && HowToPlayManagerScript.getEnterHowToPlay() && !HowToPlayManagerScript.getFinishStepJudge(step)){
			howToPlayButton.finish_HowToPlay();
			HowToPlayManagerScript.setFinishStepJudge(step);
			HowToPlayManagerScript.setCurrentSteps(step+1);
		}
		
		
		
			//★★★由成就決定是否成功完成關卡★★★
			if( selectWaveScript.getCurrentDisplayWaveButtonNum() - 1 >= 10 ){
				UIDatabaseScript.MissionComplete( selectWaveScript.getCurrentDisplayWaveButtonNum() - 1 );
			}
		
			selectWaveScript.setEnterLevel(true);		
			UIDatabaseScript.SaveMainMenuData();
			HowToPlayManagerScript.firstEnterGame=false;
		UIDatabaseScript.setEnterSceneName(levelName);
			
	}
	
	private void playTypeWriterSound(){
		// When the typewriter reports its sound off, the type sound is stopped. Otherwise it
		// starts looping only when getSoundStatus returns 1 and the sound is not already playing,
		// so it is not restarted every frame.
		if(typeWriter.getTurnOffSound() || musicAndSoundManagerScript==null){
			if(musicAndSoundManagerScript!=null){
				musicAndSoundManagerScript.Type_Sound.audio.Stop();
			}
			return;
		}
		
		if(UIDatabaseScript.getSoundStatus()==1 && !musicAndSoundManagerScript.Type_Sound.audio.isPlaying){
			musicAndSoundManagerScript.turnOnTypeSound();
			musicAndSoundManagerScript.Type_Sound.loop=true;
		}
	}
	
	void LateUpdate () {
		if(gameObject.active){
			playTypeWriterSound();
		}

	}
	
	void OnEnable() {
		// Each time the button is enabled, the type sound starts looping and the manager's sound
		// settings are refreshed.
		musicAndSoundManagerScript.turnOnTypeSound();
		musicAndSoundManagerScript.Type_Sound.loop=true;
		musicAndSoundManagerScript.UpdateSound();
	}
	

}
