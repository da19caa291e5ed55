/*
 * Handles one wave button on the level-select screen. Hovering toggles an introduction label, and
 * a click enters the wave through ButtonScript. Wave 0 also drives a how-to-play step while the
 * tutorial is active and that step is unfinished.
 */
using UnityEngine;

public class SelectLevel_WaveScript : MonoBehaviour {
    public UILabel levelInTroduce;
    private ButtonScript button;
    private int enterOnHoverNum;
    /// <summary>
    /// The flag is static, so one click on any wave button turns off hover introductions for all of
    /// them.
    /// </summary>
    public static bool openLevelIntroduce = true;
    public int selectWaveNum;
    private howToPlayButtoncript howToPlayButton;
    public int step = 1;
   
    void init() {
        button = GameObject.Find("ButtonScript").GetComponent<ButtonScript>();
        levelInTroduce.enabled = false;
        enterOnHoverNum = 0;
        howToPlayButton = gameObject.GetComponent<howToPlayButtoncript>();
    }

    void Awake() {
        init();
    }

    void initHowToPlay() {
        // Runs in Start so that the howToPlayButton found in Awake is ready.
        if (selectWaveNum == 0 && HowToPlayManagerScript.getEnterHowToPlay() && !HowToPlayManagerScript.getFinishStepJudge(step)) {
            howToPlayButton.setStep(step);
            howToPlayButton.initHowToplay();
            HowToPlayManagerScript.setCurrentSteps(step);
        }
    }

    void Start() {
        initHowToPlay();    
    }

    void displayLevelTroduce(bool judge) {
        if (levelInTroduce != null) {
            levelInTroduce.enabled = judge;    
        }
    }

    void OnHover() {
        if (!openLevelIntroduce || HowToPlayManagerScript.getEnterHowToPlay()) {
            return;
        }
        // The handler takes no hover argument, so the counter alternates: the first call shows the
        // label and the next one hides it.
        if (enterOnHoverNum == 0) {
            displayLevelTroduce(true);
            enterOnHoverNum = 1;  
        } else if (enterOnHoverNum == 1) {
            displayLevelTroduce(false);
            enterOnHoverNum = 0;
        }
    }

    void OnClick() {
        displayLevelTroduce(false);
        enterOnHoverNum = 0;
        openLevelIntroduce = false;
        button.selectLevel_enterWave(selectWaveNum);
        // Checked after entering the wave; it marks this step finished and moves the current step
        // to step+1.
        if (selectWaveNum == 0 && HowToPlayManagerScript.getEnterHowToPlay() && !HowToPlayManagerScript.getFinishStepJudge(step)) {
            howToPlayButton.finish_HowToPlay();
            HowToPlayManagerScript.setFinishStepJudge(step);
            HowToPlayManagerScript.setCurrentSteps(step+1);
        }
    }
}
