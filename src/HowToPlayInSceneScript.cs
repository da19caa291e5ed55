/*
 * Runs an in-scene tutorial whose current step number, from 3 to 15, is held by
 * HowToPlayManagerScript. Each frame, Update picks the branch for that step number. It lets
 * displayNpcPromptJudge show or hide the step's prompt according to displayNpcPrompt. While
 * runStep is true, it calls the step's start method, which runs that step's init method once
 * (guarded by a per-step flag) and then tests for completion. A finished step usually calls its
 * end method and raises the shared step number, so the next step waits for setRunStep from
 * outside. Key-press steps (Q, R) only raise flags, and LateUpdate advances them. LateUpdate also
 * re-shows hint icons unless Tab hid them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HowToPlayInSceneScript : MonoBehaviour {
	
	public Transform startMission;
	
	int currentStep;
	public InGameUIMain inGameUIMain;
	
	/// <summary>
	/// When true, the current step's NPC prompt and the allStep_Ok panel are shown and input is
	/// held off. Setting it false through setDisplayNpcPrompt hides them. Most end methods set it
	/// back to true for the next step.
	/// </summary>
	private bool displayNpcPrompt = true;
	
	// Configuration file for the first step
    public Transform three_step_controlPrompt;
	/// <summary>
	/// Each *_Init flag stays true until its step's init method has run once. Awake sets them all
	/// true, and several end methods check them so that on that first call they skip undoing work
	/// that never happened.
	/// </summary>
	private bool three_step_Init;

    // Configuration file for the second step
	public Transform four_step_Destination;
	/// <summary>
	/// Not only used in step 4: step 7 moves it 13 units above the blood block, and the barrel step
	/// moves it 13 units above the oil barrel.
	/// </summary>
	public Transform four_step_DestinationArrow;
	public Transform four_step_npcPromptWriting;
    private bool four_step_Init;
	
	// Configuration file for the 3rd step
	public Transform five_step_ChangeWeapon;
    private bool five_step_Init;
	/// <summary>
	/// Q hint icons for the weapon-change step. A Tab press hides them, and LateUpdate re-shows
	/// them while escNum is 1 and the step is running.
	/// </summary>
	public Transform QIcon;
	public Transform QIcon_2;
    
	// Configuration file for the 4rd step
	public Transform six_step_enemy;
	public Transform six_step_enemyPostion;
	public Transform six_step_npcPromptWriting;
    private bool six_step_Init;
	
	// Configuration file for the 5th step
	public Transform seven_step_bloodBlock;
	public Transform seven_step_npcPrompt;
	/// <summary>
	/// Last seen position of the step 6 enemy. It is copied every frame while the enemy exists, so
	/// step 7 can place the blood block where the enemy was last seen.
	/// </summary>
	Vector3 seven_step_bloodPosition;
	private bool seven_step_Init;

    // Configuration file for the 6th step
	public Transform eight_step_npcPrompt;
    private bool eight_step_Init;
	
	// Configuration file for the 7th step
	public GameObject space;
	/// <summary>
	/// Holds prefabs until displayEnemy overwrites each slot with its spawned instance. After that
	/// instance is destroyed, Unity's null comparison makes the slot read as null.
	/// </summary>
	public Transform[] nine_step_enemy;
	public Transform[] nine_step_enemyPosition;
	/// <summary>
	/// Position of the last living step 9 enemy found by the scan in start_Nine_Step. ten_Step_Init
	/// places the coin there.
	/// </summary>
	Vector3 coinPostion;
    private bool nine_step_Init;
	
	// Configuration file for the 8th step
	public Transform ten_step_npcPrompt;
    private bool ten_step_Init;
	public static int ten_step_coin = 0;
	
	// Configuration file for the 9th step
	public Transform[] eleven_step_enemy;
	public Transform[] eleven_step_enemyPosition;
	public Transform eleven_step_npcPrompt;
	public Transform eleven_step_SP;
    private bool eleven_step_Init;
	
	// Configuration file for the 10th step
	public Transform[] twelve_step_enemy;
	public Transform[] twelve_step_enemyPosition;
	public Transform twelve_step_npcPrompt;
    private bool twelve_step_Init;
	
	// Configuration file for the 11th step
	public Transform thirteen_step_npcPrompt;
    private bool thirteen_step_Init;
	public GameObject oilBarrel_GameObject;
	/// <summary>
	/// Starts at 1, and the barrel steps treat 0 as done. Like the other public statics, it is
	/// reset in Awake because static values outlive a reload of the scene.
	/// </summary>
	public static int oilBarrel = 1;
	private HowToPlay_Thirteen_Step_oilBarrelScript thirteenStepScript;
	
	// Configuration file for the 12th step
	public Transform fourteen_step_npcPrompt;
    private bool fourteen_step_Init;
	/// <summary>
	/// Set to the number of enemies spawned by the combat steps. This class only writes it when
	/// spawning and treats zero as all enemies defeated, which is what ends steps 6, 9, 12 and 13.
	/// </summary>
	public static int enemyNum = 0;
	
	MessageCenter messageCenter;
	
	/// <summary>
	/// Gates the current step's start method in Update. It is set through setRunStep and cleared by
	/// most end methods.
	/// </summary>
	private bool runStep = false;
	
	public void setRunStep ( bool judge ) {
		runStep = judge;
	}
	
	public void setDisplayNpcPrompt ( bool judge ) {
		displayNpcPrompt = judge;
	}

    public Transform allStep_Ok;
    public Transform coinGameObject;
    /// <summary>
    /// Step 10 completes when this reaches 0. Until then, the step 10 prompt and panel stay hidden.
    /// </summary>
    public static int coin = 1;
	private bool completeFiveStep=false;
	/// <summary>
	/// 1 while hint icons may be shown. A Tab press with input enabled sets it to 2 and hides them;
	/// releasing Tab while the pause UI is open sets it back to 1.
	/// </summary>
	int escNum=1;
	
	/// <summary>
	/// The init flags are set true before the end calls so those calls take the never-started path:
	/// no notice points are removed, and the blood block and coin get hidden. end_Eight_Step sets
	/// runStep true, but the later end calls clear it again, so runStep ends up true only through
	/// the step-3 check below.
	/// </summary>
	private void Awake () {
		startMission.gameObject.active = false;	
		currentStep = 3;
		ten_step_coin = 0;
        three_step_Init = true;
        four_step_Init = true;
        five_step_Init = true;
        six_step_Init = true;
        seven_step_Init = true;
        eight_step_Init = true;
        nine_step_Init = true;
        ten_step_Init = true;
        eleven_step_Init = true;
        twelve_step_Init = true;
        thirteen_step_Init = true;
        fourteen_step_Init = true;
		
		add_R_Event_Init = true;
		end_Four_Step();
        end_Five_Step();
        end_Six_Step();
        end_Seven_Step();
        end_Eight_Step();
        end_Nine_Step();
        end_Ten_Step();
        end_Eleven_Step();
        end_Twelve_Step();
        end_Thirteen_Step();
        end_Fourteen_Step();
		end_Add_R_Event();
		enemyNum = 0 ;
		coin = 1;
		oilBarrel = 1;
		// Fetched after the end calls, none of which use it. It is needed when the barrel step
		// begins.
		thirteenStepScript = oilBarrel_GameObject.GetComponent<HowToPlay_Thirteen_Step_oilBarrelScript>();
		
		MessageCenter.enterHowToPlay = true;
		// The manager is set to step 3 right here, so the check passes and the first step starts
		// without waiting for setRunStep.
		HowToPlayManagerScript.setCurrentSteps(3);
		if ( HowToPlayManagerScript.getCurrentSteps() == 3 ) {
			runStep = true;
		}
		displayNpcPrompt = true;
		
		NewGrenadeNumIcon.SetActiveRecursively ( false );
		// Lets LateUpdate show the E hint during step 12 until the E key is pressed once.
		E_Judge = true;
	}
	
    /**************************以下是遊戲開始的動作***************************/
	private void Start () {
		// The AP ratio stays 0 until the step 12 init sets it to 1. The cached camera is used
		// later by GameComplete.
		MessageCenter.Instance ( ).SetPlayerAPRatio ( 0f );
		camera = Camera.main.GetComponent<ShooterGameCamera> ( );
		MessageCenter.Instance ( ).GameShowTime ( );
		MessageCenter.Instance ( ).OrginStart = false;
		GameInput.Instance ( ).EnableMouse = false;
	}
	
	/// <summary>
	/// Spawns each prefab in enemy at the matching entry of position and overwrites the array slot
	/// with the instance, so callers can later test the slot for null. Each instance gets
	/// attackForce 0 and loses its DropItem. At step 13, its GunSoldier is put in vision with
	/// attackDistance 10000; otherwise its Enemy enters vision. position must be at least as long
	/// as enemy, and callers check that the lengths are equal first.
	/// </summary>
	void displayEnemy ( Transform[] enemy, Transform[] position ) {
		enemyNum = enemy.Length;
		Enemy enemyT;
		for ( int i = 0; i < enemy.Length; i ++ ) {
			enemy[i] = Instantiate ( enemy[i], position[i].position,enemy[i].rotation) as Transform;
			enemy[i].gameObject.GetComponentInChildren<Enemy>().attackForce = 0;
			Destroy(enemy[i].GetComponentInChildren<DropItem>());
			enemyT = enemy [i].gameObject.GetComponent<Enemy> ( );
			if ( HowToPlayManagerScript.getCurrentSteps() == 13 ) {
				enemyT.GetComponent<GunSoldier>().EnterVision ( );
				enemyT.GetComponent<GunSoldier>().attackDistance = 10000;
			} else {
				enemyT.EnterVision ( );
			}
			MessageCenter.Instance ( ).EnemyBirth ( enemyT, false );
		}
	}
	
	void displayObject ( Transform target, Vector3 position ) {
		target.position = new Vector3 ( position.x, position.y, position.z );
	}
	
    /**************************以下是遊戲步驟動作***************************/
	
	// Configuration file for the first step
    private void three_Step_Init ( ) {
        // Sets time scale to 1, blocks input and shows the control prompt. Input stays blocked
        // until a later step's init enables it.
        if ( three_step_controlPrompt != null ) {
			Time.timeScale = 1;
			GameInput.Instance ( ).Enable = false;
            three_step_controlPrompt.gameObject.SetActiveRecursively(true);
        }
    }

    private void start_Three_Step () {
		// Sent every frame while this step runs, because Update's step-3 branch first calls
		// _displayNpcPrompt(null, false), which sends ShowAimCircle each frame.
		Camera.main.SendMessage ( "HideAimCircle" );
        if ( three_step_Init ) {
            three_Step_Init ( );
            three_step_Init = false;
        }
    }

    /// <summary>
    /// Hides the control prompt, resumes through MessageCenter and clears runStep. Step 3 has no
    /// completion test in this class; it ends only when this public method is called.
    /// </summary>
    public void end_Three_Step (){
		displayNpcPrompt = true;
		runStep = false;
        if (three_step_controlPrompt != null) {
            three_step_controlPrompt.gameObject.SetActiveRecursively(false);
            MessageCenter.Instance().Resume();//恢复游戏
        }
    }
	
	// Configuration file for the second step
    private void four_Step_Init ( ) {
		// Shows the destination and registers the arrow as a notice point. start_Four_Step then
		// enables input. Like step 3, this step ends only through the public end_Four_Step.
		Time.timeScale = 1;
        if ( four_step_Destination != null) {
            four_step_Destination.gameObject.SetActiveRecursively(true);
        }
        if ( four_step_DestinationArrow != null) {
			MessageCenter.Instance ( ).AddNoticePoint ( four_step_DestinationArrow.transform );
        }
    }

    private void start_Four_Step () {
        if ( four_step_Init ) {
	        four_Step_Init ( );
	        four_step_Init = false;
	        GameInput.Instance ( ).Enable = true;
        }
    }

    public void end_Four_Step (){
		// Unregisters the arrow only if init ran, so Awake's call has nothing to remove.
		if ( !four_step_Init ) {
			MessageCenter.Instance ( ).RemoveNoticePoint ( four_step_DestinationArrow.transform );
		}
		displayNpcPrompt = true;
		runStep = false;
        if (four_step_Destination != null) {
            four_step_Destination.gameObject.SetActiveRecursively(false);
        }
        if (four_step_npcPromptWriting != null) {
            four_step_npcPromptWriting.gameObject.active = false;
        }
		GameInput.Instance ( ).Enable = false;
    }

    // Configuration file for the 3rd step
    private void five_Step_Init ( ) {
		GameInput.Instance ( ).Enable = true;
		QIcon.gameObject.active = true;
    }

    /// <summary>
    /// A Q key release only raises completeFiveStep. LateUpdate then ends the step and advances it
    /// after this frame's Update.
    /// </summary>
    private void start_Five_Step () {
        if ( five_step_Init ) {
            five_Step_Init ( );
            five_step_Init = false;
        }
		if ( Input.GetKeyUp ( KeyCode.Q ) ) {
			completeFiveStep = true;
		}
    }

    private void end_Five_Step () {
		displayNpcPrompt = true;
		QIcon.gameObject.active = false;
		QIcon_2.gameObject.active = false;
        runStep = false;
		GameInput.Instance ( ).Enable = false;
    }

    // Configuration file for the 4rd step
    private void six_Step_Init ( ) {
		// enemyNum is 1 even if no prefab is assigned, in which case nothing spawns and the step
		// cannot reach 0 here. The spawn mirrors displayEnemy, but it zeroes attackForce on
		// CloseSoldier.
		enemyNum = 1;
		GameInput.Instance ( ).Enable = true;
        if ( six_step_enemy != null ) {
            enemyNum = 1;
            six_step_enemy = Instantiate(six_step_enemy, six_step_enemyPostion.position,six_step_enemy.rotation) as Transform;
            six_step_enemy.gameObject.GetComponentInChildren<CloseSoldier>().attackForce = 0;
            Destroy(six_step_enemy.GetComponentInChildren<DropItem>());
            Enemy enemyT = six_step_enemy.gameObject.GetComponent<Enemy> ( );
            enemyT.EnterVision ( );
			MessageCenter.Instance ( ).EnemyBirth ( enemyT, false );
        }
    }

    private void start_Six_Step () {
        if ( six_step_Init ) {
            six_Step_Init ( );
            six_step_Init = false;
        }
		// Ends and advances once enemyNum reaches 0. The position copy below still runs in that
		// frame.
		if ( enemyNum == 0 ) {
			end_Six_Step();
			HowToPlayManagerScript.setCurrentSteps(HowToPlayManagerScript.getCurrentSteps()+1);
		}
		
		// six_step_enemy now refers to the spawned instance. Once it is destroyed, the null check
		// stops the copy and keeps the last position.
		if ( six_step_enemy != null ) {
			seven_step_bloodPosition = six_step_enemy.position;
		}
    }

    private void end_Six_Step () {
		displayNpcPrompt = true;
        runStep = false;
		GameInput.Instance ( ).Enable = false;
    }

    // Configuration file for the 5th step
    private void seven_Step_Init ( ) {
		// Places the blood block at the step 6 enemy's last position, puts the arrow 13 units
		// above it and registers the block as a notice point. An unassigned blood block skips all
		// of this.
		GameInput.Instance ( ).Enable = true;
        if ( seven_step_bloodBlock != null ) {
            seven_step_bloodBlock.gameObject.active = true;
            seven_step_bloodBlock.position = seven_step_bloodPosition;
            four_step_DestinationArrow.gameObject.SetActiveRecursively(true);
            four_step_DestinationArrow.position = seven_step_bloodPosition + new Vector3 ( 0, 13, 0);
			MessageCenter.Instance ( ).AddNoticePoint ( seven_step_bloodBlock.transform );
        }
    }

    private void start_Seven_Step () {
        if ( seven_step_Init ) {
            seven_Step_Init ( );
            seven_step_Init = false;
        }
    }

    public void end_Seven_Step (){
		// The notice point is removed only if init ran. The block is hidden only on the
		// never-started path used by Awake.
		if ( !seven_step_Init ) {
			MessageCenter.Instance ( ).RemoveNoticePoint ( seven_step_bloodBlock.transform );
		}
		displayNpcPrompt = true;
        runStep = false;
        if ( seven_step_Init ) {
            seven_step_bloodBlock.gameObject.active = false;
        }
        four_step_DestinationArrow.gameObject.SetActiveRecursively ( false );
		GameInput.Instance ( ).Enable = false;
    }

    // Configuration file for the 6th step
    private void eight_Step_Init ( ) {
		// Step 8 has no completion test of its own. It ends when its prompt is dismissed while the
		// step is 8, inside _displayNpcPrompt.
		GameInput.Instance ( ).Enable = true;
    }

    private void start_Eight_Step () {
        if ( eight_step_Init ) {
            eight_Step_Init ( );
            eight_step_Init = false;
        }
    }

    private void end_Eight_Step (){
		// Unlike the other end methods, it sets displayNpcPrompt false and runStep true, so step
		// 9, which shows no prompt, starts on the next frame.
		displayNpcPrompt = false;
        runStep = true;
        if (eight_step_npcPrompt != null) {
            eight_step_npcPrompt.gameObject.active = false;
        }
		GameInput.Instance ( ).Enable = false;
    }

    // Configuration file for the 7th step
    private void nine_Step_Init () {
		GameInput.Instance ( ).Enable = true;
        // If the arrays are missing or differ in length, enemyNum keeps its earlier value and
        // nothing spawns.
        if ( nine_step_enemy != null && nine_step_enemyPosition != null && nine_step_enemy.Length == nine_step_enemyPosition.Length ) {
            enemyNum = nine_step_enemy.Length;
        }
		// One flag per enemy; start_Nine_Step sets a flag true once its slot reads null.
		nine_Step_EnemyDeadJudge = new bool[enemyNum];
		for ( int i = 0; i < enemyNum; i ++ ) {
			nine_Step_EnemyDeadJudge[i] = false;
		}
        if (nine_step_enemy != null && nine_step_enemyPosition != null && nine_step_enemy.Length == nine_step_enemyPosition.Length) {
            this.displayEnemy(nine_step_enemy, nine_step_enemyPosition);
        }
        space.SetActiveRecursively(true);
    }

	private bool [] nine_Step_EnemyDeadJudge;
	
    private void start_Nine_Step () {
        if (nine_step_Init) {
            nine_Step_Init();
            nine_step_Init = false;
        }
		// The step advances before end_Nine_Step runs, so its step check sees 10 and calls
		// ten_Step_Init, which places the coin at coinPostion.
		if ( enemyNum == 0 ) {
			HowToPlayManagerScript.setCurrentSteps(HowToPlayManagerScript.getCurrentSteps()+1);
			end_Nine_Step();
		}
		// Each living enemy overwrites coinPostion, so it ends at the last living slot in array
		// order. With two enemies and only slot 0 alive, the coin goes where slot 0 stands.
		for ( int i = 0; i < nine_step_enemy.Length; i ++ ) {
			if ( nine_step_enemy[i] == null ) {
				nine_Step_EnemyDeadJudge[i] = true;
			} else {
				coinPostion = nine_step_enemy[i].position;
			}
		}
    }

    private void end_Nine_Step (){
		GameInput.Instance ( ).Enable = false;
		displayNpcPrompt = true;
        runStep = false;
		if ( HowToPlayManagerScript.getCurrentSteps() == 10 ) {
			ten_Step_Init();
		}
        if (space != null) {
            space.SetActiveRecursively(false);
        }
    }

    // Configuration file for the 8th step
    private void ten_Step_Init ( ) {
		// Called from end_Nine_Step, not from start_Ten_Step. It enables input so the coin can be
		// collected while runStep is false.
		GameInput.Instance ( ).Enable = true;
        coinGameObject.gameObject.SetActiveRecursively(true);
		coinGameObject.position = coinPostion;
    }

    private void start_Ten_Step () {
        // Only clears the flag. Clearing it also stops end_Ten_Step from hiding the coin, which it
        // does only on Awake's call.
        if (ten_step_Init) {
            ten_step_Init = false;
        }
		if ( coin == 0 ) {
			HowToPlayManagerScript.setCurrentSteps(HowToPlayManagerScript.getCurrentSteps()+1);
			end_Ten_Step();
		}
    }

    private void end_Ten_Step (){
		GameInput.Instance ( ).Enable = false;
        if (coinGameObject != null && ten_step_Init) {
            coinGameObject.gameObject.SetActiveRecursively(false);
        }
		displayNpcPrompt = true;
		runStep =false;
    }
    
	public Transform R;
	public Transform R_Event_NpcPrompt;
	private bool add_R_Event_Init;
	private void init_Add_R_Event () {
		GameInput.Instance ( ).Enable = true;
		R.gameObject.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// An R key release raises completeREvent; LateUpdate ends the step and advances it while the
	/// step is 11.
	/// </summary>
	private void start_Add_R_Event () {
		if ( add_R_Event_Init ) {
			init_Add_R_Event ();
			add_R_Event_Init = false;
		}
		if ( Input.GetKeyUp ( KeyCode.R ) ) {
            completeREvent = true;
        }
	}
	
	private bool completeREvent = false;
    private void end_Add_R_Event () {
		displayNpcPrompt = true;
		runStep = false;
		R_Event_NpcPrompt.gameObject.SetActiveRecursively(false);
		R.gameObject.SetActiveRecursively(false);
		GameInput.Instance ( ).Enable = false;
    }

    // Configuration file for the 9th step
    private void eleven_Step_Init ( ) {
		GameInput.Instance ( ).Enable = true;
        // Spawns the wave, shows the SP object, raises the AP ratio from 0 to 1 and shows the E
        // hint.
        if (eleven_step_enemy != null && eleven_step_enemyPosition != null && eleven_step_enemy.Length == eleven_step_enemyPosition.Length) {
            enemyNum = eleven_step_enemy.Length;
        }
		
		if (eleven_step_enemy != null && eleven_step_enemyPosition != null && eleven_step_enemy.Length == eleven_step_enemyPosition.Length) {
            this.displayEnemy(eleven_step_enemy, eleven_step_enemyPosition);
        }
		if ( eleven_step_SP != null ) {
			eleven_step_SP.gameObject.active = true;
		}
		MessageCenter.Instance ( ).SetPlayerAPRatio ( 1f );
		if ( E != null ) {
			E.SetActiveRecursively(true);
		}
    }
	
	private float changeBulletTime;
	private bool completeChangeBulletTime = false;
    private void start_Eleven_Step () {
        if (eleven_step_Init) {
            eleven_Step_Init();
            eleven_step_Init = false;
        }
		// When enemyNum hits 0, the advance and the end run in the same frame; end_Eleven_Step
		// hides the E hint.
		if ( enemyNum == 0 ) {
			HowToPlayManagerScript.setCurrentSteps(HowToPlayManagerScript.getCurrentSteps()+1);
		}
		if ( enemyNum == 0 ) {
			end_Eleven_Step();
		}
    }

    private void end_Eleven_Step (){
		GameInput.Instance ( ).Enable = false;
		if ( E != null ) {
			E.SetActiveRecursively(false);
		}
		displayNpcPrompt = true;
		runStep = false;
    }

    // Configuration file for the 10th step
    private void twelve_Step_Init ( ) {
		// Also calls thirteen_Step_Init directly. That places the barrel arrow and notice point
		// beside the enemies, and thirteen_step_Init stays true.
		GameInput.Instance ( ).Enable = true;
        if ( twelve_step_enemy != null && twelve_step_enemyPosition != null && twelve_step_enemy.Length == twelve_step_enemyPosition.Length) {
            enemyNum = twelve_step_enemy.Length;
        }
		
		if (twelve_step_enemy != null && twelve_step_enemyPosition != null && twelve_step_enemy.Length == twelve_step_enemyPosition.Length) {
            this.displayEnemy(twelve_step_enemy, twelve_step_enemyPosition);
        }
		
		thirteen_Step_Init();
    }
	
	private void start_Twelve_Step () {
        if (twelve_step_Init) {
            twelve_Step_Init();
            twelve_step_Init = false;
        }
		// Needs both enemies and barrel cleared, then advances by 2, from 13 to 15. It ends
		// through end_Thirteen_Step, which skips RemoveNoticePoint because thirteen_step_Init is
		// still true.
		if ( enemyNum == 0 && HowToPlayInSceneScript.oilBarrel == 0 ) {
			HowToPlayManagerScript.setCurrentSteps(HowToPlayManagerScript.getCurrentSteps()+2);
			end_Thirteen_Step();
		}
		// Runs every frame once oilBarrel is 0, so the arrow and notice point go away even before
		// the enemies are down.
		if ( HowToPlayInSceneScript.oilBarrel == 0 ) {
			four_step_DestinationArrow.gameObject.SetActiveRecursively ( false );
			MessageCenter.Instance ( ).RemoveNoticePoint ( oilBarrel_GameObject.transform );
		}
    }

    private void end_Twelve_Step (){
		GameInput.Instance ( ).Enable = false;
		displayNpcPrompt = true;
        runStep = false;
    }
	
    // Configuration file for the 11th step
    private void thirteen_Step_Init ( ) {
		GameInput.Instance ( ).Enable = true;
		four_step_DestinationArrow.gameObject.SetActiveRecursively ( true );
		four_step_DestinationArrow.position = oilBarrel_GameObject.transform.position + new Vector3(0,13,0);
		MessageCenter.Instance ( ).AddNoticePoint ( oilBarrel_GameObject.transform );
		thirteenStepScript.startThirteenStep ( );
    }
	
	private void start_Thirteen_Step () {
        if (thirteen_step_Init) {
            thirteen_Step_Init();
            thirteen_step_Init = false;
        }
		if ( HowToPlayInSceneScript.oilBarrel == 0 ) {
			HowToPlayManagerScript.setCurrentSteps(HowToPlayManagerScript.getCurrentSteps()+1);
			end_Thirteen_Step();
		}
    }
	
    private void end_Thirteen_Step (){
		if ( !thirteen_step_Init ) {
			MessageCenter.Instance ( ).RemoveNoticePoint ( oilBarrel_GameObject.transform );
		}
		GameInput.Instance ( ).Enable = false;
		four_step_DestinationArrow.gameObject.SetActiveRecursively ( false );
		displayNpcPrompt = true;
        runStep = false;
    }
	
    // Configuration file for the 12th step
    private void fourteen_Step_Init ( ) {
		// Cleans up the barrel step and advances to 16, which no Update branch handles, so the
		// per-frame step logic stops there.
		end_Thirteen_Step ();
		HowToPlayManagerScript.setCurrentSteps(HowToPlayManagerScript.getCurrentSteps()+1);
		HowToPlayManagerScript.howToPlay_End();
	}
	
	private void start_Fourteen_Step () {
		if ( fourteen_step_Init ) {
			fourteen_Step_Init ();
			fourteen_step_Init = false;
			// The win sound is optional; the mission-complete calls run either way.
			if ( winSource != null ) {
				winSource.Play ( );
			}
			MessageCenter.Instance ( ).MissionComplete ( );
			UIDatabaseScript.MissionComplete ( 0 );
			StartCoroutine ( GameComplete ( ) );
		}
	}
	
	/// <summary>
	/// Hides the grenade icon, waits 0.5 s, starts the win camera, waits 3 s more, then completes
	/// the game. WaitForSeconds counts scaled time, so a zero time scale would stall it.
	/// </summary>
	private IEnumerator GameComplete ( ) {
		NewGrenadeNumIcon.SetActiveRecursively ( false );
		yield return new WaitForSeconds(0.5f);
		camera.StartWinModeCamera ( );
		yield return new WaitForSeconds(3f);
		
		MessageCenter.Instance ( ).GameComplete ( );
	}
	
	public SoundSource winSource;
	
	private void end_Fourteen_Step (){
		displayNpcPrompt = true;
        runStep = false;
	}

    private bool changeBulletJudge = false;
    /// <summary>
    /// true hides the aim circle and, while prompts are on, blocks input; false shows the aim
    /// circle. The panel is toggled only when its active state differs from judge.
    /// </summary>
    private void displayAllStep_Ok ( bool judge ) {
        if (judge) {
			Camera.main.SendMessage ( "HideAimCircle" );
			if (displayNpcPrompt) {
				GameInput.Instance ( ).Enable = false;
			}
        } else {
			Camera.main.SendMessage ( "ShowAimCircle" );
        }
        if (allStep_Ok.gameObject.active != judge) {
            allStep_Ok.gameObject.SetActiveRecursively(judge);
        }
    }
	
	private void _displayNpcPrompt ( Transform npcPrompt, bool judge ) {
		
		// At step 10, the panel and prompt stay back until coin reaches 0, and the arrow is hidden
		// at that point.
		if ( HowToPlayManagerScript.getCurrentSteps() == 10 ) {
			if ( coin == 0 ) {
				four_step_DestinationArrow.gameObject.SetActiveRecursively ( false );
				displayAllStep_Ok ( judge );
				if ( npcPrompt == null ) {
					return;
				}
				npcPrompt.gameObject.SetActiveRecursively(judge);
			}
		} else {
			displayAllStep_Ok ( judge );
			if ( npcPrompt == null ) {
				return;
			}
			npcPrompt.gameObject.SetActiveRecursively(judge);
		}
		// Dismissing the prompt at step 8 completes it. The early return above skips this when
		// npcPrompt is null, so step 8 needs eight_step_npcPrompt assigned.
		if ( judge == false && HowToPlayManagerScript.getCurrentSteps() == 8 ) {
			end_Eight_Step();
			HowToPlayManagerScript.setCurrentSteps(HowToPlayManagerScript.getCurrentSteps()+1);
		}
	}
	
	/// <summary>
	/// Acts when a hidden prompt should show, or whenever the prompt is active (to keep it shown or
	/// hide it). A hidden prompt with the flag off is left alone. The parameter shadows the field,
	/// and the transform must be assigned.
	/// </summary>
	private void displayNpcPromptJudge ( bool displayNpcPrompt, Transform _step_npcPromptWriting ) {
		if ( displayNpcPrompt && !_step_npcPromptWriting.gameObject.active ) {
			_displayNpcPrompt ( _step_npcPromptWriting, displayNpcPrompt );
		} else if ( _step_npcPromptWriting.gameObject.active ) {
			_displayNpcPrompt ( _step_npcPromptWriting, displayNpcPrompt );
		}
	}

	bool complete = false;
    void Update () {
		
		// Step numbers map to methods with an offset from 11 on: 11 runs the R event, 12 eleven_,
		// 13 twelve_, 14 thirteen_ and 15 fourteen_. Step 9 has no prompt.
		if ( HowToPlayManagerScript.getCurrentSteps() == 3 ) {
			_displayNpcPrompt ( null, false );
			if ( runStep ) {
				start_Three_Step();
			}
		} else if ( HowToPlayManagerScript.getCurrentSteps() == 4 ) {
			displayNpcPromptJudge ( displayNpcPrompt, four_step_npcPromptWriting );
			if ( runStep ) {
				start_Four_Step();
			}
		} else if ( HowToPlayManagerScript.getCurrentSteps() == 5 ) {
			displayNpcPromptJudge ( displayNpcPrompt, five_step_ChangeWeapon );
			if ( runStep ) {
				start_Five_Step();
			}
		} else if ( HowToPlayManagerScript.getCurrentSteps() == 6 ) {
			displayNpcPromptJudge ( displayNpcPrompt, six_step_npcPromptWriting );
			if ( runStep ) {
				start_Six_Step();
			}
		} else if ( HowToPlayManagerScript.getCurrentSteps() == 7 ) {
			displayNpcPromptJudge ( displayNpcPrompt, seven_step_npcPrompt );
			if ( runStep ) {
				start_Seven_Step();
			}
		} else if (HowToPlayManagerScript.getCurrentSteps() == 8) {
			displayNpcPromptJudge ( displayNpcPrompt, eight_step_npcPrompt );
			if ( runStep ) {
				start_Eight_Step();
			}
		} else if (HowToPlayManagerScript.getCurrentSteps() == 9) {
			if ( runStep ) {
				start_Nine_Step();
			}
		} else if ( HowToPlayManagerScript.getCurrentSteps() == 10 ) {
			displayNpcPromptJudge ( displayNpcPrompt, ten_step_npcPrompt );
			if ( runStep ) {
				start_Ten_Step ( );
			}
		} else if ( HowToPlayManagerScript.getCurrentSteps() == 11 ) {
			displayNpcPromptJudge ( displayNpcPrompt, R_Event_NpcPrompt );
			if ( runStep ) {
				start_Add_R_Event ( );
			}
		} else if ( HowToPlayManagerScript.getCurrentSteps() == 12 ) {
			displayNpcPromptJudge ( displayNpcPrompt, eleven_step_npcPrompt );
			if ( runStep ) {
				start_Eleven_Step ( );
			}
		} else if ( HowToPlayManagerScript.getCurrentSteps() == 13 ) {
			displayNpcPromptJudge ( displayNpcPrompt, twelve_step_npcPrompt );
			if ( runStep ) {
				start_Twelve_Step ( );
			}
		} else if ( HowToPlayManagerScript.getCurrentSteps() == 14 ) {
			displayNpcPromptJudge ( displayNpcPrompt, thirteen_step_npcPrompt );
			if ( runStep ) {
				start_Thirteen_Step ( );
			}
		} else if ( HowToPlayManagerScript.getCurrentSteps() == 15 ) {
			displayNpcPromptJudge ( displayNpcPrompt, fourteen_step_npcPrompt );
			if ( runStep ) {
				start_Fourteen_Step ( );
			}
		}
		
		// Releasing Tab while the pause UI is up sets escNum back to 1 so LateUpdate restores the
		// hints.
		if ( MessageCenter.Instance ( ).GetUIStatus() == InGameUIMain.UI_STATUS.UI_PAUSE && Input.GetKeyUp  ( KeyCode.Tab ) ) {
			setESCNum(1);
		}
		
        // The first Tab press with input enabled hides the grenade icon and the current step's
        // hint. escNum 2 then stops LateUpdate from re-showing them.
        if (Input.GetKeyDown(KeyCode.Tab) && escNum == 1 && GameInput.Instance().Enable) {
			NewGrenadeNumIcon.SetActiveRecursively ( false );
			if ( HowToPlayManagerScript.getCurrentSteps() == 5 ) {
				QIcon.gameObject.active = false;
				QIcon_2.gameObject.active = false;
			} else if ( HowToPlayManagerScript.getCurrentSteps() == 12 ) {
				E.SetActiveRecursively(false);
            } else if (HowToPlayManagerScript.getCurrentSteps() == 9) {
				space.SetActiveRecursively(false);
            } else if (HowToPlayManagerScript.getCurrentSteps() == 11) {
				R.gameObject.SetActiveRecursively(false);
			}
			escNum = 2;
        }
    }
	
	public void setESCNum ( int n ) {
		escNum = n;
	}
	
	private bool E_Judge = true;

	private void LateUpdate ( ) {
		// GrenadeNum is hidden every frame, so only NewGrenadeNumIcon can appear.
		GrenadeNum.SetActiveRecursively ( false );
		// Key-press steps finish here after Update raised their flags. The step checks stop a
		// leftover flag from ending another step, and each flag is cleared after the advance.
		if ( completeFiveStep && HowToPlayManagerScript.getCurrentSteps() == 5 ) {
			end_Five_Step();
			HowToPlayManagerScript.setCurrentSteps(HowToPlayManagerScript.getCurrentSteps()+1);
			completeFiveStep = false;
		}
		if ( completeREvent && HowToPlayManagerScript.getCurrentSteps() == 11 ) {
			end_Add_R_Event();
			HowToPlayManagerScript.setCurrentSteps(HowToPlayManagerScript.getCurrentSteps()+1);
			completeREvent = false;
		}
		if ( GameInput.Instance ( ).Enable && escNum == 1 ) {
			if ( !NewGrenadeNumIcon.gameObject.active ) {
				GrenadeNum.SetActiveRecursively ( false );
				NewGrenadeNumIcon.SetActiveRecursively ( true );
			}
		}
		if ( escNum == 1 ) {
			if ( HowToPlayManagerScript.getCurrentSteps() == 4)  {
				GrenadeNum.SetActiveRecursively ( false );
				NewGrenadeNumIcon.SetActiveRecursively ( true );
				// Sets the HP ratio to 0.5 every frame of step 4 while escNum is 1.
				MessageCenter.Instance ( ).SetPlayerHPRatio ( 0.5f );
			} else if ( HowToPlayManagerScript.getCurrentSteps() == 12 ) {
				if ( !E.active && E_Judge && runStep ) {
					E.SetActiveRecursively(true);
				}
			} else if ( HowToPlayManagerScript.getCurrentSteps() == 5 ) {
				if ( !QIcon.gameObject.active && runStep ) {
					QIcon.gameObject.active = true;
					QIcon_2.gameObject.active = true;
				}
			} else if (HowToPlayManagerScript.getCurrentSteps() == 9) {
				if (!space.active && runStep){
					space.SetActiveRecursively(true);
				}
			} else if ( HowToPlayManagerScript.getCurrentSteps() == 11 ) {
				if (!R.gameObject.active && runStep){
					R.gameObject.SetActiveRecursively(true);
				}
			}
		}
		// Pressing E in step 12 hides the E hint, and E_Judge false keeps LateUpdate from showing
		// it again.
		if ( Input.GetKeyDown ( KeyCode.E ) && HowToPlayManagerScript.getCurrentSteps() == 12 ) {
			E.SetActiveRecursively(false);
			E_Judge = false;
		}
		
	}
	
	private ShooterGameCamera camera;
	
	public GameObject GrenadeNum, NewGrenadeNumIcon;
	public GameObject _ESC, E;
}
