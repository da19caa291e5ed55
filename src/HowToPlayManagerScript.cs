/*
 * Drives a first-run shop tutorial as a numbered sequence of steps held in static fields, so
 * progress survives when this component is recreated. Awake decides from PlayerPrefs whether
 * tutorial mode is entered. Start resets the step counter to 16, hides every step's objects and,
 * unless the completeHowToPlay key exists, moves the shop UI forward and sets step 17. Each frame
 * Update dispatches on the counter to a start method that shows that step's objects once and hides
 * the previous step's. Click handlers in other scripts advance the counter, and step 27 writes
 * completeHowToPlay, which stops the dispatch.
 */
using UnityEngine; 


public class HowToPlayManagerScript : MonoBehaviour
{
    //HowToPlay related parameters
    static private bool enterHowToPlay = true;
    static private bool firstInit = true;
    static public bool firstEnterGame = true;
    private float currentMoney;
    static private int currentStatus = 0;
    /// <summary>
    /// Shared step counter: the store click scripts read and advance it, and runHowToPlay
    /// dispatches on it, using the values 16 to 27.
    /// </summary>
    static private int currentSteps = 0;
    /// <summary>
    /// init() allocates this only once, since it clears firstInit, so later calls keep the marks
    /// already set.
    /// </summary>
    static private bool[] finishStep;
	
	public GameObject shop;
    private ButtonScript button;
    public MainMenuUIManagerScript mainMenuUIManager;
    private SelectWaveScript selectWaveScript;

    public enum status
    {
        start,
        end,
        pause
    }

    public static bool getEnterHowToPlay()
    {
        return enterHowToPlay;
    }
    public static void setEnterHowToPlay(bool judge)
    {
        enterHowToPlay = judge;
		Debug.Log( "enterHowToPlay = " + enterHowToPlay );
    }

    static private int getCurrentStatus()
    {
        return currentStatus;
    }

    static private void setCurrentStatus(int n)
    {
        currentStatus = n;
		Debug.Log( "CurrentStatus = " + currentStatus );
    }

    /// <summary>
    /// Reads without a bounds check, so n must be from 0 to the array's current length minus one,
    /// and init() must already have allocated the array.
    /// </summary>
    public static bool getFinishStepJudge( int n )
    {
        return finishStep[n];
    }

    /// <summary>
    /// Grows the array on demand. With 16 slots and n = 20, a 21-slot array is built, slots 0 to 15
    /// are copied, slot 20 is set and the new array replaces the old one; the final assignment then
    /// sets the same slot again. n must be non-negative.
    /// </summary>
    public static void setFinishStepJudge(int n)
    {
        if (n >= finishStep.Length)
        {
            bool[] temp = new bool[n + 1];
            for (int i = 0; i < finishStep.Length; i++)
            {
                temp[i] = finishStep[i];
            }
            temp[n] = true;
            finishStep = temp;
        }

        finishStep[n] = true;
    }

    public static int getCurrentSteps()
    {
        return currentSteps;
    }

    public static void setCurrentSteps(int n)
    {
        currentSteps = n;
    }

    void displayPerTutorial()
    {
    }

    /// <summary>
    /// Resets currentStatus on every call but allocates finishStep only on the first, so step marks
    /// collected earlier are kept.
    /// </summary>
    private void init()
    {
        Debug.Log("HowToplay");

        currentStatus = 0;

        if (firstInit)
        {
            finishStep = new bool[16];
            firstInit = false;
        }
        enterHowToPlay = true;
    }

    private void howToPlay_Start()
    {
        init();
    }

    /// <summary>
    /// Records only the HowToPlay key; the step flow is stopped by the separate completeHowToPlay
    /// key written in endHowToPlay.
    /// </summary>
    public static void howToPlay_End()
    {
        PlayerPrefs.SetInt("HowToPlay",1);
	
    }
	
    /// <summary>
    /// Puts the counter at 16, re-arms every one-time init flag so each step's objects can be shown
    /// again, and hides all step objects. The end methods skip unassigned fields, so this runs even
    /// when a step has no objects set.
    /// </summary>
    private void initHowToplayStep()
    {
        setCurrentSteps(16);
        seventeen_Step_init = true;
        eightteen_Step_init = true;
        nineteen_Step_init = true;
        twenty_Step_init = true;
        twentyOne_Step_init = true;
        twentyTwo_Step_init = true;
        twentyThree_Step_init = true;
        twentyFour_Step_init = true;
        twentyFive_Step_init = true;
        twentySix_Step_init = true;

        end_Seventeen_Step();
        end_Eightteen_Step();
        end_Nineteen_Step();
        end_Twenty_Step();
        end_TwentyOne_Step();
        end_TwentyTwo_Step();
        end_TwentyThree_Step();
        end_TwentyFour_Step();
        end_TwentyFive_Step();
        end_TwentySix_Step();
    }

    void Awake()
    {
        // Both lookups need active scene objects with these exact names; if Find returns null, the
        // chained GetComponent throws.
        button = GameObject.Find("ButtonScript").GetComponent<ButtonScript>();
        selectWaveScript = GameObject.Find("SelectWave0Script").GetComponent<SelectWaveScript>();

		howToPlay_End();

        // Without the key, init() runs and tutorial mode is entered; with it, tutorial mode is
        // switched off here and in MessageCenter.
        if (!PlayerPrefs.HasKey("HowToPlay"))
        {
            howToPlay_Start();
        }
        else
        {
            enterHowToPlay = false;

            MessageCenter.enterHowToPlay = false;
        }

        // currentSteps is static, so this sees the value left by an earlier instance; this
        // instance sets 16 only in Start, which runs after Awake.
        if (getCurrentSteps() == 16 )
        {
            UIDatabaseScript.UnlockWave( 1 );
        }
    }

    void Start()
    {
        // After this call the counter is always 16, so start_Sixteen_Step runs, and its own check
        // of completeHowToPlay decides whether the tutorial proceeds.
        initHowToplayStep();

        if (getCurrentSteps() == 16)
        {
            start_Sixteen_Step();
        }

        // When firstEnterGame is false, the same two ButtonScript calls are made even if the
        // tutorial is complete.
        if ( !firstEnterGame )
        {
            button.selectWave_Back();
            button.selectLevel_Store();
        }
    }

    public GameObject seventeen_Step_DisplayGameObject;
    public GameObject M16;
    public GameObject seventeen_Step_DisplayPrompt;
    /// <summary>
    /// Each step has a flag like this so its init method runs once per Start, even though
    /// runHowToPlay calls the start method every frame while the counter stays on that step.
    /// </summary>
    private bool seventeen_Step_init;

    /// <summary>
    /// The display object must be assigned because it is used without a null check; the prompt is
    /// optional.
    /// </summary>
    void init_Seventeen_Step()
    {
        seventeen_Step_DisplayGameObject.SetActiveRecursively(true);
		if ( seventeen_Step_DisplayPrompt != null )
		{
        	seventeen_Step_DisplayPrompt.SetActiveRecursively(true);
		}
    }

    void start_Seventeen_Step()
    {
        if (seventeen_Step_init)
        {
            init_Seventeen_Step();
            seventeen_Step_init = false;
        }
    }

    /// <summary>
    /// Every end method null-checks its fields, so it can be called for a step whose objects were
    /// never assigned.
    /// </summary>
    void end_Seventeen_Step()
    {
        if (seventeen_Step_DisplayGameObject != null)
        {
            seventeen_Step_DisplayGameObject.SetActiveRecursively(false);
        }
		if ( seventeen_Step_DisplayPrompt != null )
		{
        	seventeen_Step_DisplayPrompt.SetActiveRecursively(false);
		}
    }

    public GameObject eightteen_Step_DisplayGameObject;
    private bool eightteen_Step_init;

    void init_Eightteen_Step()
    {
        end_Seventeen_Step();
        eightteen_Step_DisplayGameObject.SetActiveRecursively(true);
    }

    void start_Eightteen_Step()
    {
        if (eightteen_Step_init)
        {
            init_Eightteen_Step();
            eightteen_Step_init = false;
        }

        // Step 18 advances itself: in each frame where M16 is active, the counter goes from 18 to
        // 19, and on the next frame runHowToPlay calls start_Twenty_Step.
        if (M16.active)
        {
            setCurrentSteps(getCurrentSteps() + 1);
        }

    }

    void end_Eightteen_Step()
    {
        if (eightteen_Step_DisplayGameObject != null)
        {
            eightteen_Step_DisplayGameObject.SetActiveRecursively(false);
        }
    }

    public GameObject nineteen_Step_DisplayGameObject;
    private bool nineteen_Step_init;
    public GameObject nineteen_Step_DisplayPrompt;


    void init_Nineteen_Step()
    {
        // Runs at step 20, because runHowToPlay maps 20 to the nineteen methods and 19 to the
        // twenty methods, so the objects shown at step 19 are the ones hidden here.
        end_Twenty_Step();
        nineteen_Step_DisplayGameObject.SetActiveRecursively(true);
		if ( nineteen_Step_DisplayPrompt != null )
		{
        	nineteen_Step_DisplayPrompt.SetActiveRecursively(true);
		}
    }

    void start_Nineteen_Step()
    {
        if (nineteen_Step_init)
        {
            init_Nineteen_Step();
            nineteen_Step_init = false;
        }
    }

    void end_Nineteen_Step()
    {
        if (nineteen_Step_DisplayGameObject != null)
        {
            nineteen_Step_DisplayGameObject.SetActiveRecursively(false);
        }
		if ( nineteen_Step_DisplayPrompt != null )
		{
        	nineteen_Step_DisplayPrompt.SetActiveRecursively(false);
		}
    }

    public GameObject twenty_Step_DisplayGameObject;
    private bool twenty_Step_init;
    public GameObject twenty_Step_DisplayPrompt;

    void init_Twenty_Step()
    {
        // Runs at step 19, straight after step 18, so the step-18 objects are hidden.
        end_Eightteen_Step();
        twenty_Step_DisplayGameObject.SetActiveRecursively(true);
		if ( twenty_Step_DisplayPrompt != null )
		{
        	twenty_Step_DisplayPrompt.SetActiveRecursively(true);
		}
    }

    void start_Twenty_Step()
    {
        if (twenty_Step_init)
        {
            init_Twenty_Step();
            twenty_Step_init = false;
        }
    }

    void end_Twenty_Step()
    {
        if (twenty_Step_DisplayGameObject != null)
        {
            twenty_Step_DisplayGameObject.SetActiveRecursively(false);
        }
		if ( twenty_Step_DisplayPrompt != null )
		{
        	twenty_Step_DisplayPrompt.SetActiveRecursively(false);
		}
    }

    public GameObject twentyOne_Step_DisplayGameObject;
    private bool twentyOne_Step_init;
    public GameObject twentyOne_Step_DisplayPrompt;

    void init_TwentyOne_Step()
    {
        end_Twenty_Step();
        twentyOne_Step_DisplayGameObject.SetActiveRecursively(true);
		if ( twentyOne_Step_DisplayPrompt != null )
		{
        	twentyOne_Step_DisplayPrompt.SetActiveRecursively(true);
		}
    }

    void start_TwentyOne_Step()
    {
        if (twentyOne_Step_init)
        {
            init_TwentyOne_Step();
            twentyOne_Step_init = false;
        }
    }

    void end_TwentyOne_Step()
    {
        if (twentyOne_Step_DisplayGameObject != null)
        {
            twentyOne_Step_DisplayGameObject.SetActiveRecursively(false);
        }
		if ( twentyOne_Step_DisplayPrompt != null )
		{
        	twentyOne_Step_DisplayPrompt.SetActiveRecursively(false);
		}
    }

    public GameObject twentyTwo_Step_DisplayGameObject;
    private bool twentyTwo_Step_init;
    public GameObject twentyTwo_Step_DisplayPrompt;

    void init_TwentyTwo_Step()
    {
        // The buy click at step 20 jumps the counter to 22, so the step-20 objects (the nineteen
        // fields) are hidden here along with those of step 21.
        end_TwentyOne_Step();
        end_Nineteen_Step();
        twentyTwo_Step_DisplayGameObject.SetActiveRecursively(true);
		if ( twentyTwo_Step_DisplayPrompt != null )
		{
        	twentyTwo_Step_DisplayPrompt.SetActiveRecursively(true);
		}
    }

    void start_TwentyTwo_Step()
    {
        if (twentyTwo_Step_init)
        {
            init_TwentyTwo_Step();
            twentyTwo_Step_init = false;
        }
    }

    void end_TwentyTwo_Step()
    {
        if (twentyTwo_Step_DisplayGameObject != null)
        {
            twentyTwo_Step_DisplayGameObject.SetActiveRecursively(false);
        }

		if ( twentyTwo_Step_DisplayPrompt != null )
		{
        	twentyTwo_Step_DisplayPrompt.SetActiveRecursively(false);
		}
    }

    public GameObject twentyThree_Step_DisplayGameObject;
    private bool twentyThree_Step_init;
    public GameObject twentyThree_Step_DisplayPrompt;

    void init_TwentyThree_Step()
    {
        end_TwentyTwo_Step();
        twentyThree_Step_DisplayGameObject.SetActiveRecursively(true);
		if ( twentyThree_Step_DisplayPrompt != null )
		{
        	twentyThree_Step_DisplayPrompt.SetActiveRecursively(true);
		}
    }

    void start_TwentyThree_Step()
    {
        if (twentyThree_Step_init)
        {
            init_TwentyThree_Step();
            twentyThree_Step_init = false;
        }
    }

    void end_TwentyThree_Step()
    {
        if (twentyThree_Step_DisplayGameObject != null)
        {
            twentyThree_Step_DisplayGameObject.SetActiveRecursively(false);
        }

		if ( twentyThree_Step_DisplayPrompt != null )
		{
        	twentyThree_Step_DisplayPrompt.SetActiveRecursively(false);
		}
    }

    public GameObject twentyFour_Step_DisplayGameObject;
    private bool twentyFour_Step_init;

    void init_TwentyFour_Step()
    {
        end_TwentyThree_Step();
        twentyFour_Step_DisplayGameObject.SetActiveRecursively(true);
    }

    void start_TwentyFour_Step()
    {
        if (twentyFour_Step_init)
        {
            init_TwentyFour_Step();
            twentyFour_Step_init = false;
        }
    }

    void end_TwentyFour_Step()
    {
        if (twentyFour_Step_DisplayGameObject != null)
        {
            twentyFour_Step_DisplayGameObject.SetActiveRecursively(false);
        }
    }

    public GameObject twentyFive_Step_DisplayGameObject;
    private bool twentyFive_Step_init;

    void init_TwentyFive_Step()
    {
        end_TwentyFour_Step();
        twentyFive_Step_DisplayGameObject.SetActiveRecursively(true);
    }

    void start_TwentyFive_Step()
    {
        if (twentyFive_Step_init)
        {
            init_TwentyFive_Step();
            twentyFive_Step_init = false;
        }
    }

    void end_TwentyFive_Step()
    {
        if (twentyFive_Step_DisplayGameObject != null)
        {
            twentyFive_Step_DisplayGameObject.SetActiveRecursively(false);
        }
    }

    public GameObject twentySix_Step_DisplayGameObject;
    private bool twentySix_Step_init;
    public GameObject twentySix_Step_DisplayPrompt;

    void init_TwentySix_Step()
    {
        end_TwentyFive_Step();
        end_TwentyThree_Step();
        twentySix_Step_DisplayGameObject.SetActiveRecursively(true);
		if ( twentySix_Step_DisplayPrompt != null )
		{
        	twentySix_Step_DisplayPrompt.SetActiveRecursively(true);
		}
    }

    void start_TwentySix_Step()
    {
        if (twentySix_Step_init)
        {
            init_TwentySix_Step();
            twentySix_Step_init = false;
        }
    }

    void end_TwentySix_Step()
    {
        if (twentySix_Step_DisplayGameObject != null)
        {
            twentySix_Step_DisplayGameObject.SetActiveRecursively(false);
        }
		if ( twentySix_Step_DisplayPrompt != null )
		{
        	twentySix_Step_DisplayPrompt.SetActiveRecursively(false);
		}
    }

    void start_Sixteen_Step()
    {
        // Repeats the caller's step check and also requires completeHowToPlay to be absent; only
        // then are the two ButtonScript calls made and the counter moved to 17, which starts the
        // per-frame dispatch.
        if (getCurrentSteps() == 16 && !PlayerPrefs.HasKey("completeHowToPlay"))
        {
            button.selectWave_Back();
            button.selectLevel_Store();
            setCurrentSteps(17);
        }
    }

    void endHowToPlay()
    {
        // This key stops Update's dispatch, start_Sixteen_Step and every click handler in
        // HowToPlay_StoreStepScripts.cs.
        PlayerPrefs.SetInt("completeHowToPlay", 1);
    }
    /// <summary>
    /// Each start method shows its objects only once per Start. Steps 19 and 20 are mapped
    /// crosswise: 19 to the twenty methods and 20 to the nineteen methods. Values outside 17 to 27
    /// do nothing.
    /// </summary>
    void runHowToPlay()
    {
        if (getCurrentSteps() == 17)
        {
            start_Seventeen_Step();
        }
        else if (getCurrentSteps() == 18)
        {
            start_Eightteen_Step();
        }
        else if (getCurrentSteps() == 20)
        {
            start_Nineteen_Step();
        }
        else if (getCurrentSteps() == 19)
        {
            start_Twenty_Step();
        }
        else if (getCurrentSteps() == 21)
        {
            start_TwentyOne_Step();
        }
        else if (getCurrentSteps() == 22)
        {
            start_TwentyTwo_Step();
        }
        else if (getCurrentSteps() == 23)
        {
            start_TwentyThree_Step();
        }
        else if (getCurrentSteps() == 24)
        {
            start_TwentyFour_Step();
        }
        else if (getCurrentSteps() == 25)
        {
            start_TwentyFive_Step();
        }
        else if (getCurrentSteps() == 26)
        {
            start_TwentySix_Step();
        }
        else if (getCurrentSteps() == 27)
        {
            Debug.Log( "UIDatabaseScript.IsMissionComplete( 1 ) = " + UIDatabaseScript.IsMissionComplete( 1 ) );
            // The HP click at step 23 jumps the counter straight to 27, so the step-23 objects can
            // still be shown here; the step-25 and step-26 ones are hidden for the path through
            // those steps.
            end_TwentyThree_Step();
            end_TwentyFive_Step();
            end_TwentySix_Step();
            endHowToPlay();
        }
    }

    void Update()
    {
        // The PlayerPrefs key is checked every frame, so the dispatch stops in the frame after
        // endHowToPlay writes it.
        if (!PlayerPrefs.HasKey("completeHowToPlay"))
        {
            runHowToPlay();
        }
    }
}
