/*
 * Runs a loading screen that shows a progress percentage, animates a running-figure sprite and
 * rotates weapon icons with a localized hint, then loads the scene named by UIDatabaseScript.
 * Awake resolves the target scene, starts the sprite loop and shows a first reading. Start chooses
 * between two progress modes, and Update applies the chosen one each frame. Both modes share
 * loadingCurrentStopTime, and EnterScene will not load until it reaches loadingStopTime, so the
 * screen stays up at least that long.
 */
using UnityEngine;
using System.Collections;

public class LoadingMainScript : MonoBehaviour {
	
	string hit;
	string loading_font;
	public float waitTime = 0.1f;
	int runIcon_num = 1;
	int runIcon_MaxNum = 9;
	private string name;
	public UILabel loadingNum;
	public UISprite runIcon;
	/// <summary>
	/// Minimum seconds on screen, in either progress mode.
	/// </summary>
	private float loadingStopTime = 4;
	private float loadingCurrentStopTime;
	public string[] introduce;
	public UILabel introduce_text;
	public GameObject[] weaponIcon;
	/// <summary>
	/// Static, so the next loading screen in the same session continues the rotation where this one
	/// stopped.
	/// </summary>
	private static int weaponIconNum = 0;
	
	private float weaponIconMoveTime = 5;
	private float weaponIconMoveAniSpeed_weaponIcon_4 = 0.4f;
	private float weaponIconMoveAniSpeed_weaponIcon_3 = 0.69f;
	private float weaponIconMoveAniSpeed_weaponIcon_2 = 0.95f;
	private float weaponIconMoveAniSpeed_weaponIcon_1 = 0.9f;
	public bool test = true;
	
	/// <summary>
	/// Steps to the next icon index and wraps past the end; with 4 icons, 3 becomes 0.
	/// </summary>
	private int getCurrentWeaponIcon(int n)
	{
		n++;
		if(n >= weaponIcon.Length){
			n = 0;
		}		
		return n;
	}
	
	private void startMoveWeaponIcon(GameObject game , string aniName)
	{
		AnimationState tmpAniState = game.transform.animation[aniName];
		if(aniName == "weaponIcon_2"){
			tmpAniState.speed = weaponIconMoveAniSpeed_weaponIcon_2;
		}
		game.transform.animation.CrossFade(aniName,0.0f);
	}	
	
	/// <summary>
	/// Plays weaponIcon_4, _1, _2 and _3 on four consecutive icons and saves the second as the next
	/// start. It then waits the _3 clip length plus weaponIconMoveTime and restarts itself. With 4
	/// icons and weaponIconNum 1, icons 1, 2, 3 and 0 animate, and weaponIconNum becomes 2.
	/// </summary>
	IEnumerator weaponIconMove()
	{
		int n = weaponIconNum;
		if(n >= weaponIcon.Length){
			n = 0;
		}
		startMoveWeaponIcon(weaponIcon[n],"weaponIcon_4");
		n = getCurrentWeaponIcon(n);
		
		weaponIconNum = n;
		startMoveWeaponIcon(weaponIcon[n],"weaponIcon_1");
		n = getCurrentWeaponIcon(n);
		// The hint key uses the index of the icon that receives _2, so introduce needs at least as
		// many entries as weaponIcon.
		SelectLanguageScript.Instance().updateKey(introduce_text.gameObject.GetComponent<UILocalize>(), introduce[n]);
		hit = introduce_text.gameObject.GetComponent<UILocalize>().getValue("168");
		// Key "168" is prefixed, and a colon is added only when the localized text lacks one.
		if(hit.Contains(":")){
			introduce_text.text = hit + " "+ introduce_text.text;
		}
		else{
			introduce_text.text = hit + ": "+ introduce_text.text;
		}
		
		startMoveWeaponIcon(weaponIcon[n],"weaponIcon_2");
		n = getCurrentWeaponIcon(n);
		
		startMoveWeaponIcon(weaponIcon[n],"weaponIcon_3");	
		yield return new WaitForSeconds(weaponIcon[n].gameObject.transform.animation["weaponIcon_3"].clip.length + weaponIconMoveTime); 
		
		StartCoroutine("weaponIconMove");
		yield return 0;
	}

	/// <summary>
	/// Shows run_1 to run_9, one per waitTime, then resets and restarts itself.
	/// </summary>
	IEnumerator run()
	{		
		while(runIcon_num <= runIcon_MaxNum)
		{
			runIcon.spriteName = "run_" + runIcon_num;
			runIcon.MakePixelPerfect();	
			runIcon_num ++;
			yield return new WaitForSeconds(waitTime);
		}	
		runIcon_num = 1;
		StartCoroutine("run");
		yield return 0;
	}
	
	private void EnterScene()
	{
		if(loadingCurrentStopTime < loadingStopTime){
			return;
		}
		
		Application.LoadLevel(name);
	}
	
	float load_Progress ;
	bool loadComplete;
	
	private void StartLoading_2()
	{		
		// Time-based percentage: 2 of 4 seconds gives 50, capped at 100 once the timer passes the
		// minimum.
		load_Progress = 100f * loadingCurrentStopTime / loadingStopTime;
		if(load_Progress > 100f){
			load_Progress = 100f;	
		}
		loading_font = loadingNum.gameObject.GetComponent<UILocalize>().getValue("176");
		loadingNum.text = loading_font+"   " +((int)load_Progress).ToString()+" %";
		
		EnterScene();
		loadingCurrentStopTime = loadingCurrentStopTime + Time.deltaTime;
	}
	
	private void StartLoading()
	{		
		float currentLoadingProgree = Application.GetStreamProgressForLevel(name);
		loading_font = loadingNum.gameObject.GetComponent<UILocalize>().getValue("176");
		// Streaming is done but the minimum time isn't, so 99 % is shown instead of 100.
		if(currentLoadingProgree == 1 && loadingCurrentStopTime < loadingStopTime){
			loadingNum.text = loading_font + "   " +99 .ToString()+" %";
		}
		else{
			loadingNum.text = loading_font+"   " +((int)(currentLoadingProgree  * 100)).ToString()+" %";
		}
		
		if (Application.CanStreamedLevelBeLoaded(name)) 
		{			
			EnterScene();
		}		
		
		if(currentLoadingProgree  >= 1)
		{
			EnterScene();
		}
		
		loadingCurrentStopTime = loadingCurrentStopTime + Time.deltaTime;
	}
	static int introduce_num = 0;
	
	private void displayIntroduce()
	{
		if(introduce.Length > 0){
			if(introduce_num >= introduce.Length ){
				introduce_num = 0;
			}
			introduce_text.text = introduce[introduce_num];
			introduce_num++;		
		}	
	}
	
	private void Awake()
	{
		// Restores time scale so the coroutine waits and the deltaTime timer advance even if the
		// last scene paused.
		Time.timeScale = 1;
		loadingCurrentStopTime = 0; 
		name  = UIDatabaseScript.getEnterSceneName();	
		if(name == null || name == string.Empty){
			name = "StartMenu";
		}
		
		foreach (GameObject weapon in weaponIcon){
			weapon.transform.animation.SyncLayer(0);
			weapon.transform.animation.playAutomatically = false;
		}		
		StartCoroutine("run");	
		StartLoading();
		
		runIcon_num = 1;
	}
	
	// Use this for initialization
	void Start () {
		// The icon rotation is skipped in the Loading_2 scene.
		if(Application.loadedLevelName != "Loading_2"){
			StartCoroutine("weaponIconMove");
		}
		// An already loadable level switches Update to the timer-only mode.
		if(Application.CanStreamedLevelBeLoaded(name)){
			load_Progress = 0;
			loadComplete = true;
		}		
	}
	
	void Update()
	{	
		if(loadComplete == true){
			StartLoading_2();
		}
		else{
			StartLoading();
		}
	}

}
