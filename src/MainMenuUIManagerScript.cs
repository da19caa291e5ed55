/*
 * Acts as the main menu's state machine. Each frame Update reads currentState and, inside
 * select-level, the panel and store-tab sub-states, then opens the matching panel and closes its
 * siblings. Other UI scripts change states through the setters, and button actions are forwarded
 * to the store, option, buy and equip scripts. The last* fields remember the sub-state whose open
 * event last ran, so most open events fire once per change rather than every frame. Update stays
 * idle until selectWave, selectLevelStore, selectLevelOption and selectLevelMap are all assigned.
 */
using UnityEngine;

public class MainMenuUIManagerScript : MonoBehaviour {	
	#region defineStates 
	/// <summary>
	/// These values are kept as ints in the state fields. Their order (loading 0, selectLevel 1,
	/// selectWave 2, buyWindow 3) is the number callers pass to the setters.
	/// </summary>
	public enum states{
		loading,
		selectLevel,
		selectWave,		
		buyWindow
	}
	public enum selectLevelStates{
		map,
		store,
		option,
		mission,
		achievement
	}	
	public enum characterAttributeStates{
		weapon,
		toolkit,		
		selectCharacter
	}
	#endregion
	
	#region defineVariable
	public SelectWaveScript[] selectWave;
	public StoreScript selectLevelStore;
	public OptionScript selectLevelOption;	
	public AchievementScript selectLevelAchievement;
	public MapScript selectLevelMap;	
	public BuyObjectScript buyObject;
	public MissionScript selectLevelMission;
	public MilitaryRankAndEquipScript militaryRankAndEquip;
	
	public RotateCharacterScript rotateChange;
	public GameObject CameraNoise; // 左上角stat跟右上角 準心不需要時關掉
	public GameObject CameraSecurity; // 右上角 準心不需要時關掉
	public UILabel totalScore;
	
	private int currentState;	
	private int currentSelectLevelStates;
	private int currentCharacterAttributeState;
	/// <summary>
	/// The last* fields hold the sub-state whose open event last ran; -1 means none, so the next
	/// check always fires.
	/// </summary>
	private int lastState;
	private int lastSelectLevelStates;
	private int lastCharacterAttributeState;	
	/// <summary>
	/// When this is false, the next selectLevelEvent first closes the wave picker and buy window
	/// and re-enables character rotation input.
	/// </summary>
	private bool firstInitSelectLevelEvent;
	private int selectWaveNum;
	private bool  activateSelectLevelButton = true;
	#endregion

	#region setter/getter
	/// <summary>
	/// selectWaveNum changes only when entering selectWave. setCurrentState(2, 3) picks
	/// selectWave[3], and setCurrentState(2) or -1 picks selectWave[0].
	/// </summary>
	public void setCurrentState(int n,int selectWaveNum = -1){
		currentState = n;
		if(currentState == (int)states.selectWave){
			if(selectWaveNum != -1){
				this.selectWaveNum = selectWaveNum;
			}
			else{
				this.selectWaveNum = 0;
			}
		}
	}
	public int getCurrentState(){
		return currentState;
	}
	public void setCurrentSelectLevelStates(int n){
		currentSelectLevelStates = n;
	}
	public void setCurrentCharacterAttributeState(int n){
		currentCharacterAttributeState = n;
	}
	public int getCurrentSelectLevelStates(){
		return currentSelectLevelStates;
	}
	public bool getActivateSelectLevelButton(){
		return activateSelectLevelButton;
	}
	public int getCurrentCharacterAttributeState(){
		return currentCharacterAttributeState;
	}
	public void getBuyObject_perObject(Object o,bool buy_Toolkit){
		buyObject.getBuyObject_prObject(o,currentCharacterAttributeState,buy_Toolkit);
	}
	#endregion
	
	#region basic void
	void init()
	{
		Screen.lockCursor = false;
		activateSelectLevelButton = true;		
		// The 0 is ignored here, because the state is selectLevel rather than selectWave.
		setCurrentState((int)states.selectLevel,0);  // 設成初始主menu狀態
		setCurrentSelectLevelStates((int)selectLevelStates.map); // 設成初始Level select 內容
		setCurrentCharacterAttributeState((int)characterAttributeStates.weapon);
		
		// -1 matches no enum value, so the first frames open the current panels.
		lastState = -1;
		lastSelectLevelStates = -1;
		lastCharacterAttributeState = -1;
		
		firstInitSelectLevelEvent = false; 
	}	
	void Awake () {
		init();
	}	
	// Use this for initialization
	void Start () {		
		totalScore.text = UIDatabaseScript.GetTotalScore().ToString();
	}	
	#endregion
	#region 每一個選項需要的函式 定義
	#region 主要UI切換 Event
	void loadingEvent(){
		
	}
	/// <summary>
	/// Runs every frame while in selectWave. It also clears firstInitSelectLevelEvent, so a later
	/// return to selectLevel reruns the one-time setup.
	/// </summary>
	void selectWaveEvent(){
		selectWave[selectWaveNum].setActivateSelectWave(true);
		turnOffSelectLevelEvent();
	}
	void turnOffSelectWaveEvent(){
		selectWave[selectWaveNum].setActivateSelectWave(false);
		activateSelectLevelButton = true;
	}
	public void setSelectWave_RightArrow(){
		selectWave[selectWaveNum].setRightArrow(true);
	}
	public void setSelectWave_LeftArrow(){
		selectWave[selectWaveNum].setLeftArrow(true);
	}
	#endregion
	
	#region select state  select level 和 store都會使用到 (主選單項目 ui)
	/// <summary>
	/// Stores n in last and returns whether it changed. With last -1 and n 0, the first call
	/// returns true and sets last to 0; a repeat call returns false.
	/// </summary>
	bool setLastState(ref int last,int n){
		if(last == n){
			return false;
		}
		else{
			last = n;
			return true;
		}
	}
	void selectLevelEvent(){
		if(!firstInitSelectLevelEvent){
			turnOffSelectWaveEvent();			
			turnOffStore_buyWindow();
			rotateChange.setMouseEventJudge(true);	
			firstInitSelectLevelEvent = true;
			activateSelectLevelButton = true;
		}
		
		switch(currentSelectLevelStates){
			case (int)selectLevelStates.map:
				if(setLastState(ref lastSelectLevelStates,(int)selectLevelStates.map)){
					selectLevel_MapEvent();					
				}
				break;
			case (int)selectLevelStates.option:
				if(setLastState(ref lastSelectLevelStates,(int)selectLevelStates.option)){
					selectLevel_OptionEvent();
				}				
				break;
			// Store bypasses the change check, so its event runs every frame and its tab switch
			// can react to tab changes.
			case (int)selectLevelStates.store:	
				lastSelectLevelStates = (int)selectLevelStates.store;
				selectLevel_StoreEvent();
				break;
			case (int)selectLevelStates.mission:
				if(setLastState(ref lastSelectLevelStates,(int)selectLevelStates.mission)){
					selectLevel_MissionEvent();
				}
				break;
				
			case (int)selectLevelStates.achievement:
				if(setLastState(ref lastSelectLevelStates,(int)selectLevelStates.achievement)){
					selectLevel_AchievementEvent();
				}
				break;
		}
	}
	void turnOffSelectLevelEvent(){		
		// Re-enables the two camera objects that the option, achievement and buy-window paths
		// switch off.
		firstInitSelectLevelEvent = false;
		CameraNoise.SetActiveRecursively(true);
		CameraSecurity.SetActiveRecursively(true);
	}
	void selectLevel_MissionEvent(){		
		selectLevelMission.setTurnOffOrTurnOnMission(true);
		turnOffSelectLevel_StoreEvent();
		turnOffSelectLevel_MapEvent();
		turnOffSelectLevel_OptionEvent();
		turnOffSelectLevel_AchievementEvent();
	}
	void turnOffSelectLevel_MissionEvent(){		
		selectLevelMission.setTurnOffOrTurnOnMission(false);
	}
	/// <summary>
	/// Opening the map moves straight into selectWave, so from the next frame Update runs
	/// selectWaveEvent instead of this dispatcher.
	/// </summary>
	void selectLevel_MapEvent(){
		turnOffSelectLevel_StoreEvent();
		turnOffSelectLevel_OptionEvent();
		turnOffSelectLevel_MissionEvent();
		turnOffSelectLevel_AchievementEvent();
		
		selectLevelMap.setTurnOffTurnOnMap(true);//開地圖
		setCurrentState((int)states.selectWave,0);	//預設進入選擇第一個關卡
		selectWaveEvent(); // 進入選擇地圖
	}
	void turnOffSelectLevel_MapEvent(){
		selectLevelMap.setTurnOffTurnOnMap(false); // 關地圖
	}
	void selectLevel_AchievementEvent(){
		turnOffSelectLevel_MissionEvent();
		turnOffSelectLevel_MapEvent();
		turnOffSelectLevel_StoreEvent();
		turnOffSelectLevel_OptionEvent();
		selectLevelAchievement.setTurnOffTurnOnAchievement(true); // 開成就
		
		CameraNoise.SetActiveRecursively(false);
		CameraSecurity.SetActiveRecursively(false);		
	}
	void turnOffSelectLevel_AchievementEvent(){
		selectLevelAchievement.setTurnOffTurnOnAchievement(false); // 關成就
	}
	void selectLevel_OptionEvent(){
		selectLevelOption.setTurnOffTurnOnOption(true);
		turnOffSelectLevel_StoreEvent();
		turnOffSelectLevel_MapEvent();
		turnOffSelectLevel_MissionEvent();
		turnOffSelectLevel_AchievementEvent();
	}
	/// <summary>
	/// Every other panel's open event calls this, so opening mission, store or achievement also
	/// turns the camera objects off. For the map, selectWaveEvent turns them back on in the same
	/// call.
	/// </summary>
	void turnOffSelectLevel_OptionEvent(){
		selectLevelOption.setTurnOffTurnOnOption(false);
		CameraNoise.SetActiveRecursively(false);
		CameraSecurity.SetActiveRecursively(false);
	}
	
#region select level store
	/// <summary>
	/// Runs every frame while the store is open. Panel toggles repeat each time, but the weapon,
	/// toolkit and character tabs change only when currentCharacterAttributeState differs from the
	/// last one.
	/// </summary>
	void selectLevel_StoreEvent(){
		selectLevelStore.setTurnOffOrTurnOnStore(true);
		turnOffSelectLevel_AchievementEvent();
		turnOffSelectLevel_MissionEvent();		
		turnOffSelectLevel_MapEvent();
		turnOffSelectLevel_OptionEvent();		
		
		militaryRankAndEquip.setTurnOffOrTurnOnStore(true);
		
		switch(currentCharacterAttributeState){
			case (int)characterAttributeStates.weapon:
				if(setLastState(ref lastCharacterAttributeState,(int)characterAttributeStates.weapon)){
					characterAttribute_WeaponEvent();
				}				
				break;
			case (int)characterAttributeStates.toolkit:
				if(setLastState(ref lastCharacterAttributeState,(int)characterAttributeStates.toolkit)){
					characterAttribute_ToolkitEvent();
				}
				break;
			case (int)characterAttributeStates.selectCharacter:
				if(setLastState(ref lastCharacterAttributeState,(int)characterAttributeStates.selectCharacter)){
					characterAttribute_SelectCharacterEvent();
				}				
				break;
		}
	}
	/// <summary>
	/// Resets the tab to weapon and last to -1, so the next store visit reopens the weapon tab.
	/// </summary>
	void turnOffSelectLevel_StoreEvent(){
		selectLevelStore.setTurnOffOrTurnOnStore(false);
		militaryRankAndEquip.setTurnOffOrTurnOnStore(false);
		turnOffCharacterAttribute_WeaponEvent();
		turnOffCharacterAttribute_ToolkitEvent();
		turnOffCharacterAttribute_SelectCharacterEvent();
		lastCharacterAttributeState = -1;
		currentCharacterAttributeState = (int)characterAttributeStates.weapon;
	}
#region storeBar event
	public void selectLevel_Store_ClickEquipBar(string name){
		militaryRankAndEquip.setClickEquipBar(name);
	}
	/// <summary>
	/// Runs every frame in buyWindow. Clearing the first-init flag makes the buy window close on
	/// the next return to selectLevel. The camera objects it turns on are switched off again just
	/// after.
	/// </summary>
	void selectStore_buyWindow(){
		activateSelectLevelButton = false;
		buyObject.setTurnOffOrTurnOnBuyWindow(true);
		turnOffSelectLevelEvent();
		
		CameraNoise.SetActiveRecursively(false);
		CameraSecurity.SetActiveRecursively(false);
	}
	void turnOffStore_buyWindow(){
		buyObject.setTurnOffOrTurnOnBuyWindow(false);
		activateSelectLevelButton = true;
	}
	public void makeSureBuy () {
		buyObject.click_BuyWindwow_Buy();
	}
	#endregion
#endregion

#region characterAttribute(weapon、character、toolkit)
	void characterAttribute_WeaponEvent(){
		selectLevelStore.setTurnOffOrTurnOnWeapon(true);
		turnOffCharacterAttribute_ToolkitEvent();
		turnOffCharacterAttribute_SelectCharacterEvent();
	}
	void turnOffCharacterAttribute_WeaponEvent(){
		selectLevelStore.setTurnOffOrTurnOnWeapon(false);
	}
	void characterAttribute_ToolkitEvent(){
		selectLevelStore.setTurnOffOrTurnOnToolkit(true);
		turnOffCharacterAttribute_WeaponEvent();
		turnOffCharacterAttribute_SelectCharacterEvent();
	}
	
	void turnOffCharacterAttribute_ToolkitEvent(){
		selectLevelStore.setTurnOffOrTurnOnToolkit(false);
	}
	
	void characterAttribute_SelectCharacterEvent(){
		selectLevelStore.setTurnOffOrTurnOnCharacter(true);
		turnOffCharacterAttribute_WeaponEvent();
		turnOffCharacterAttribute_ToolkitEvent();
	}
	void turnOffCharacterAttribute_SelectCharacterEvent(){
		selectLevelStore.setTurnOffOrTurnOnCharacter(false);
	}
#endregion	

	public void setSelectStore_UpArrow(bool judge){
		selectLevelStore.setUpArrow(judge);
	}
	public void setSelectStore_downArrow(bool judge){
		selectLevelStore.setDownArrow(judge);
	}
	
	public void clickUnEquipButton(Object other){
		// The current tab value is passed along with the clicked object so the equip script can
		// interpret it.
		militaryRankAndEquip.setUnEquipAnalysisObject(other,currentCharacterAttributeState);
	}
	
	public void clickEquipButton(Object other){
		militaryRankAndEquip.setAnalysisObject(other,currentCharacterAttributeState);//currentCharacterAttributeState 聯絡主選單架構
	}
	
	public void clickPreviewButton(Object other){
		militaryRankAndEquip.setPreviewObject(other,currentCharacterAttributeState);//currentCharacterAttributeState 聯絡主選單架構
	}
	
	public bool updateObject(string objectName){
		return buyObject.updateObject(objectName);
	}
#endregion

#region selectLevelOption
	public void setSelectLevelOption_TurnOnTurnOffMusic(bool judge){
		selectLevelOption.setTurnOffTurnOnMusic(judge);
	}
	
	public void setSelectLevelOption_TurnOnTurnOffSound(bool judge){
		selectLevelOption.setTurnOffTurnOnSound(judge);
	}
	
	public void setSelectLevelOption_TurnOnTurnOffAutoAim(bool judge){
		selectLevelOption.setTurnOffTurnOnAutoAim(judge);
	}
#endregion
	
#endregion

	/// <summary>
	/// Returns false while any of the four panel references is null, which keeps Update from
	/// dispatching.
	/// </summary>
	bool testFunction(){
		if(selectWave == null || selectLevelStore == null || 		
			selectLevelOption == null || selectLevelMap == null 
		){
			return false;
		}
		return true;
	}	
	void Update () {
		if(testFunction()){
			switch(currentState){
				// The loading state has no handler.
				case (int)states.loading:
					break;
				case (int)states.selectLevel:
					selectLevelEvent();
					break;
				case (int)states.selectWave:
					selectWaveEvent();//選擇顯示哪張圖片				
					break;
				case (int)states.buyWindow:
					selectStore_buyWindow();//第一次進入以外...後續Event會交給SlectLevelEvent處理
					break;
			}			
		}		
	}
	
	#region override 
	void OnApplicationQuit(){
		// A player who never finished the how-to-play is wiped and marked as a new game by
		// UIDatabaseScript's handler, which keeps the language. Otherwise the menu data is saved.
		if(PlayerPrefs.HasKey("completeHowToPlay")){
			UIDatabaseScript.SaveMainMenuData();
		}
	}
	#endregion
}
