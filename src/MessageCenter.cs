/*
 * Routes gameplay events among the player, enemies, bullets, explosives, the level, combo and
 * bullet-time managers, the radar and the in-game UI, all through one lazily created shared
 * instance. Init must run in each battle scene before anything else, because nearly every other
 * method uses the objects it finds. Enemies, bullets and explosives register and unregister here;
 * area attacks test the registered sets, and bullet time is broadcast to them. The end-of-mission
 * and menu methods stop spawners, clear the battle and choose the next scene through
 * UIDatabaseScript, each in its own combination.
 */
using UnityEngine;
using System.Collections.Generic;

public class MessageCenter {

	/// <summary>
	/// EnemyDeath leaves an enemy in this list; only ClearBody or ClearBattle take it out, so
	/// GetCurEnemyNum also counts bodies that have not been cleared yet.
	/// </summary>
	List<Enemy> enemies = new List<Enemy>();
	
	private Player player = null;
	private LevelManager levelManager = null;
	private WaveManager waveManager = null;
	
	private ComboManager comboManager = null;
	
	private InGameUIMain inGameUIMain;
	private BulletTimeManager bulletTimeManager = null;
	private Radar radar = null;
	
	private List<Bullet> bullets = new List<Bullet>();
	
	private List<Explosive> explos = new List<Explosive>();
	
	/// <summary>
	/// Set by StartBulletTime and EndBulletTime. Enemies and bullets that register while it is true
	/// start in bullet time at once.
	/// </summary>
	private bool isBulletTiming = false;
	
	/// <summary>
	/// Stored by Init and only read back through GetMaxEnemyNum.
	/// </summary>
	private int enemyMaxNumInScene; //场上敌人数上限
	
	private Direct[] directs = null;
	private Sence[] sences = null;
	private SpawnPoint[] spawnPoints = null;
	/// <summary>
	/// The time bomb whose removal progress was reported most recently, kept so that interrupt and
	/// stop requests can reach it; Retry clears it.
	/// </summary>
	private TimeBomb removeingTimeBomb = null;
	
	int curLevel = 0;
	public int CurLevel{
		get{
		return curLevel;
		}
		set{
		curLevel = value;
		}
	}
	
	bool orginStart = false;
	public bool OrginStart{
		get{
			return orginStart;
		}
		set{
			orginStart = value;
		}
	}
	
	
	/// <summary>
	/// Static, so it lasts across scenes. While it is true, enemy deaths decrement the tutorial
	/// enemy count and grenade use is not reported; Continue resets it on the tutorial route.
	/// </summary>
	public static bool enterHowToPlay = false;
	
	public bool waveMode = false;
	public bool WaveMode{
		get{
			return waveMode;	
		}
		set{
			waveMode = value;	
		}
	}
	
	protected MessageCenter() {
	}
	
	private static MessageCenter m_intance = null;
	
	/// <summary>
	/// Creates the single shared instance on the first call; the protected constructor keeps other
	/// code from making more.
	/// </summary>
	public static MessageCenter Instance() {	
		
		if( m_intance == null ) {
			m_intance = new MessageCenter();			
		}
		return m_intance;		
	}
	
	/// <summary>
	/// Managers are found by GameObject name. A scene without a WaveManager object turns waveMode
	/// off instead of failing, which leaves waveManager null for WaveEnd.
	/// </summary>
	public void Init(Player obj, int maxNum){
		player = obj;
		enemyMaxNumInScene = maxNum;
		GameObject levelManagerObj = GameObject.Find("LevelManager");
		levelManager = levelManagerObj.GetComponent<LevelManager>();	
		comboManager = levelManagerObj.GetComponent<ComboManager>();
		bulletTimeManager = levelManagerObj.GetComponent<BulletTimeManager>();
		GameObject waveManagerObj = GameObject.Find("WaveManager");
		if(waveManagerObj != null)
		{
			waveManager = waveManagerObj.GetComponent<WaveManager>();
			waveMode = true;
		}
		else
		{
			waveMode = false;
		}
		inGameUIMain = GameObject.Find("InGameUI").GetComponent<InGameUIMain>();
		radar = GameObject.Find("Radar").GetComponent<Radar>();
		radar.Init(player.transform);
		// FindObjectsOfType returns only active objects, so directs, sences or spawn points that
		// are inactive at Init are never initialized, stopped or reset by this class.
		directs = Object.FindObjectsOfType(typeof(Direct)) as Direct[];
		sences = Object.FindObjectsOfType(typeof(Sence)) as Sence[];
		spawnPoints = Object.FindObjectsOfType(typeof(SpawnPoint)) as SpawnPoint[];
	}
	
	public void Update() {
		
	}
	
	public void GameComplete() {
		inGameUIMain.SwitchUIStatus(InGameUIMain.UI_STATUS.UI_WIN);
		inGameUIMain.InitWinUI();
	}
	
	public void MissionComplete() {
		GameInput.Instance().ClearZoom();
		// Level 9 also marks the whole game as completed before the mission itself is recorded.
		if(CurLevel == 9)
		{
			UIDatabaseScript.GameCompleted();
		}
		UIDatabaseScript.MissionComplete(curLevel);
		UIDatabaseScript.SaveAchievementData();
		
		foreach(SpawnPoint sp in spawnPoints) {
			sp.Stop();	
		}
		foreach(Sence sence in sences) {
			sence.Stop();
		}
		ClearBattle();
		bulletTimeManager.EndTriggerBulletTime();
		levelManager.StopBGMusic();
	}
	
	public void PlayerDeath() {
		GameInput.Instance().Enable = false;
		levelManager.LevelFailed();
	}
	
	public void GameFailed() {
		inGameUIMain.SwitchUIStatus(InGameUIMain.UI_STATUS.UI_LOSS);
		inGameUIMain.InitLossUI();
		SelectWaveScript.gameFailed = true;
	}
	
	/// <summary>
	/// Unlike MissionComplete, this stops spawning without calling ClearBattle, so enemies and
	/// bullets stay registered.
	/// </summary>
	public void MissionFailed() {
		GameInput.Instance().ClearZoom();
		UIDatabaseScript.SaveAchievementData();
		bulletTimeManager.EndTriggerBulletTime();
		foreach(SpawnPoint sp in spawnPoints) {
			sp.Stop();	
		}
		foreach(Sence sence in sences) {
			sence.Stop();
		}
		levelManager.StopBGMusic();
	}
	
	public void GameShowTime() {
		inGameUIMain.SwitchUIStatus(InGameUIMain.UI_STATUS.UI_NONE);
	}
	
	public void MissionStart() {
		levelManager.MissionStart();
		// Each Direct is re-initialized after the level manager has started the mission.
		foreach(Direct direct in directs) {
			direct.Init();
		}
	}
	
	public string GetMissionHint(){
		return levelManager.GetMissionHint();
	}
	
	//波次
	public void WaveEnd()
	{
		// Shows the wave screen with the current wave number; this needs the WaveManager that Init
		// finds only in wave scenes.
		inGameUIMain.SwitchUIStatus(InGameUIMain.UI_STATUS.UI_WAVE);
		inGameUIMain.InitWaveUI(waveManager.GetCurWaveNum());
		levelManager.WaveEnd();
	}
	
	public void NextWave()
	{
		inGameUIMain.SwitchUIStatus(InGameUIMain.UI_STATUS.UI_INGAME);
		levelManager.NextWave();
	}
	
	/// <summary>
	/// Restarts the level in place. The registered battle is emptied before levelManager.Retry
	/// runs. The pending bomb, the combo and the AP ratio are reset and the camera is repositioned.
	/// Spawn points are stopped while sences are re-initialized. Leftover explosives, items, car
	/// fires and bullet marks found in the scene are then reset or removed.
	/// </summary>
	public void Retry() {
		MessageCenter.Instance().OrginStart = true;
		inGameUIMain.SwitchUIStatus(InGameUIMain.UI_STATUS.UI_INGAME);
		ClearBattle(); 
		levelManager.Retry();
		removeingTimeBomb = null;
		ResetCombo();
		bulletTimeManager.SetCurAPRatio(0.0f);
		Camera.main.SendMessage("InitPos");
		
		
		foreach(SpawnPoint sp in spawnPoints) {
			sp.Stop();	
		}
		foreach(Sence sence in sences) {
			sence.Init();
		}
		
		
		// clear all explo items
		Explosive[] exploObjs = Object.FindObjectsOfType(typeof(Explosive)) as Explosive[];
		foreach(Explosive obj in exploObjs) {
			obj.Reset();
		}
		
		// clear all items
		Item[] objs = Object.FindObjectsOfType(typeof(Item)) as Item[];
		foreach(Item obj in objs) {
			obj.Clear();
		}
		
		// clear all fire
		GameObject[] fires = GameObject.FindGameObjectsWithTag("CarFire");
		foreach(GameObject obj in fires) {
			GameObject.Destroy(obj);
		}
		
		// clear all marks
		BulletMarkManager.ClearMarks();
	}
	
	public void Continue() {
		// Unloads asset bundles and picks the next scene. Level 9 leads to CutSceneEnd. A first
		// pass through the HowToPlay scene sets level 1 and leads to CutSceneStart. Every other
		// case returns to MainMenu.
		AssetBundleManager.Instance().UnLoadAll();
		SelectWaveScript.gameFailed = false;
		UIDatabaseScript.SaveAchievementData();
		ClearBattle();
		if(CurLevel == 9)
		{
			UIDatabaseScript.setEnterSceneName("CutSceneEnd");
		}
		else if(Application.loadedLevelName == "HowToPlay" && !PlayerPrefs.HasKey("completeHowToPlay"))
		{
			CurLevel = 1;
			SelectWaveScript.enterLevel = true;
			UIDatabaseScript.setEnterSceneName("CutSceneStart");
			PlayerPrefs.SetInt("completeHowToPlay_1", 1);
			// The route on skips MainMenu, which otherwise clears the tutorial flag.
			enterHowToPlay = false;
		}
		else
		{
		UIDatabaseScript.setEnterSceneName("MainMenu");
		}
	}
	
	public void Quit() {
		AssetBundleManager.Instance().UnLoadAll();
		SelectWaveScript.gameFailed = true;
		// timeScale is global and persists across scene loads, so Quit sets it back to 1 and ends
		// bullet time before leaving.
		Time.timeScale = 1;
		bulletTimeManager.EndTriggerBulletTime();
		// Until the store tutorial has written its key, quitting goes on as Continue does.
		if(!PlayerPrefs.HasKey("completeHowToPlay"))
		{
			Continue();
			return;
		}
		
		UIDatabaseScript.SaveAchievementData();
		ClearBattle();
		UIDatabaseScript.setEnterSceneName("MainMenu");
		
	}

	public  void QuitWarning() {
		inGameUIMain.SwitchUIStatus(InGameUIMain.UI_STATUS.UI_WARNING);
	}
	
	public void Pause() {
		inGameUIMain.SwitchUIStatus(InGameUIMain.UI_STATUS.UI_PAUSE);
		inGameUIMain.InitPauseUI();
	}
	
	public void Resume() {
		Time.timeScale = 1;
		inGameUIMain.SwitchUIStatus(InGameUIMain.UI_STATUS.UI_INGAME);
	}
	
	public void SetPlayerHPRatio(float ratio) {
		player.SetCurHPRatio(ratio);
	}
	
	public void SetPlayerAPRatio(float ratio) {
		bulletTimeManager.SetCurAPRatio(ratio);
	}
	
	public void UpdateHP(float ratio) {
		
		inGameUIMain.SetHp(ratio);
	}
	
	public void UpdateAP(float ratio) {
		
		inGameUIMain.SetAp(ratio);
	}
	
	public void UpdateRemoveBombProgress(float ratio, TimeBomb timeBomb) {
		
		inGameUIMain.UpdateRemoveBombProgress(ratio);
		removeingTimeBomb = timeBomb;
	}
	
	/// <summary>
	/// This and StopRemoveTimeBomb do nothing while no removal progress has been reported since
	/// start-up or the last Retry.
	/// </summary>
	public void InterruptRemoveTimeBomb() {
		if(removeingTimeBomb == null) {
			return;	
		}
		removeingTimeBomb.Interrupt();
	}
	
	public void StopRemoveTimeBomb() {
		if(removeingTimeBomb == null) {
			return;	
		}
		removeingTimeBomb.Stop();
	}
	
	public void UpdateEnemyHPProgress(float ratio, Vector3 pos) {
		inGameUIMain.UpdateEnemyHPProgress(ratio,pos);
	}
	
	public void RemoveTimeBomb() {
		inGameUIMain.RemoveTimeBomb();
		levelManager.RemoveTimeBomb();
		UIDatabaseScript.BombRemoved();
		
	}
	
	public void HeadShoot() {
		inGameUIMain.HeadShoot();
		DataCollector.Instance().HeadShot();
		UIDatabaseScript.HeadShot();
	}
	
	public void ScreenBloodBG() {
		inGameUIMain.ScreenBloodBG();
	}
	
	public void ScreenBloodRight() {
		inGameUIMain.ScreenBloodRight();
	}
	
	public void ScreenBloodLeft() {
		inGameUIMain.ScreenBloodLeft();
	}
	
	public void ResetCombo() {
		
		comboManager.ResetCombo();
	}
	
	/// <summary>
	/// Hits every registered enemy and explosive inside a cone in front of the player: distance at
	/// most range and Vector3.Angle from the player's forward at most angle. Angle is therefore a
	/// half-width, so angle 45 with range 3 covers a 90 degree wedge 3 units deep.
	/// </summary>
	public void PlayerMeleeAttack(float range, float angle, float damage) {
		
		// Looping over a copy keeps the loop valid even if a hit changes the live list, since
		// enumerating a List<T> throws when it is modified.
		List<Enemy> tmpList = new List<Enemy>();
		foreach(Enemy emy in enemies) {
			tmpList.Add(emy);
		}
		
		foreach(Enemy emy in tmpList) {
			
			float d= Vector3.Distance(emy.transform.position, player.transform.position);
			Vector3 relateVec = emy.transform.position - player.transform.position;
			float f = Vector3.Angle(relateVec,player.transform.forward);
			if(f<=angle && d<=range) {
				emy.Attacked(damage, "");
			}
		}
		
		
		List<Explosive> tmpList2 = new List<Explosive>();
		foreach(Explosive explo in explos) {
			tmpList2.Add(explo);
		}
		
		foreach(Explosive explo in tmpList2) {
			float d= Vector3.Distance(explo.transform.position, player.transform.position);
			Vector3 relateVec = explo.transform.position - player.transform.position;
			float f = Vector3.Angle(relateVec,player.transform.forward);
			if(f<=angle && d<=range) {
				explo.Attacked(damage);
			}
		}
	}
	
	/// <summary>
	/// Same copying pattern as the melee attack, but the area is a sphere of range around pos with
	/// no facing test. The name is passed only to enemies, and the main camera is sent Shake
	/// afterwards.
	/// </summary>
	public void PlayerGrenadeAttack(Vector3 pos, float range, float damage, string name = "") {
		
		List<Enemy> tmpList = new List<Enemy>();
		foreach(Enemy emy in enemies) {
			tmpList.Add(emy);
		}
		
		foreach(Enemy emy in tmpList) {
			
			float d= Vector3.Distance(emy.transform.position, pos);
			
			if(d<=range) {
				emy.Attacked(damage, name);
			}
		}
		
		
		List<Explosive> tmpList2 = new List<Explosive>();
		foreach(Explosive explo in explos) {
			tmpList2.Add(explo);
		}
		
		foreach(Explosive explo in tmpList2) {
			float d= Vector3.Distance(explo.transform.position, pos);
			
			if(d<=range) {
				explo.Attacked(damage);
			}
		}
		
		// camera shake
		Camera.main.SendMessage("Shake");
	}
	
	public Player GetPlayer() {
		return player;	
	}
	
	public Vector3 GetPlayerPos() {
		if(player == null) {
			return Vector3.zero;
		}
		return player.gameObject.transform.position;
	}
	
	public Vector3 GetPlayerSpinePos() {
		if(player == null) {
			return Vector3.zero;
		}
		return player.GetSpine().position;
	}
	
	public void EnemyMeleeAttack(Enemy emy, float range, float angle) {
		
		// Uses the same cone test as the player's melee attack, seen from the enemy's side; the
		// damage is the enemy's attackForce.
		float d= Vector3.Distance(player.transform.position, emy.transform.position);
		Vector3 relateVec = player.transform.position - emy.transform.position;
		float f = Vector3.Angle(relateVec,emy.transform.forward);
		if(f<=angle && d<=range) {
			player.Attacked(emy.attackForce, "");
		}
	}
	
	public void EnemyGrenadeAttack(Vector3 pos, float range, float damage) {
		// Only the player is tested, and the camera shakes even when the player is out of range.
		float d= Vector3.Distance(player.transform.position, pos);
		
		if(d<=range) {
			player.Attacked(damage, "");
		}
		
		// camera shake
		Camera.main.SendMessage("Shake");
	}
	
	public void EnemyBlew(Enemy emy) {
		player.Attacked(emy.attackForce, "");
	}
	
	public void EnemyBirth(Enemy emy, bool notice = false) {
		
		// An enemy born during bullet time is slowed at once. Notice enemies go on the radar as
		// notice points, all others as enemy points.
		if(isBulletTiming) {
			emy.StartBulletTime();
		}
		
		enemies.Add(emy);
		
		if(notice) {
			radar.AddNoticePoint(emy.transform);
		}else {
			radar.AddEnemyPoint(emy);
		}
	}
	
	public void EnemyDeath(Enemy emy) {
		comboManager.Combo();
		bulletTimeManager.EarnEnergy(emy.energy);
		radar.RemoveEnemyPoint(emy.transform);
		DataCollector.Instance().KillEnemy();
		levelManager.EnemyKilled(emy);
		UIDatabaseScript.EnemyKilled();
		if(enterHowToPlay)
		{
			HowToPlayInSceneScript.enemyNum--;
		}
	}
	
	public void ClearBody(Enemy emy) {
		enemies.Remove(emy);
	}
	
	public int GetMaxEnemyNum() {
		return enemyMaxNumInScene;
	}
	
	public int GetCurEnemyNum() {
		return enemies.Count;
	}
	
	public void SwitchWeapon() {
		player.SwitchWeapon();
	}
	
	public bool IsBulletTime() {
		Debug.Log(isBulletTiming);
		return isBulletTiming;
	}
	
	public void StartBulletTime() {
		// Broadcasts to the enemies and bullets registered now; later ones are caught by the flag
		// in EnemyBirth and CreateBullet. Explosives are not included.
		isBulletTiming = true;
		
		
		foreach(Enemy emy in enemies) {
			emy.StartBulletTime();
		}
		
		
		foreach(Bullet bullet in bullets) {
			bullet.StartBulletTime();
		}
		
		inGameUIMain.StartHeatWave();
		player.StartBulletTime();
	}
	
	public void EndBulletTime(bool ingoreUI=false) {
		isBulletTiming = false;
		
		
		foreach(Enemy emy in enemies) {
			emy.EndBulletTime();
		}
		
		
		foreach(Bullet bullet in bullets) {
			bullet.EndBulletTime();
		}
		
		// ingoreUI leaves the heat-wave effect running in the UI.
		if(!ingoreUI) {
			inGameUIMain.EndHeatWave();
		}
		player.EndBulletTime();
	}
	
	public void TriggerBulletTime() {
		
		bulletTimeManager.TriggerBulletTime();
	}
	
	public void ShowBulletTimeNotice(bool b) {
		inGameUIMain.ShowBulletTimeNotice(b);
	}
	
	public void CreateBullet(Bullet bullet)  {
		if(isBulletTiming) {
			bullet.StartBulletTime();
		}
		bullets.Add(bullet);
	}
	
	public void DestroyBullet(Bullet bullet) {
		bullets.Remove(bullet);
	}
	
	/// <summary>
	/// Enemies and bullets are sent Clear before their lists are emptied, while explosives are only
	/// dropped from the list. Called by MissionComplete, Retry, Continue and Quit.
	/// </summary>
	public void ClearBattle() {
		
		
		
		foreach(Enemy emy in enemies) {
			emy.Clear();
		}
		enemies.Clear();
		
		
		foreach(Bullet bullet in bullets) {
			bullet.Clear();
		}
		bullets.Clear();
		
		radar.Clear();
		
		explos.Clear();
	}
	
	public void ChangeBullet() {
		player.ChangeBullet();
	}
	
	public void UpdateBulletNum(int num) {
		
		inGameUIMain.UpdateBulletNum(num);
	}
	
	public void UpdateEquipWeaponUI(int index) {
		
		inGameUIMain.UpdateEquipWeaponUI(index);
	}
	
	public void UpdateUnequipWeaponUI(int index) {
		
		inGameUIMain.UpdateUnequipWeaponUI(index);
	}
	
	public void NoticeAppear(int index) {
		// Only this UI forward checks for a missing InGameUIMain, so achievement notices can
		// arrive before Init.
		if(inGameUIMain == null) {
			return;	
		}
		inGameUIMain.NoticeAppear(index);
	}
	
	public InGameUIMain.UI_STATUS GetUIStatus() {
		return inGameUIMain.GetUIStatus();
	}
	
	public void AddExplo(Explosive explo) {
		explos.Add(explo);
	}
	
	public void RemoveExplo(Explosive explo) {
		if(explos.Contains(explo)) {
			explos.Remove(explo);
		}
	}
	
	public void GetHPBag() {
		inGameUIMain.GetHPBag();
		player.Heal();
	}
	
	public void GetShield() {
		inGameUIMain.GetShield();
		player.ReduceDamage();
	}
	
	public void AtkUp() {
		inGameUIMain.AtkUp();
	}
	
	public void ThrowGrenade() {
		if(levelManager.HasGrenade()) {
			player.StartThrowGrenade();
		}
	}
	
	public void InitGrenade(int num) {
		inGameUIMain.UpdateGrenade(num);
	}
	
	public void UpdateGrenade() {
		// The level manager returns the new grenade count, which the UI then shows. Grenade use
		// outside the tutorial is also reported to UIDatabaseScript.
		int num = levelManager.UpdateGrenade();
		inGameUIMain.UpdateGrenade(num);
		if(!enterHowToPlay)
		{
			UIDatabaseScript.GrenadeUsed();
		}
	}
	
	/// <summary>
	/// Money always reaches UIDatabaseScript; the flags can skip the UI popup and DataCollector
	/// separately.
	/// </summary>
	public void EarnMoney(float num, bool showInUI=true, bool dataCollect=true) {
		if(showInUI) {
			inGameUIMain.EarnMoney(num);
		}
		
		UIDatabaseScript.EarnMoney(num);
		
		if(dataCollect) {
			DataCollector.Instance().EarnMoney(num);
		}
	}
	
	public void AddNoticePoint(Transform trans) {
		radar.AddNoticePoint(trans);
	}
	
	public void RemoveNoticePoint(Transform trans) {
		// Notice points are removed from the radar through the same call as enemy points.
		radar.RemoveEnemyPoint(trans);
	}
	
	public void InitTimer(int sec) {
		inGameUIMain.InitTimer(sec);
	}
	
	public void StopTimer() {
		inGameUIMain.StopTimer();
	}
	
	public void ShowHint(string content) {
		inGameUIMain.ShowHint(content);
	}
	
	public void HideHint() {
		inGameUIMain.HideHint();
	}
	
	public void UpdateMissionState(string name, int complete, int total) {
		inGameUIMain.UpdateMissionState(name, complete, total);
	}
	public void ResetMissionState(){
		inGameUIMain.ResetMissionState();
	}
}
