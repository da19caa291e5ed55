/*
 * Keeps the game's player state in static fields and mirrors most of it into Unity PlayerPrefs.
 * This covers weapon and character unlocks, toolkit counts, money, wave progress, achievement
 * counters, settings and the per-object stat tables. Awake runs init, which creates the purchase
 * dictionaries, seeds a new save through initPlayerPrefs when the "init" key is absent, fills the
 * dictionaries from storage, then loads the rest in initPerData. Until that has run, the static
 * getters see nulls or defaults. Some setters write to PlayerPrefs at once; counters and stat
 * tables stay in memory until SaveAchievementData, SaveMainMenuData or OnApplicationQuit writes
 * them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIDatabaseScript : MonoBehaviour
{
		/// <summary>
		/// Weapon unlock flags keyed by each weapons Transform's name; true means unlocked. Filled
		/// from keys "weapons_&lt;name&gt;" by initDictionary_weapons.
		/// </summary>
		private static Dictionary<string,bool> buy_weapons;
		/// <summary>
		/// Inspector-assigned weapon objects; only their names are used, as dictionary keys and as
		/// storage key suffixes.
		/// </summary>
		public Transform[] weapons;

		/// <summary>
		/// Character unlock flags keyed by character Transform name, stored under
		/// "character_&lt;name&gt;".
		/// </summary>
		private static Dictionary<string,bool> buy_characters;
		public Transform[] characters;

		/// <summary>
		/// Owned counts for "grenades" plus one entry per toolkits Transform name, stored under
		/// "toolkits_&lt;name&gt;".
		/// </summary>
		private static Dictionary<string,int> buy_ToolkitNum;
		public Transform[]  toolkits;

		public float[] perObjectPrice;

		/// <summary>
		/// Money at the last incremental calculation; calculateIncrenmentalMoney compares
		/// currentMoney against it to find gains.
		/// </summary>
		private static float EverMoney;
		/// <summary>
		/// Running total of money gained, persisted under the key "setIncrementalMoney".
		/// </summary>
		private static float incrementalMoney;

		//应该写在save保存数据里
		private static float currentMoney = 2500;
		private static int currentLevelNum = 1;
		private static float lastEmpiricalValue = 0.20F;
		private static int wavesLength = 7;
        /// <summary>
        /// Held only in memory; setCurretnCoin and getCurrentCoin read and write it, and no
        /// PlayerPrefs key is written for it.
        /// </summary>
        private static float currentCoin;//user has

		/// <summary>
		/// Main weapon id; defaults to "MP9" in initPerData when "currentEquip" is not stored.
		/// </summary>
		private static string equipId;//current weapon id
		/// <summary>
		/// Null when "currentViceEquipId" has never been stored; init then sets it to "HandGun".
		/// </summary>
		private static string viceEquipId;// current vice weapon id
        private static string characterId;//current character id

		
		//是否开启或者关闭背景音乐 默认开启
		private static bool turnOnOrTurnOffMusic = true;
	
		//是否开启或者关闭音效 默认开启
		private static bool turnOnOrTurnOffSound = true;
	
		//是否开启或者关闭自动瞄准 默认开启
		private static bool turnOnOrTurnOffAutoAim = true;
	
		//自定义灵敏度
		private static float sensitivityRatio = 0.5F;
			
		//选择的游戏关卡
		private static int currentSelectWaveNum;
	
		//CH玩家当前已解锁的游戏虚卡
		private static bool[] waveUnlockStatus;

	
		//当前使用的枪支编号 [0 主武器栏] [1 副武器栏]
	    private static int[] currentSelectWeaponNum;


        //记录每个大关卡有多少个小关卡
        public int[] smallWaveLen;
		
		//新手引导结束后更新游戏关卡状态
		private static bool[][] newWaveUnlockStatus;
	
		/// <summary>
		/// Indices into newWaveUnlockStatus used by setNewWaveUnlockStatus(bool) and UnlockWave;
		/// they stay 0 until setBigWaveNum or setSmallWaveNum is called.
		/// </summary>
		private static int bigWaveNum;      
		private static int smallWaveNum;




		//判断游戏难度等级  [0 简单][1 普通][2 困难][3 地狱]
		private static int difficultyLevel;
		
		//战斗中使用道具强化玩家属性
		private static float addPlayerHP;
		private static float addPlayerAttack;
		private static float addPlayerSpeed;



		//判断游戏中使用的人物武器【益智模式下使用的人物武器】
		private static string handEquip;

		//游戏关卡解锁状态
		private static bool[] levelUnlockStatus;

		//成就相关数据
		private static int enemyKilled;
		private static int headShot;
		private static int grenadeUsed;
		private static int bombRemoved;
		private static int markVIIKillEnemy;
		private static int gameCompleted;
		private static int m134KillEnemy;
		private static int carDestroyed;
		private static int barrelExploed;
		private static int rpgKillEnemy;
		private static int killBlewMan;
		private static int killGrenadeSoldier;
		private static int complete25Wave;
		/// <summary>
		/// Flag arrays holding 0 or 1 per index. A new save creates them with 21 and 13 zeroed
		/// entries, and initPerData reads them back from PlayerPrefsX.
		/// </summary>
		private static int[] noticeAppear;
		private static int[] missionComplete;

		//游戏关卡分数
		private static int[] highScore;
		/// <summary>
		/// Recomputed from highScore by initPerData, getTotalScore and GetTotalScore rather than
		/// kept up to date.
		/// </summary>
		private static int totalScore;



		//PlayerPrefs 存储 技能/枪支 武器攻击力加成
		public static bool initeToolkitAttribute = true;
		/// <summary>
		/// Keys already carry the "toolkitAttribute" prefix, so they double as PlayerPrefs keys
		/// when SaveMainMenuData writes them out.
		/// </summary>
		private static Dictionary <string,float> toolkitAttribute;  //技能强化属性集
		
		//初始化 武器 解锁状态
		private void initDictionary_weapons ()
		{
		    // Only the exact lowercase string "false" reads as locked; any other stored value,
		    // including a missing key (GetString returns ""), reads as unlocked. Two weapons with
		    // the same Transform name make Add throw ArgumentException.
		    for (int i = 0; i < weapons.Length; i++) {
		        string tempStr = "weapons_" + weapons [i].name;
		        if (PlayerPrefs.GetString (tempStr) == "false") {
		            buy_weapons.Add (weapons [i].name, false);
		        } else {
		            buy_weapons.Add (weapons [i].name, true);
		        }
		    }
		}
	
	
		// 初始化 [技能/道具] 数量
		private void initDictionary_Toolkits ()
		{
		    // Grenades are added before the toolkits loop, so a toolkit Transform named "grenades"
		    // would make Add throw on the duplicate key. Missing keys load as 0 through GetInt's
		    // default.
		    string tempStr = "toolkits_grenades";
		    buy_ToolkitNum.Add ("grenades", PlayerPrefs.GetInt (tempStr));
		
		    for (int i = 0; i < toolkits.Length; i++) {
		        tempStr = "toolkits_" + toolkits [i].name;
		        buy_ToolkitNum.Add (toolkits [i].name, PlayerPrefs.GetInt (tempStr));
		    }
		}
	
		// 角色选择 重载
		private void initDictionary_Charactes ()
		{
		    for (int i = 0; i < characters.Length; i++) {
		        string tempStr = "character_" + characters [i].name;
		        // Uses the same lowercase "false" test as the weapons: an absent key counts as
		        // unlocked.
		        if (PlayerPrefs.GetString (tempStr) == "false") {
		            buy_characters.Add (characters [i].name, false);
		        } else {
		            buy_characters.Add (characters [i].name, true);
		        }
		    }
		}

		//初始化存储数据
		//初始化 武器			状态
		//初始化 道具			数量
		//初始化 角色			状态
		//初始化 通关信息		状态
		//初始化 当前关卡
		//初始化 当前金额
		//初始化 上关卡经验值
		private void initPlayerPrefs ()
		{
		    // A new save starts from the store's base values: the tables of an earlier game are
		    // dropped as on a new start, so that SaveMainMenuData writes none of them back.
		    initeToolkitAttribute = initequipAttack = initObjectDefence = initObjecFireRate = initObjectPrice = initObjectLevelNum = true;
		    // Nulling the tables together with raising the flags means the next set call rebuilds
		    // each table, and SaveMainMenuData skips it until then.
		    toolkitAttribute = _equipAttack = objectDefence = objecFireRate = objectPrice = null;
		    objectLevelNum = null;
		    //设置初始值
		    currentMoney = 2500;
		    // EverMoney equal to currentMoney means the first calculateIncrenmentalMoney call
		    // after a new start adds nothing to the incremental total.
		    EverMoney = 2500;
		    currentLevelNum = 1;
		    lastEmpiricalValue = 0.20F;
		    //设置武器状态 [解锁/未解锁]
		    string tempStr = "";
		    for (int i = 0; i < weapons.Length; i++) {
		        tempStr = "weapons_" + weapons [i].name;
		        // A new save unlocks exactly two weapons by name, MP9 and HandGun. Every other
		        // weapon is written as lowercase "false", which initDictionary_weapons reads as
		        // locked.
		        if (weapons [i].name == "MP9" || weapons [i].name == "HandGun") {
		            PlayerPrefs.SetString (tempStr, "true");
		        } else {
		            PlayerPrefs.SetString (tempStr, "false");
		        }
		    }
		
		    //角色状态[解锁/未解锁]
		    for (int i = 0; i < characters.Length; i++) {
		        tempStr = "character_" + characters [i].name;
		        // Only the first character in the characters array starts unlocked.
		        if (i == 0) {
		            PlayerPrefs.SetString (tempStr, "true");
		        } else {
		            PlayerPrefs.SetString (tempStr, "false");
		        }
		    }
		
		    //道具数量
		    tempStr = "toolkits_Hp";
		    // The grenade stock starts at 5 and every other toolkit at 0. The loop below also
		    // covers a toolkit named "Hp", writing 0 to the same key again.
		    PlayerPrefs.SetInt (tempStr, 0);
		
		    tempStr = "toolkits_grenades";
		    PlayerPrefs.SetInt (tempStr, 5);
		
		
		    for (int i = 0; i < toolkits.Length; i++) {
		        tempStr = "toolkits_" + toolkits [i].name;
		        PlayerPrefs.SetInt (tempStr, 0);
		    }
		
		    //保存数值至注册表
		    PlayerPrefs.SetFloat ("currentMoney", currentMoney);
		    setEverMoney (EverMoney);
		
		    PlayerPrefs.SetInt ("currentLevelNum", currentLevelNum);
		
		    PlayerPrefs.SetFloat ("lastEmpiricalValue", lastEmpiricalValue);
		
		    // Marks the save as created; init checks this key and skips initPlayerPrefs on later
		    // runs until the store is cleared.
		    PlayerPrefs.SetString ("init", "true");
		
		    //设定游戏关卡解锁状态
		    waveUnlockStatus = new bool[wavesLength];
		    for (int j = 0; j != wavesLength; j++) {   
		        waveUnlockStatus [j] = false; 
		    }
		    // Of the wavesLength (7) entries, only the first wave starts unlocked.
		    waveUnlockStatus [0] = true;
		    PlayerPrefsX.SetBoolArray ("waveStates", waveUnlockStatus);
		
		    // The jagged array must be allocated before setNewWaveUnlockStatus runs, since that
		    // setter indexes it. Each cell is stored under "i_j"; for example smallWaveLen {3,2}
		    // writes keys "0_0" to "0_2" and "1_0" to "1_1", with only "0_0" set to "True".
		    newWaveUnlockStatus = new bool[smallWaveLen.Length][];
		    for (int i = 0; i < smallWaveLen.Length; i++) {
		        newWaveUnlockStatus [i] = new bool[smallWaveLen [i]];
		        for (int j = 0; j < smallWaveLen[i]; j++) {
		            if (i == 0 && j == 0) {
		                setNewWaveUnlockStatus (i, j, true);
		            } else {
		                setNewWaveUnlockStatus (i, j, false);
		            }
		        }
		    }
		
		    //返回到主菜单清空战斗中提升的属性
		    addPlayerAttack = 0.0F;
		    PlayerPrefs.SetFloat ("addPlayerAttack", addPlayerAttack);
		    addPlayerHP = 0.0F;
		    PlayerPrefs.SetFloat ("addPlayerHP", addPlayerHP);
		    addPlayerSpeed = 0.0F;
		    PlayerPrefs.SetFloat ("addPlayerSpeed", addPlayerSpeed);
		    PlayerPrefs.SetString ("selectEquipBar", "main");
		    
		    
		    //保存保存成就相关数据
		    PlayerPrefs.SetInt ("enemyKilled", 0);
		    PlayerPrefs.SetInt ("headShot", 0);
		    PlayerPrefs.SetInt ("grenadeUsed", 0);
		    PlayerPrefs.SetInt ("bombRemoved", 0);
		    PlayerPrefs.SetInt ("markVIIKillEnemy", 0);
		    PlayerPrefs.SetInt ("gameCompleted", 0);
		    PlayerPrefs.SetInt ("m134KillEnemy", 0);
		    PlayerPrefs.SetInt ("carDestroyed", 0);
		    PlayerPrefs.SetInt ("barrelExploed", 0);
		    PlayerPrefs.SetInt ("rpgKillEnemy", 0);
		    PlayerPrefs.SetInt ("killBlewMan", 0);
		    PlayerPrefs.SetInt ("killGrenadeSoldier", 0);
		    PlayerPrefs.SetInt ("complete25Wave", 0);
		
		    // The highScore and missionComplete sizes (13) must cover the 12 indices that
		    // initPerData reads when it builds levelUnlockStatus and sums scores.
		    noticeAppear = new int[21];
		    PlayerPrefsX.SetIntArray ("noticeAppear", noticeAppear);
		    
		    missionComplete = new int[13];
		    PlayerPrefsX.SetIntArray ("missionComplete", missionComplete);
		    
		    highScore = new int[13];
		    PlayerPrefsX.SetIntArray ("highScore", highScore);
		
		    // Defaults for sensitivity and for sound and music, where 1 means on; initPerData
		    // reads these back.
		    PlayerPrefs.SetFloat ("sensitivityRatio", 0.5f);
		    PlayerPrefs.SetInt ("SoundLevel", 1);
		    PlayerPrefs.SetInt ("MusicLevel", 1);
		}

		//实例化已存储数据
		//实例化 武器
		//实例化 道具
		//实例化 角色
		//实例化 通关信息
		//实例化 当前关卡
		//实例化 当前金额
		//实例化 上关卡经验值
		private void initPerData ()
		{
		    currentMoney = PlayerPrefs.GetFloat ("currentMoney");
		
		    currentLevelNum = PlayerPrefs.GetInt ("currentLevelNum");
		    
		    lastEmpiricalValue = PlayerPrefs.GetFloat ("lastEmpiricalValue");
		
		    // GetString returns an empty string for a missing key, so a save without a stored
		    // language falls back to "us".
		    currentSelectLanguage = PlayerPrefs.GetString ("setCurrentSelectLanguage");
		    if (currentSelectLanguage == String.Empty) currentSelectLanguage = "us";
		    
		    waveUnlockStatus = new bool[wavesLength];
		    // The array stored under "waveStates" by initPlayerPrefs or UnlockWave replaces the
		    // one allocated above.
		    waveUnlockStatus = PlayerPrefsX.GetBoolArray ("waveStates");
		
		    // Allocating this array is what lets getCurrentSelectWeaponNum stop returning its
		    // fixed {0,1} fallback.
		    currentSelectWeaponNum = new int[2];
		    
		    if (!PlayerPrefs.HasKey ("handEquip")) {
		        handEquip = "MP9";    
		    } else {
		        handEquip = PlayerPrefs.GetString ("handEquip");
		    }
		    
		    //当前武器
		    if (!PlayerPrefs.HasKey ("currentEquip")) {
		        equipId = "MP9";
		    } else {
		        equipId = PlayerPrefs.GetString ("currentEquip");
		    }
		    
		    if (!PlayerPrefs.HasKey ("currentViceEquipId")) {
		        // A null vice id is the signal init uses to give the player HandGun as the vice
		        // weapon.
		        viceEquipId = null;
		    }else{
		        viceEquipId = PlayerPrefs.GetString("currentViceEquipId");//副武器
		    }
		    
		    //当前角色
		    if (!PlayerPrefs.HasKey ("currentCharacter")) {
		        // Falls back to the first character's Transform name, which initPlayerPrefs also
		        // unlocks.
		        characterId = characters [0].name;
		    } else {
		        characterId = PlayerPrefs.GetString ("currentCharacter");
		    }
		    //初始化newWaveUnlockStatus
		    newWaveUnlockStatus = new bool[smallWaveLen.Length][];
		    for (int i = 0; i < smallWaveLen.Length; i++) {
		        newWaveUnlockStatus [i] = new bool[smallWaveLen [i]];
		        
		        for (int j = 0; j < smallWaveLen[i]; j++) {
		            string index = i.ToString() + "_" + j.ToString();
		
		            // Only the exact string "True", as written by bool.ToString in
		            // setNewWaveUnlockStatus, unlocks a cell. Each value read is written back to
		            // its key through the setter.
		            if (PlayerPrefs.GetString(index).Equals("True")) {
		                setNewWaveUnlockStatus (i, j, true);
		            } else {
		                setNewWaveUnlockStatus (i, j, false);
		            }
		        }
		    }
		    
		    
		    addPlayerAttack = PlayerPrefs.GetFloat ("addPlayerAttack");
		    addPlayerHP = PlayerPrefs.GetFloat ("addPlayerHP");
		    addPlayerSpeed = PlayerPrefs.GetFloat ("addPlayerSpeed");
		
		
		
		    //初始化成就相关数据
		    enemyKilled = PlayerPrefs.GetInt ("enemyKilled");
		    headShot = PlayerPrefs.GetInt ("headShot");
		    grenadeUsed = PlayerPrefs.GetInt ("grenadeUsed");
		    bombRemoved = PlayerPrefs.GetInt ("bombRemoved");
		    markVIIKillEnemy = PlayerPrefs.GetInt ("markVIIKillEnemy");
		    gameCompleted = PlayerPrefs.GetInt ("gameCompleted");
		    m134KillEnemy = PlayerPrefs.GetInt ("m134KillEnemy");
		    carDestroyed = PlayerPrefs.GetInt ("carDestroyed");
		    barrelExploed = PlayerPrefs.GetInt ("barrelExploed");
		    rpgKillEnemy = PlayerPrefs.GetInt ("rpgKillEnemy");
		    killBlewMan = PlayerPrefs.GetInt ("killBlewMan");
		    killGrenadeSoldier = PlayerPrefs.GetInt ("killGrenadeSoldier");
		    complete25Wave = PlayerPrefs.GetInt ("complete25Wave");
		
		    noticeAppear = PlayerPrefsX.GetIntArray ("noticeAppear");
		    missionComplete = PlayerPrefsX.GetIntArray ("missionComplete");
		    highScore = PlayerPrefsX.GetIntArray ("highScore");
		    totalScore = 0;
		
		    //绘制游戏关卡解锁状态
		    levelUnlockStatus = new bool[12];
		    for (int i = 0; i < levelUnlockStatus.Length; i++) {
		        if (i - 1 >= 0) {
		            if (missionComplete [i - 1] == 1) {
		                levelUnlockStatus [i] = true;
		            }
		        } 
		        totalScore += highScore [i];
		    }
		    levelUnlockStatus [0] = true;
		    levelUnlockStatus [1] = true;
		
		
		    sensitivityRatio = PlayerPrefs.GetFloat ("sensitivityRatio");			
		
		    // The stored EverMoney and incremental total are loaded first, so that
		    // calculateIncrenmentalMoney adds any gain between them and the loaded currentMoney
		    // before writing both back.
		    EverMoney = PlayerPrefs.GetFloat ("EverMoney");
		    incrementalMoney = getIncrementalMoney ();
		    calculateIncrenmentalMoney ();
		
		    // Copies the stored switches into memory; getSoundStatus and getMusicStatus return
		    // these copies.
		    soundStatus = PlayerPrefs.GetInt ("SoundLevel");
		    musicStatus = PlayerPrefs.GetInt ("MusicLevel");
		}

		//初始化
		//【武器/道具/人物】集合以及是否购买 状态
		
		//初始化那些已在 [node ] 游戏载入完成注册表 或者游戏中[unity editor] 载入完成注册表
		
		//[SecondMenu] 说明 点击vice menu 交换武器到武器栏主武器栏 存储集合附武器状态 
		
		//[用户使用] 说明：在游戏中点击购买[武器/道具(类似于Hp)/人物] 选购数值 可累计数值 【记录当前所选数值】 设置器
		//[用户使用] 说明：进入到人物选择界面 选择人物 这些人物解锁状态 存储 【记录当前人物状态 解锁与否】 设置器
		//							选择武器 这些武器解锁状态 存储 【记录当前武器状态 解锁与否 加载界面设置器
		public void init ()
		{
		    //初始化 容器钱
		    buy_weapons = new Dictionary<string,bool>();
		    buy_characters = new Dictionary<string,bool>();
		    buy_ToolkitNum = new Dictionary<string,int>();
		
		    // Seeding must come before the dictionary fills, because those read the keys that
		    // initPlayerPrefs writes.
		    if (!PlayerPrefs.HasKey ("init")) {
		        initPlayerPrefs ();
		    }
		    
		    initDictionary_weapons ();
		    initDictionary_Toolkits ();
		    initDictionary_Charactes ();
		
		    initPerData ();
		    //设置申购  现在技能则统一为道具
		    if (!PlayerPrefs.HasKey ("currentViceEquipId")) {
		        setWeaponselected("HandGun",true);
		        setCurrentViceEquipId("HandGun");
		    }
		    
		    //设置新存档标志
		    PlayerPrefs.SetString("C", "1");
		}

		//初始化基础数据 
		void Awake ()
		{
		    init ();
		}

		//计算继承金额   上关卡留下来的金额 + 本关卡产生的金额 => 继承金额
		private static void calculateIncrenmentalMoney ()
		{
		    // Only rises in money count. Example: EverMoney 2500 and currentMoney 3000 add 500 to
		    // the total. If money then falls to 2000, nothing is added, but EverMoney becomes
		    // 2000, so later gains are measured from there.
		    if (EverMoney <= currentMoney) {
		        incrementalMoney += (currentMoney - EverMoney);
		    }
		    EverMoney = currentMoney;
		    setIncrementalMoney (incrementalMoney);
		    setEverMoney (EverMoney);
		}
		
		//保存上关卡结束到本关卡金额
		public static void setEverMoney (float n)
		{  
		    // Writes only to storage; the static EverMoney is updated separately by the caller.
		    PlayerPrefs.SetFloat ("EverMoney", n);
		}
		
		//【计算继承金额】时 使用又写入存储
		public static void setIncrementalMoney (float n)
		{
		
		    PlayerPrefs.SetFloat ("setIncrementalMoney", n);
		}
		
		//返回继承金额
		public static float getIncrementalMoney ()
		{
		    return PlayerPrefs.GetFloat ("setIncrementalMoney");
		}
		
		//实例化1 当前选择的语言
		private static string currentSelectLanguage = "us";
		
		//实例化2 当前选择的语言
		public static void setCurrentSelectLanguage (string language)
		{
		    Debug.Log ("language = " + language);
		    // Held in memory only; SaveMainMenuData persists it under "setCurrentSelectLanguage".
		    currentSelectLanguage = language;
		}
		
		//获取当前语言
		public static string getCurrentSelectLanguage ()
		{
		    return currentSelectLanguage;
		}

		//保存成就金额
		public static void setAchievementPrice (string id, int money)
		{
		    string key = "Achievement_id_" + id;
		    PlayerPrefs.SetInt (key, money);
		}

		//获取成就金额
		public static int getAchievementPrice (string id)
		{
		    
		    string key = "Achievement_id_" + id;
		    
		    // A missing key logs an error and yields 0 rather than PlayerPrefs' own default.
		    if (!PlayerPrefs.HasKey (key)) {
		        Debug.LogError ("Achievement is Null" + id);
		        return 0;   
		    }
		    return PlayerPrefs.GetInt (key);
		}

		
	
		//游戏音效 开关 状态
		private static int soundStatus;
		
		//游戏背景音 开关 状态
		private static int musicStatus;	

		//设定游戏音效等级 开关 状态  1 表示打开 0 表示关闭
		public static void setSoundStatus (int n)
		{
		    soundStatus = n;
		    PlayerPrefs.SetInt ("SoundLevel", n);
		}
		
		//获取游戏音效 开关 状态
		public static int getSoundStatus ()
		{
		    return soundStatus;
		}
		
		//设定游戏背景音乐 开关 状态  1 表示打开 0 表示关闭
		public static void setMusicStatus (int n)
		{
		    musicStatus = n;
		    PlayerPrefs.SetInt ("MusicLevel", n);
		}
		
		//获取游戏背景音乐 开关 状态
		public static int getMusicStatus ()
		{
		    return musicStatus;
		}
	
		//写入画质属性
		public static void setQuality (int n)
		{
		    PlayerPrefs.SetInt ("GameQuality", n);	
		}
		//读取画质属性
		public static int getQuality ()
		{
		    if (!PlayerPrefs.HasKey ("GameQuality")) {
		        // -1 means no quality has ever been stored.
		        return -1;
		    }
		    return PlayerPrefs.GetInt ("GameQuality");
		}
		
		//进入场景
		private static string enterSceneName;
		//设置即将进入的场景名
		public static void setEnterSceneName (string name)
		{
		    // A null or empty name is ignored, and no save or scene load happens.
		    if (name == null || name == String.Empty) {
		        return;
		    } else {
		        // The name is kept before the "Loading" scene is loaded, so getEnterSceneName
		        // returns it afterwards. The stat tables are written out first through
		        // SaveMainMenuData.
		        enterSceneName = name;
		        SaveMainMenuData ();
		        AssetBundleManager.Instance ().UnLoadAll ();
		        Application.LoadLevel ("Loading");
		    }
		}
		
		//获取即将进入场景名
		public static string getEnterSceneName ()
		{
		    return enterSceneName;
		}
		
		//获取游戏总得分
		public static int getTotalScore(){
			// Reloads highScore from storage, replacing the in-memory array, and needs
			// levelUnlockStatus and missionComplete from initPerData. It sums only the first
			// levelUnlockStatus.Length (12) entries, while GetTotalScore sums every entry.
			highScore = PlayerPrefsX.GetIntArray ("highScore");
			totalScore = 0;
			for (int i = 0; i < levelUnlockStatus.Length; i++) {
				if (i - 1 >= 0) {
				    if (missionComplete [i - 1] == 1) {
				        levelUnlockStatus [i] = true;
				    }
				} 
				totalScore += highScore [i];
			}
			levelUnlockStatus [1] = true;
			return totalScore;
		}

		//判断游戏关卡是否解锁
		public static bool getLevelUnlockStatus (int n)
		{    
		    // Indices of 12 or more log a message and return false; a negative index throws
		    // IndexOutOfRangeException.
		    if (n >= levelUnlockStatus.Length) {
		        Debug.Log (" n >= levelUnlockStatus.Length ");
		        return false;
		    }	    
		    return levelUnlockStatus [n];
		}






		//由SC_PlayerManage 测试运行启动 在SC_LoadMenu 存储【类型变化 PreBag 到 Bag】变成使用者自定义状态
		public static void setToolkitAttribute (string name, float n, bool init = false)
		{
			// Builds the table on the first call after start or after initPlayerPrefs resets the
			// flag.
			if (initeToolkitAttribute==true) {
				toolkitAttribute = new Dictionary <string, float>();
				initeToolkitAttribute=false;
			}
			
			string tempStr = "toolkitAttribute" + name;
			
			
			// With init true and a stored value present, the stored value wins and n is ignored.
			// Otherwise n replaces or adds the entry. Example: setToolkitAttribute("Hp", 10, true)
			// with "toolkitAttributeHp" = 15 in storage leaves 15 in the table.
			if (init && PlayerPrefs.HasKey (tempStr)) {
				toolkitAttribute [tempStr] = PlayerPrefs.GetFloat (tempStr);
				
			} else if (toolkitAttribute.ContainsKey (tempStr)) {
				toolkitAttribute [tempStr] = n;
				
			} else {
				toolkitAttribute.Add (tempStr, n);
			}
		}
		
		//获取toolkitAttribute集合【技能 道具】属性值
		public static float getToolkitAttribute(string name){
			// Returns 0 before any set call has built the table; a name never set throws
			// KeyNotFoundException.
			if (toolkitAttribute == null) {
				return 0.0F;
			}
			string tempStr = "toolkitAttribute" + name;
			return toolkitAttribute [tempStr];
		}
		
		public static float _getToolkitAttribute(string name){			
			// Reads the stored value directly, bypassing the in-memory table, so unsaved changes
			// are not seen; a missing key gives 0.
			string tempStr = "toolkitAttribute" + name;
			return PlayerPrefs.GetFloat (tempStr);
		}
		
		//获取标签名[生命值 攻击力 速度]
		public static float getHpAttribute(){
			return getToolkitAttribute("Hp");
		}
		
		public static float getATKAttribute(){
			return getToolkitAttribute("Atk");
		}
		
		public static float getMoveSpeedAttribute(){
			return getToolkitAttribute("moveSpeed");
		}
		
		//获取当前[添加]的武器“攻击力”
		//0[主]武器 面板  1[副] 武器面板
		private static float[] equipAttack;
		/// <summary>
		/// A new two-entry array is built on each call: index 0 is the main weapon and index 1 the
		/// vice weapon.
		/// </summary>
		public static float[] getCurrentEquipAttack(){
			equipAttack = new float[2];
			equipAttack[0] = getCurrentMainEquipAttack ();
			equipAttack[1] = getCurrentViceEquipAttack ();
			return equipAttack;
		}
		
		//初始化 定义 并 未解锁武器的 攻击力
		//由SC_PlayerManage 测试运行启动 
		public static bool initequipAttack = true;
		private static Dictionary <string,float> _equipAttack;
		
		//自下存储武器[初始化]属性
		public static void setEquipAttack (string name, float n, bool init = false)
		{
			
			if (initequipAttack==true) {
				_equipAttack = new Dictionary <string,float>();
				initequipAttack=false;
			}
			
			string tempStr = "Attack" + name;
			
			// Same rule as setToolkitAttribute: a stored "Attack<name>" overrides n only when init
			// is true.
			if (init && PlayerPrefs.HasKey (tempStr)) {
				_equipAttack [tempStr] = PlayerPrefs.GetFloat (tempStr);
				
			} else if (_equipAttack.ContainsKey (tempStr)) {
				_equipAttack [tempStr] = n;
				
			} else {
				_equipAttack.Add (tempStr, n);
			}
		}
		
		
		//获取当前武器
		public static float getEquipAttack (string name)
		{
			// A name that was never set throws KeyNotFoundException. A null name looks up the bare
			// key "Attack".
			if (_equipAttack == null) {
				return 0.0F;
			}
			string tempStr = "Attack" + name;
			return _equipAttack [tempStr];
		}
		
		//使用存储获取基准属性
		public static float _getEquipAttack (string name)
		{
			string tempStr = "Attack" + name;
			return PlayerPrefs.GetFloat (tempStr);
		}
		
		//获取[攻击力属性集]主武器[攻击力]属性
		public static float getCurrentMainEquipAttack ()
		{
			return getEquipAttack (getCurrectEquipId ());
		}
		
		//获取[攻击力属性集]副武器[攻击力]属性

		public static float getCurrentViceEquipAttack ()
		{
			// A null vice id reaches getEquipAttack as the key "Attack".
			return getEquipAttack (getCurrentViceEquipId ());
		}

		//初始化 定义 并 未解锁武器的 防御值
		//由SC_PlayerManage 测试运行启动 
		public static bool initObjectDefence = true;
		private static Dictionary<string,float> objectDefence;
	
		//导入存储【武器娱加防御等属性集】
		public static void setObjectDefence (string name, float n, bool init = false)
		{
			
			if (initObjectDefence==true) {
				objectDefence = new Dictionary <string,float>();
				initObjectDefence=false;
			}
			
			string tempStr = "defence" + name;
			
			// A stored "defence<name>" overrides n only when init is true; otherwise n is set or
			// added.
			if (init && PlayerPrefs.HasKey (tempStr)) {
				objectDefence [tempStr] = PlayerPrefs.GetFloat (tempStr);
				
			} else if (objectDefence.ContainsKey (tempStr)) {
				objectDefence [tempStr] = n;
				
			} else {
				objectDefence.Add (tempStr, n);
			}
		}
		
		//获取防御属性集机数值
		public static float getObjectDefence(string name){
			if (objectDefence == null) {
				return 0.0F;
			}
			string tempStr = "defence" + name;
			
			return objectDefence [tempStr];
		}
		
		//基准属性
		public static float _getObjectDefence(string name){
			
			string tempStr = "defence" + name;
			
			return PlayerPrefs.GetFloat (tempStr);
		}

		//获取当前【使用/选中】人物的［防御力／属性］［读取防御属性条目配置集数据］
		public static float getCurrentCharacterDefence ()
		{
			// The defence table is keyed by character ids as well as by object names.
			return getObjectDefence (getCurrectCharacterId ());
		}




		//初始化 定义 未解锁武器的 射程值
		//由SC_PlayerManage 测试运行启动 
		public static bool initObjecFireRate = true;
		private static Dictionary<string,float> objecFireRate;
		
		
		//存储 开火射程
		public static void setObjecFireRate (string name, float n, bool init = false)
		{
			
			if (initObjecFireRate==true) {
				objecFireRate = new Dictionary <string,float>();
				initObjecFireRate=false;
			}
			
			string tempStr = "FireRate" + name;
			
			// A stored "FireRate<name>" overrides n only when init is true.
			if (init && PlayerPrefs.HasKey (tempStr)) {
				objecFireRate [tempStr] = PlayerPrefs.GetFloat (tempStr);
				
			} else if (objecFireRate.ContainsKey (tempStr)) {
				objecFireRate [tempStr] = n;
				
			} else {
				objecFireRate.Add (tempStr, n);
			}
		}
		
		//读取【开火射程集】条目数据
		public static float getObjecFireRate(string name){
			// Unlike the attack getter, it logs when the table is missing before returning 0.
			if (objecFireRate == null) {
				Debug.Log ("objecFireRate == null ");
				return 0.0F;
			}
			string tempStr = "FireRate" + name;
			
			return objecFireRate [tempStr];
		}
		
		//基准属性
		public static float _getObjecFireRate(string name){
			
			string tempStr = "FireRate" + name;
			
			return PlayerPrefs.GetFloat (tempStr);
		}

		//获取当前【武器／主武器】“射程”值
		public static float getCurrentMainEquipFireRate ()
		{	
			return getObjecFireRate (getCurrectEquipId ());
		}
		
		//获取当前【武器／副武器】“射程”值
		public static float getCurrentViceEquipFireRate ()
		{	
			return getObjecFireRate (getCurrentViceEquipId ());
		}

		
		//初始化 定义 未解锁武器的 价格
		//由SC_PlayerManage 测试运行启动 
		public static bool initObjectPrice = true;
		private static Dictionary<string,float> objectPrice;
		
		
		
		//存储购买[武器道具]集数据
		public static void setObjectPrice (string name, float n, bool init = false)
		{
			
			if (initObjectPrice==true) {
				objectPrice = new Dictionary <string,float>();
				initObjectPrice=false;
			}
			
			string tempStr = "Price" + name;
			
			// A stored "Price<name>" overrides n only when init is true.
			if (init && PlayerPrefs.HasKey (tempStr)) {
				objectPrice [tempStr] = PlayerPrefs.GetFloat("Price"+name);
				
			} else if (objectPrice.ContainsKey (tempStr)) {
				objectPrice [tempStr] = n;
				
			} else {
				objectPrice.Add (tempStr, n);
			}
		}
		
		
		//获取购买[武器道具]一个条目值
		public static float getObjectPrice(string name){
			if (objectPrice == null) {
				Debug.Log ("objectPrice == null ");
				return 0.0F;
			}
			string tempStr = "Price" + name;
			
			return objectPrice[tempStr];
		}
		
		//取出条目原始值
		public static float _getObjectPrice(string name){
			return PlayerPrefs.GetFloat ("Price" + name); 
		}
		
		
		
		
		
		//初始化 定义 未解锁武器的 等级
		//由SC_PlayerManage 测试运行启动 
		public static bool initObjectLevelNum = true;
		private static Dictionary<string,int> objectLevelNum;
		
		
		//存储购买[武器道具]集数据
		public static void setObjectLevelNum (string name, int n, bool init = false)
		{
			
			if (initObjectLevelNum==true) {
				objectLevelNum = new Dictionary <string,int>();
				initObjectLevelNum=false;
			}
			
			string tempStr = "Level" + name;
			
			// A stored "Level<name>" overrides n only when init is true; values are ints and are
			// stored with SetInt.
			if (init && PlayerPrefs.HasKey (tempStr)) {
				objectLevelNum [tempStr] = PlayerPrefs.GetInt (tempStr);
				
			} else if (objectLevelNum.ContainsKey (tempStr)) {
				objectLevelNum [tempStr] = n;
				
			} else {
				objectLevelNum.Add (tempStr, n);
			}
		}
		
		
		//获取等级
		public static int getObjectLevelNum(string name){
			if (objectLevelNum == null) {
				Debug.Log ("objectLevelNum == null ");
				return 0;
			}
			string tempStr = "Level" + name;
			return objectLevelNum[tempStr];
		}
		
		//获取原始等级数据
		public static int _getObjectLevelNum(string name){
			return PlayerPrefs.GetInt ("Level" + name); 
		}
		
		// 应用1 获取当前锁定武器
		public static string getHandEquip ()
		{
			return handEquip;
		}
		
		//应用2 设置当前锁定武器
		public static void setHandEquip (string name)
		{
			handEquip = name;
			// Stored immediately; initPerData restores it, or uses "MP9" when the key is absent.
			PlayerPrefs.SetString ("handEquip", name);
		}

		//设定当前正在使用的主副武器条目名称[主武器, 副武器]
		public static void setSelectEquipBar (string name)
		{
			// Any value other than "main" or "vice" is stored as "main".
			if (name != "main" && name != "vice") {
				name = "main";
			}
			PlayerPrefs.SetString ("selectEquipBar", name);
		}
		
		//获取当前正在使用的主副武器条目名称[进入战斗后取出属性]
		public static string getSelectEquipBar ()
		{
			return PlayerPrefs.GetString ("selectEquipBar");
		}



		//获取游戏难度等级
		public static int getDifficultyLevel ()
		{
			return difficultyLevel;
		}
		
		//设定游戏难度等级[0 简单/][1 普通][2 困难][3 地狱]
		public static void setDifficultyLevel (int n)
		{
			// Kept only in memory and not range-checked.
			difficultyLevel = n;
		}

		//增加Hp
		public static void setAddPlayerHp (float n)
		{
			// Adds to the running bonus rather than replacing it. Example: two calls with 5 store
			// 10. Only initPlayerPrefs resets these bonuses to 0.
			addPlayerHP += n;
			PlayerPrefs.SetFloat("addPlayerHP",addPlayerHP);
			Debug.Log("addPlayerHP = " + addPlayerHP);
		}

		//获取玩家添加的[生命值]
		public static float getAddPlayerHp ()
		{
			return addPlayerHP;
		}

		//设置主角增加的[攻击力]
		public static void setAddPlayerAttack (float n)
		{
			addPlayerAttack += n;
			PlayerPrefs.SetFloat("addPlayerAttack",addPlayerAttack);
			Debug.Log("addPlayerAttack = " + addPlayerAttack);
		}

		//获取[攻击力]
		public static float getAddPlayerAttack ()
		{
			return addPlayerAttack;
		}

		//设置[速度]
		public static void setAddPlayerSpeed (float n)
		{
			addPlayerSpeed += n;
			PlayerPrefs.SetFloat("addPlayerSpeed",addPlayerSpeed);
			Debug.Log("addPlayerSpeed = " + addPlayerSpeed);
		}
		
		//获取[速度]
		public static float getAddPlayerSpeed ()
		{
			return addPlayerSpeed;
		}
		
		
		
		//刷新游戏关卡[求一次性返回全关卡数据]
		public static bool[][] getNewWaveUnlockStatus ()
		{
			// Returns the live array, so writes through it change state without updating
			// PlayerPrefs.
			return newWaveUnlockStatus;
		}
		
		//刷新游戏关卡[大 n 小关] 参数integer i + j
		public static bool[] getNewWaveUnlockStatus(int i){
			return newWaveUnlockStatus[i];
		}
		
		//设定游戏游戏关卡[大 n 小关]的标记 参量 int int bool 每通关一关后数据标记过后才能进入下一关[存储各关卡解锁条件]
		public static void setNewWaveUnlockStatus (int i, int j, bool judge)
		{
			// Writes memory and storage together; the key "i_j" holds "True" or "False", the form
			// initPerData tests.
			newWaveUnlockStatus [i] [j] = judge;
			string index = i.ToString () + "_" + j.ToString ();
			PlayerPrefs.SetString (index, judge.ToString ());
		}
		
		public static void setNewWaveUnlockStatus (bool judge)
		{
			// Uses the indices set by setBigWaveNum and setSmallWaveNum and updates memory only,
			// with nothing written to storage.
			newWaveUnlockStatus [bigWaveNum] [smallWaveNum] = judge;
		}
		
		
		
		//设置章节
		public static void setBigWaveNum (int n)
		{
			bigWaveNum = n;
		}
		
		//设置小关卡
		public static void setSmallWaveNum (int n)
		{
			smallWaveNum = n;
		}
		
		//设置[当前使用的武器]名称【对应存放在currentSelectWeaponNum中】
		private static void setCurrentSelectWeaponNum (int fence, string id)
		{
			// A null or empty id marks the slot -1. An id not in this list leaves the slot's
			// previous value unchanged.
			if (id == null || id == String.Empty) {
				currentSelectWeaponNum [fence] = -1;
			} else if (id == "M-16") {
				currentSelectWeaponNum [fence] = 1;
			} else if (id == "Gatling") {
				currentSelectWeaponNum [fence] = 2;
			} else if (id == "DJ") {
				currentSelectWeaponNum [fence] = 3;
			} else if (id == "RGP") {
				currentSelectWeaponNum [fence] = 4;
			} else if (id == "AWP") {
				currentSelectWeaponNum [fence] = 5;
			} else if (id == "Gatlingmk2") {
				currentSelectWeaponNum [fence] = 6;
			} else if (id == "HandGun") {
				currentSelectWeaponNum [fence] = 7;
			} else if (id == "LaserGun") {
				currentSelectWeaponNum [fence] = 8;
			} else if (id == "RPG2") {
				currentSelectWeaponNum [fence] = 9;
			} else if (id == "MP9") {
				currentSelectWeaponNum [fence] = 0;
			}
		}
		
		//获取当前使用的角色 "SpecialForces", "FutureSoldier"
		public static int getCurrentSelectCharacterNum ()
		{
			if (characterId == "SpecialForces") {
				return 0;	
			} else if (characterId == "FutureSoldier") {
				return 1;
			} 
			// Any character id other than the two named maps to 0.
			return 0;	
		}
		
		//获取当前用两把枪的名字[先主武器栏 再副武器栏]
		public static int[] getCurrentSelectWeaponNum ()
		{
			// Before initPerData has allocated the array, a fixed fallback pair is returned.
			if(currentSelectWeaponNum == null){
				return new int[]{0,1};
			}
			setCurrentSelectWeaponNum (0, equipId);
			setCurrentSelectWeaponNum (1, viceEquipId);
			
			// The "HowToPlay" scene always reports M-16 and Gatling, whatever the stored ids are.
			if(Application.loadedLevelName == "HowToPlay") {
		    setCurrentSelectWeaponNum (0, "M-16");
		    setCurrentSelectWeaponNum (1, "Gatling");
		}
			
			// Returns the shared array that the next call overwrites.
			return currentSelectWeaponNum;
		}
		
		//获取当前选择的游戏关卡
		public static int getCurrentSelectWaveNum ()
		{
			Debug.Log ("currentSelectWaveNum = " + currentSelectWaveNum);
			return currentSelectWaveNum;
		}
		
		//设定当前选取的游戏关卡，被选取【当前使用】
		public static void setCurrentSelectWaveNum (int num)
		{
			currentSelectWaveNum = num;
		}
		
		
		
		//设置副武器
		public static string getCurrentViceEquipId(){
			return viceEquipId;
		}
		public static void setCurrentViceEquipId(string str){
			viceEquipId = str;
			// Storing this key also stops init from resetting the vice weapon to HandGun on later
			// loads.
			PlayerPrefs.SetString("currentViceEquipId",str);
		}
		
		//开启或者关闭背景音乐
		public static void setTurnOnOrTurnOffMusic (bool judge)
		{
			// Music and sound on/off map to the 1/0 status ints, which are persisted; auto-aim
			// below is kept only in memory.
			setMusicStatus (judge ? 1 : 0);
		}
		
		//获取是否开启背景音乐的布尔值
		public static bool getTurnOnOrTurnOffMusic ()
		{
			return getMusicStatus () == 1;
		}
		
		//开启或关闭音效
		public static void setTurnOnOrTurnOffSound (bool judge)
		{
			setSoundStatus (judge ? 1 : 0);
		}
		
		//获取音效开启或者关闭的布尔值
		public static bool getTurnOnOrTurnOffSound ()
		{
			return getSoundStatus () == 1;
		}
		
		//开启或关闭自动瞄准
		public static void setTurnOnOrTurnOffAutoAim (bool judge)
		{
			turnOnOrTurnOffAutoAim = judge;
		}
		
		//获取自动瞄准功能的开启与关闭
		public static bool getTurnOnOrTurnOffAutoAim ()
		{
			return turnOnOrTurnOffAutoAim;
		}
		
		//获取关卡的个数
		public static int getWavesLength ()
		{
			return wavesLength;
		}
		
		//获取游戏关卡解锁的状态
		public static bool[] getWaveUnlockStatus ()
		{
			return waveUnlockStatus;
		}	
		
		//在切换武器的时候，设置当前武器的ID
		public static void setCurrectEquipId (string id)
		{ 
		    //获取当前武器
			equipId = id;
			PlayerPrefs.SetString("currentEquip",equipId);
		}
		
		//获取当前武器的ID
		public static string getCurrectEquipId ()
		{   
		    //获取当前武器
			return equipId;
		}
	
		//设置当前使用的角色
		public static void setCurrectCharacterId (string id)
		{ 
			characterId = id;
			PlayerPrefs.SetString("currentCharacter",characterId);
		}
		
		public static string getCurrectCharacterId ()
		{   
			return characterId;
		}
		
		public static void sendToUpdateAndGiveXu ()
		{
		}
		
		//获取当前角色的解锁数量
		public static int getCurrentCharacterUnlockNum ()
		{
			int unlock = 0;
			// Counts every true value, unlike the achievement check in setCharacterSelected, which
			// stops at the first false.
			foreach (KeyValuePair<string,bool> kvp in buy_characters) {
				if (kvp.Value) {
					unlock++;
				}
			}
			return unlock;
		}
		
		//获取角色的数量
		public static int getCharacterNum ()
		{
			return buy_characters.Count;
		}
		
		//设置角色的状态
		public static void setCharacterSelected (string name, bool judge)
		{
			// The indexer adds an unknown name. The value is stored as "True"/"False"; only
			// lowercase "false" reads back as locked in initDictionary_Charactes.
			buy_characters [name] = judge;
			
			string tempStr = "character_" + name;
			
			PlayerPrefs.SetString (tempStr, judge.ToString ());
			int n = 0;
			// Counts unlocked entries in enumeration order and stops at the first locked one. As a
			// result, n equals Count only when every character is unlocked, which sets the
			// achievement; it is never cleared here.
			foreach (KeyValuePair<string,bool> kvp in buy_characters) {
				Debug.Log ("kvp.name = " + kvp.Key);
				if (kvp.Value) {
					n++;
				} else {
					break;
				}
			}
			Debug.Log ("n = " + n);
			if (n == buy_characters.Count) {
				//表明人物已经收集齐全，可以解锁这个成就
				Achievement_SetAllCharacter (true);
				Debug.Log ("Character Achievement unlock");
			}
		}
		
		//获取当前角色的状态
		public static bool getCharacterSelected (string name)
		{
			return buy_characters [name];
		}
		
		//给游戏增加不同的技能
		public static void setToolkitSelected (string name, int n)
		{
			// The += reads the entry first, so a name not loaded by initDictionary_Toolkits throws
			// KeyNotFoundException; a negative n reduces the count.
			buy_ToolkitNum [name] += n;
			string tempStr = "toolkits_" + name;
			PlayerPrefs.SetInt (tempStr, buy_ToolkitNum [name]);
		}
		
		//设置手雷的数量
		public static void setGrenadesNum (int n)
		{
			// The stored count and buy_ToolkitNum["grenades"] are kept alike, so a purchase adds to
			// what is left.
			buy_ToolkitNum ["grenades"] = n;
			string tempStr = "toolkits_grenades";
			PlayerPrefs.SetInt (tempStr, n);
		}
		
		//获取手雷的数量
		public static int getGrenadesNum ()
		{
			string tempStr = "toolkits_grenades";
			// In the "HowToPlay" scene a very large count is returned. Elsewhere the count is read
			// from storage, not from buy_ToolkitNum.
			if (Application.loadedLevelName == "HowToPlay") {
				return 100000000;
			} else {
				return PlayerPrefs.GetInt (tempStr);
			}
		}
		
		//获取当前道具的数量【游戏中进入 接口】
		public static int getToolkitSelected (string name)
		{
			return buy_ToolkitNum [name];
		}
		
		//获取当前已经解锁了多少枪支
		public static int getCurrentUnlcokWeaponNum ()
		{
			int unlock = 0;
			foreach (KeyValuePair<string,bool> kvp in buy_weapons) {
				if (kvp.Value) {
					unlock++;
				}
			}
			return unlock;
		}
		
		//获取游戏总共有多少枪支
		public static int getWeaponNum ()
		{
			return buy_weapons.Count;
		}
		
		//设置枪支的状态[解锁状态]
		public static void setWeaponselected (string name, bool judge)
		{
			// Stored as "True"/"False" via ToString. initDictionary_weapons treats only lowercase
			// "false" as locked.
			buy_weapons [name] = judge;
			
			string tempStr = "weapons_" + name;
			
			PlayerPrefs.SetString (tempStr, judge.ToString ());
			
			int n = 0;
			// As with characters, the loop stops at the first locked weapon, so the achievement is
			// set only when every weapon is unlocked.
			foreach (KeyValuePair<string,bool> kvp in buy_weapons) {
				
				if (kvp.Value) {
					n++;
				} else {
					break;
				}
			}
			if (n == buy_weapons.Count) {
				//表明武器已经收集齐全，可以解锁这个成就
				Achievement_SetAllWeapon (true);
				Debug.Log ("Weapon Achievement unlock");
			}
		}
		
		//返回枪支的状态【解锁状态】
		public static bool getWeaponselected (string name)
		{
			
			return buy_weapons [name];
		}
		
		//设置当前金额
		public static void setCurrentMoney (float n)
		{
			currentMoney = n;
			// A negative amount updates memory only, and neither storage nor the incremental total
			// changes.
			if (currentMoney >= 0) {
				PlayerPrefs.SetFloat ("currentMoney", currentMoney);
				calculateIncrenmentalMoney ();
			}
		}
		//设置3D图位余额
		public static void setCurretnCoin (float n)
		{
			currentCoin = n;
		}
		//查看3D图位余额
		public static float getCurrentCoin ()
		{
			return currentCoin;
		}
		
		//设置游戏关卡
		public static void setCurrentLevelNum (int n)
		{
			currentLevelNum = n;
			PlayerPrefs.SetInt ("currentLevelNum", currentLevelNum);
		}
		
		//获取游戏关卡
		public static int getCurrentLevelNum ()
		{
			return currentLevelNum;
		}
		
		//查看上一次战斗经验值
		public static float getLastEmpiricalValue ()
		{
			return lastEmpiricalValue;
		}
		
		//保存战斗经验值
		public static void setLastEmpiricalValue (float n)
		{
			lastEmpiricalValue = n;
			PlayerPrefs.SetFloat ("lastEmpiricalValue", lastEmpiricalValue);
		}

		//设置游戏关卡是否解锁
		public static void UnlockWave (int index)
		{
			if (waveUnlockStatus == null) {
				Debug.LogWarning("Can't unlock wave!");
				return;
			}
		    // index selects both the wave in waveUnlockStatus (wavesLength entries) and the small
		    // wave inside the current bigWaveNum, so it must fit both arrays.
		    waveUnlockStatus [index] = true;

			newWaveUnlockStatus[bigWaveNum][index] = true;
			string tempStr=  bigWaveNum.ToString() + "_" + index.ToString();
			PlayerPrefs.SetString( tempStr, newWaveUnlockStatus[bigWaveNum][index].ToString() );
			
		    PlayerPrefsX.SetBoolArray ("waveStates", waveUnlockStatus);
		} 
		
		//设置成就到缓存中，可能未解锁表示为"False"
		public static void Achievement_SetAllWeapon (bool judge)
		{
			PlayerPrefs.SetString ("Achievement_GetAllWeapon", judge.ToString ());
		}
		
		//判断成就是否解锁[注意，如果没有这个成就缓存，让缓存创建并表示为"False"]
		public static bool Achievement_GetAllWeapon ()
		{
			// A missing key is created as "False". After that, any stored string other than
			// "False" counts as unlocked.
			if (!PlayerPrefs.HasKey ("Achievement_GetAllWeapon") || PlayerPrefs.GetString ("Achievement_GetAllWeapon") == "False") {
				//标记成就状态红未解锁
				PlayerPrefs.SetString ("Achievement_GetAllWeapon", "False");
				return false;
			}
			
			if (PlayerPrefs.GetString ("Achievement_GetAllWeapon") == "False") {
				return false;
			} else {
				return true;
			}
		}
		
		
		//设置成就到缓存中，可能未解锁表示为"False"
		public static void Achievement_SetAllCharacter (bool judge)
		{
			PlayerPrefs.SetString ("Achievement_GetAllCharacter", judge.ToString ());
		}
		
		//判断成就是否解锁[注意，如果没有这个成就缓存，让缓存创建并表示为"False"]
		public static bool Achievement_GetAllCharacter ()
		{
			// Same rule as Achievement_GetAllWeapon: a missing key becomes "False", and any other
			// string means unlocked.
			if (!PlayerPrefs.HasKey ("Achievement_GetAllCharacter") || PlayerPrefs.GetString ("Achievement_GetAllCharacter") == "False") {
				//标记成就状态红未解锁
				PlayerPrefs.SetString ("Achievement_GetAllCharacter", "False");
				return false;
			}
			
			if (PlayerPrefs.GetString ("Achievement_GetAllCharacter") == "False") {
				return false;
			} else {
				return true;
			}
		}
		
		
		
		//游戏内部获取或都花钱接口
		public static void EarnMoney (float dollar)
		{
			// Memory only; SaveAchievementData or setCurrentMoney persist it. The Has10000Money
			// check runs only while noticeAppear[3] is still 0.
			currentMoney += dollar;
			
		    if (IsNoticeAppeared (3) == 0) {
		        AchievementManager.Instance ().Has10000Money ();
		    }
		}
		
		//查看当前的余额
		public static float GetCurrentMoney ()
		{
			return currentMoney;
		}
		
		//当前关卡总共杀死了敌人的数量
		public static void  EnemyKilled ()
		{					
			// These counters stay in memory; SaveAchievementData writes them under keys of the
			// same names.
			enemyKilled++;
			AchievementManager.Instance ().Kill50Enemies ();
			AchievementManager.Instance ().Kill100Enemies ();
		    AchievementManager.Instance ().Kill1000Enemies ();
		}
		
		//查询当前关卡杀死了多少个敌人
		public static int GetEnemyKilledNum ()
		{
			return enemyKilled;
		}
		
		//暴头的总数量
		public static void HeadShot ()
		{
			headShot++;
		}
		//查看当前爆头的数量
		public static int GetHeadShotNum ()
		{
			return headShot;
		}
		
		//扔手雷的个数
		public static void GrenadeUsed ()
		{
			grenadeUsed++;
			AchievementManager.Instance ().Use10Grenade();
			AchievementManager.Instance ().Use50Grenade();
		}
		
		//查看扔手雷的个数
		public static int GetGrenadeUsedNum ()
		{
			return grenadeUsed;
		}
		
		public static void BombRemoved ()
		{
			bombRemoved++;
			
			//移除一个炸弹
			AchievementManager.Instance ().Remove10Bomb ();
		}
		
		public static int GetBombRemovedNum ()
		{
			return bombRemoved;
		}
		
		//等离子XH 杀死敌人总数
		public static void MarkVIIKillEnemy ()
		{
			markVIIKillEnemy++;
			
			AchievementManager.Instance ().MarkVIIKillEnemy ();
		}
		
		//查询等离子XH杀死敌人总数
		public static int GetMarkVIIKillEnemyNum ()
		{
			return markVIIKillEnemy;
		}
		
		//完成游戏
		public static void GameCompleted ()
		{
			// A flag set to 1, not a counter; repeated calls leave it at 1.
			gameCompleted = 1;
			AchievementManager.Instance ().GameCompleted ();
		}
		
		//判断是否已经完成了游戏的最后两关
		public static int IsGameCompleted ()
		{
			return gameCompleted;
		}
		
		//重机枪 杀死敌人总数
		public static void M134KillEnemy ()
		{
			m134KillEnemy++;
			
			AchievementManager.Instance ().M134KillEnemy ();
		}
		
		public static int GetM134KillEnemyNum ()
		{
			return m134KillEnemy;
		}
		
		//暴毁锁敌机车总数
		public static void CarDestroyed ()
		{
			carDestroyed++;
			
			AchievementManager.Instance ().Destroy10Car ();
			
		    AchievementManager.Instance ().Destroy30Car ();
		}
		//查看暴毁敌机的
		public static int GetCarDestroyedNum ()
		{
			return carDestroyed;
		}
		
		//引爆桶记数
		public static void BarrelExploed ()
		{
			barrelExploed++;
			
			AchievementManager.Instance ().Explo10Barrel ();
			
		    AchievementManager.Instance ().Explo30Barrel ();
		}
		public static int GetBarrelExploedNum ()
		{
			return barrelExploed;
		}
		
		//RPG 杀死敌人
		public static void RPGKillEnemy ()
		{
			rpgKillEnemy++;
			
			AchievementManager.Instance ().RPGKillEnemy ();
		}
		
		//RPG 杀死敌人多少个
		public static int GetRPGKillEnemyNum ()
		{
			return rpgKillEnemy;
		}
		
		//近战 杀死自爆兵
		public static void KillBlewMan ()
		{
			killBlewMan++;
			
			AchievementManager.Instance ().Kill25BlewMan ();
		}
		
		public static int GetKillBlewManNum ()
		{
			return killBlewMan;
		}
		
		//近战 杀死手雷兵总数
		public static void KillGrenadeSoldier ()
		{
			killGrenadeSoldier++;
			
			AchievementManager.Instance ().Kill25GrenadeSoldier ();
		}
		
		public static int GetKillGrenadeSoldierNum ()
		{
			return killGrenadeSoldier;
		}
		
		//完成25次关卡
		public static void Complete25Wave ()
		{
			// Also a 0/1 flag, despite the counting name.
			complete25Wave = 1;
			AchievementManager.Instance ().Complete25Wave ();
		}
		
		public static int Is25WaveComplete ()
		{
			return complete25Wave;
		}
		
		//成就 统计
		//记录成就提示出现过，不会再提示
		public static void NoticeAppear (int index)
		{
			// Ignored before initPerData has loaded the array; an index outside its length throws.
			if (noticeAppear == null) {
				return;
			}
			noticeAppear [index] = 1;
		}
		
		public static int IsNoticeAppeared (int index)
		{
			if (noticeAppear == null) {
				return 0;
			}
			return noticeAppear [index];
		}
		
		
		
		//记录战斗胜利
		public static void MissionComplete (int index)
		{
			
			// Setting entry i-1 to 1 unlocks level i the next time initPerData or getTotalScore
			// rebuilds levelUnlockStatus.
			if (missionComplete == null) {
				return;
			}
			missionComplete [index] = 1;
		}
		
		public static int IsMissionComplete (int index)
		{
			if (missionComplete == null) {
				return 0;
			}
			return missionComplete [index];
		}
		
		//保存游戏中各种统计数据
		public static void SaveAchievementData ()
		{
			PlayerPrefs.SetFloat ("currentMoney", currentMoney);
			PlayerPrefs.SetInt ("enemyKilled", enemyKilled);
			PlayerPrefs.SetInt ("headShot", headShot);
			PlayerPrefs.SetInt ("grenadeUsed", grenadeUsed);
			PlayerPrefs.SetInt ("bombRemoved", bombRemoved);
			PlayerPrefs.SetInt ("markVIIKillEnemy", markVIIKillEnemy);
			PlayerPrefs.SetInt ("gameCompleted", gameCompleted);
			PlayerPrefs.SetInt ("m134KillEnemy", m134KillEnemy);
			PlayerPrefs.SetInt ("carDestroyed", carDestroyed);
			PlayerPrefs.SetInt ("barrelExploed", barrelExploed);
			PlayerPrefs.SetInt ("rpgKillEnemy", rpgKillEnemy);
			PlayerPrefs.SetInt ("killBlewMan", killBlewMan);
			PlayerPrefs.SetInt ("killGrenadeSoldier", killGrenadeSoldier);
			PlayerPrefs.SetInt ("complete25Wave", complete25Wave);
			
			// Money and counters are written first. The incremental money step then runs last, so
			// gains from EarnMoney are counted once currentMoney has been saved.
			if (noticeAppear != null) {
				PlayerPrefsX.SetIntArray ("noticeAppear", noticeAppear);
			}
			
			if (missionComplete != null) {
				PlayerPrefsX.SetIntArray ("missionComplete", missionComplete);  
			}
			calculateIncrenmentalMoney ();
		}
		
		
		
		//保存游戏关卡分数
		public static void UpdateHighScore (int index, int score)
		{
			if (highScore == null) {
				Debug.LogError("highScore array is null");
				return;
			}
			
			if (index < 0 || index > highScore.Length - 1) {
				Debug.LogError("High Score Index is out of range!");
				return;
			}
			
			// A lower score is ignored. An equal or higher one is stored at once, and only then is
			// MoreThan30WScore called.
			if (highScore [index] > score) {
				return;
			} else {
				highScore [index] = score;
				PlayerPrefsX.SetIntArray ("highScore", highScore);
			}
			
			AchievementManager.Instance ().MoreThan30WScore ();
		}
		
		//获取游戏关卡分数
		public static int GetHighScore (int index)
		{
			if (highScore == null) {
				Debug.LogError("highScore array is null");
				return 0;
			}
			if (index < 0 || index > highScore.Length - 1) {
				Debug.LogError("High Score Index is out of range!");
				return 0;
			}	
			return highScore [index];
		}
		
		//获取总游戏分数
		public static int GetTotalScore ()
		{
			totalScore = 0;
			// Sums every entry of highScore; before initPerData the null array throws
			// NullReferenceException.
			for (int i = 0; i < highScore.Length; i++) {
				totalScore += highScore [i];
			}
			return totalScore;
		}
		
		
		public static void SaveMainMenuData ()
		{
			// Each table is written only after its set method has built it. Its prefixed keys
			// ("Price<name>", "Level<name>" and so on) are the same keys the set methods read back
			// when init is true.
			if (!initObjectPrice) {
				foreach (KeyValuePair<string,float> kvp in objectPrice) {
					PlayerPrefs.SetFloat (kvp.Key, kvp.Value);
				}
			}
			if (!initObjectLevelNum) {
				foreach (KeyValuePair<string,int> kvp in objectLevelNum) {
					PlayerPrefs.SetInt (kvp.Key, kvp.Value);
				}
			}
			if (!initObjectDefence) {
				foreach (KeyValuePair<string,float> kvp in objectDefence) {
					PlayerPrefs.SetFloat (kvp.Key, kvp.Value);
				}
			}
			if (!initObjecFireRate) {
				foreach (KeyValuePair<string,float> kvp in objecFireRate) {
					PlayerPrefs.SetFloat (kvp.Key, kvp.Value);
				}
			}
			if (!initequipAttack) {
				foreach (KeyValuePair<string,float> kvp in _equipAttack) {
					PlayerPrefs.SetFloat (kvp.Key, kvp.Value);
				}
			}
			if (!initeToolkitAttribute) {
				foreach (KeyValuePair<string,float> kvp in toolkitAttribute) {
					PlayerPrefs.SetFloat (kvp.Key, kvp.Value);
				}
			}
			if (noticeAppear != null) {
				PlayerPrefsX.SetIntArray ("noticeAppear", noticeAppear);
			}
			
			PlayerPrefs.SetString ("setCurrentSelectLanguage", currentSelectLanguage);
		}
		
		public static void SetSensitivityRatio (float s)
		{
			sensitivityRatio = s;
			PlayerPrefs.SetFloat ("sensitivityRatio", sensitivityRatio);
		}
		
		public static float GetSensitivityRatio ()
		{
			return sensitivityRatio;
		}
		
		private void OnApplicationQuit ()
		{
			// Without "completeHowToPlay" the whole store is cleared, keeping only the language
			// and two marker keys. With "init" gone, the next init runs initPlayerPrefs as for a
			// new save.
			if (!PlayerPrefs.HasKey ("completeHowToPlay")) {
				string language = getCurrentSelectLanguage ();
				PlayerPrefs.DeleteAll ();
				PlayerPrefs.SetString ("New Game", "1");
				PlayerPrefs.SetInt ("completeHowToPlay_1", 1);
				PlayerPrefs.SetString ("setCurrentSelectLanguage", language);
			} else {
				// "C" is written by init, so the tables are saved only after init has run in this
				// session or an earlier one.
				if (PlayerPrefs.HasKey ("C"))
					SaveMainMenuData ();
			}
		}
		
		
}
