/*
 * Runs the pause menu. Init freezes the game with Time.timeScale 0 and sets the toggle icons,
 * money, mission hint and sensitivity slider from UIDatabaseScript and the screen state. Each
 * toggle method writes the new setting back to the store and swaps the visible icon. The sound,
 * music and full-screen arrays are pairs whose index 0 and index 1 are never shown together. After
 * a switch to full screen the hint label is hidden, and Update shows it again later.
 */
using UnityEngine;

public class PauseUI : MonoBehaviour
{
    public GameObject[] sound;
    public GameObject[] music;
    public GameObject[] quality;
    public GameObject[] fullScreen;
    public GameObject[] prompts;
    public UILabel hint;
    public UILabel money;
    public UISlider sensitivity;

    public UIImageButton resume;
    public UIImageButton quit;

    int qualityLevel;

    bool closeHint;
    /// <summary>
    /// Grows by Time.fixedDeltaTime each frame, a value that timeScale 0 does not change, so the
    /// two-second wait still advances while paused, at a rate set by the frame count.
    /// </summary>
    float closeTime;

    void Start()
    {
        closeHint = false;
        closeTime = 0;
    }

    void Update()
    {
        if(closeHint)
        {
            closeTime += Time.fixedDeltaTime;
            if(closeTime>2.0f)
            {
                closeTime = 0;
                closeHint = false;
                hint.enabled = true;
            }
        }
    }


    public void Init()
    {
        Time.timeScale = 0;

        InitSound();
        InitMusic();
        InitQuality();
        InitFullScreen();

        money.text = string.Empty + UIDatabaseScript.GetCurrentMoney();
        hint.text = MessageCenter.Instance().GetMissionHint();

        // Every prompt object starts hidden each time the menu opens.
        foreach (GameObject obj in this.prompts)
        {
            obj.SetActiveRecursively(false);
		}

        float ratio = UIDatabaseScript.GetSensitivityRatio();
        sensitivity.rawValue = ratio;

        // The stored ratio is also pushed to the camera so that it matches the slider.
        Camera.main.SendMessage("SetSensitivityRatio", ratio);
    }

    void InitSound()
    {
        // A stored status of 0 shows sound[1]; any other value shows sound[0]. ToggleSound keeps
        // the same mapping, and music works the same way.
        if (UIDatabaseScript.getSoundStatus() == 0)
        {
            sound[0].SetActiveRecursively(false);
            sound[1].SetActiveRecursively(true);
        }
        else
        {
            sound[0].SetActiveRecursively(true);
            sound[1].SetActiveRecursively(false);
        }
    }
	
	void InitMusic()
    {
        if (UIDatabaseScript.getMusicStatus() == 0)
        {
            music[0].SetActiveRecursively(false);
            music[1].SetActiveRecursively(true);
        }
        else
        {
            music[0].SetActiveRecursively(true);
            music[1].SetActiveRecursively(false);
        }
    }
	
	void InitQuality()
    {
        foreach(GameObject obj in this.quality)
        {
            obj.SetActiveRecursively(false);
        }

        qualityLevel = UIDatabaseScript.getQuality();
        // -1 from the store falls back to GameQualityManager's current level.
        if (qualityLevel == -1)
        {
            qualityLevel = GameQualityManager.Instance().CurQuality();
        }
		
        // Only levels 0 to 2 have icons; any other value logs an error and leaves every quality
        // icon hidden.
        switch(qualityLevel)
        {
            case 0:
                quality[0].SetActiveRecursively(true);
                break;
            case 1:
                quality[1].SetActiveRecursively(true);
                break;
            case 2:
                quality[2].SetActiveRecursively(true);
                break;
            default:
                Debug.LogError("qulity not set!");
                break;
        }
    }

    void InitFullScreen()
    {
        if (Screen.fullScreen)
        {
            fullScreen[0].active = false;
            fullScreen[1].active = true;
        }
        else
        {
            fullScreen[0].active = true;
            fullScreen[1].active = false;
        }
    }

    void Quit()
    {
        quit.target.spriteName = quit.normalSprite;

        MessageCenter.Instance().QuitWarning();
    }

    void Resume()
    {
        this.resume.target.spriteName = resume.normalSprite;

        MessageCenter.Instance().Resume();
    }

    void ToggleSound()
    {
        if (UIDatabaseScript.getSoundStatus() == 0)
        {
            UIDatabaseScript.setSoundStatus(1);
            sound[0].SetActiveRecursively(true);
            sound[1].SetActiveRecursively(false);
        }
        else
        {
            UIDatabaseScript.setSoundStatus(0);
            sound[0].SetActiveRecursively(false);
            sound[1].SetActiveRecursively(true);
        }
    }

    void ToggleMusic()
    {
        if (UIDatabaseScript.getMusicStatus() == 0)
        {
            UIDatabaseScript.setMusicStatus(1);
            music[0].SetActiveRecursively(true);
            music[1].SetActiveRecursively(false);
        }
        else
        {
            UIDatabaseScript.setMusicStatus(0);
            music[0].SetActiveRecursively(false);
            music[1].SetActiveRecursively(true);
        }
    }
	
	void ToggleQuality()
	{
        // Cycles 0, 1, 2, 0, so from 2 it wraps to 0. The level is applied and stored, then
        // InitQuality redraws the icons from the stored value.
        qualityLevel ++;
        if(qualityLevel>2)
        {
            qualityLevel = 0;
        }

        GameQualityManager.Instance().SwitchQualityLevel(qualityLevel);
        UIDatabaseScript.setQuality(qualityLevel);

        InitQuality();
	}

    void ToggleFullScreen()
    {
        // Leaving full screen sets Screen.fullScreen directly. Entering it goes through
        // GameQualityManager.FullScreen, and the hint label stays hidden until Update re-enables
        // it.
        if (Screen.fullScreen)
        {
            Screen.fullScreen = false;
            fullScreen[0].active = true;
            fullScreen[1].active = false;
        }
        else
        {
            fullScreen[0].active = false;
            fullScreen[1].active = true;
            GameQualityManager.Instance().FullScreen();
            closeHint = true;
            hint.enabled = false;
        }
    }

    void OnSliderChange()
    {
        float ratio = sensitivity.rawValue;
        // A raw value of exactly 1.0 is stored and sent as 0.99, so the camera never receives 1.
        if (ratio == 1.0f)
        {
            ratio = 0.99f;
        }

        UIDatabaseScript.SetSensitivityRatio(ratio);
        Camera.main.SendMessage("SetSensitivityRatio", ratio);
    }
}
