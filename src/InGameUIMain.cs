/*
 * Switches between the game's UI screens and forwards gameplay calls to the HUD script. Awake
 * caches the screen components, hides the prompt, marks the mission as not yet started and enters
 * the in-game state. SwitchUIStatus turns every screen off and sets input for menus, then
 * re-enables only the chosen screen; the in-game state is the one that restores game input. Hints
 * are timed with real time, so they expire even while Time.timeScale is 0, and dismissing the
 * first hint starts the mission through MessageCenter.
 */
using UnityEngine;

public class InGameUIMain : MonoBehaviour
{
    public enum UI_STATUS
    {
        UI_READY = 0,
        UI_INGAME,
        UI_LOSS,
        UI_PAUSE,
        UI_WAVE,
        UI_WIN,
        UI_WARNING,
        UI_NONE
    }

    public GameObject InGameUI;
    public GameObject LossUI;
    public GameObject PauseUI;
    public GameObject WaveUI;
    public GameObject WinUI;
    public GameObject QuitWaringUI;
    public Timer timer;
    public Prompt prompt;

    public SoundSource promptAppearAudio;
    public SoundSource promptDisappearAudio;

    public AchievementUI achievementUI;

    /// <summary>
    /// Last value passed to SwitchUIStatus; GetUIStatus returns it.
    /// </summary>
    private UI_STATUS uiStatus;
    private LossUI ptrLossUI;
    private WaveUI ptrWaveUI;
    private WinUI ptrWinUI;
    private PauseUI ptrPauseUI;
    private InGameUI inGameScript;

    private bool activeTimer;
    private bool activeHint;
    /// <summary>
    /// Real time at which the current hint appeared; Update hides the hint once hintWaitTime
    /// seconds have passed since then.
    /// </summary>
    private float showHintTime;
    private float hintWaitTime;
    private float hintTimer;

    private void Awake()
    {
        inGameScript = InGameUI.GetComponent<InGameUI>();
        ptrLossUI = LossUI.GetComponent<LossUI>();
        ptrWaveUI = WaveUI.GetComponent<WaveUI>();
        ptrWinUI = WinUI.GetComponent<WinUI>();
        ptrPauseUI = PauseUI.GetComponent<PauseUI>();

        prompt.gameObject.SetActiveRecursively(false);

        // ShowHint and HideHint read this flag. It stays true until the first hint is dismissed,
        // which then calls MissionStart.
        MessageCenter.Instance().OrginStart = true;
        timer.Hide();

        achievementUI.Init();

        SwitchUIStatus(UI_STATUS.UI_INGAME);
    }

    private void Start()
    {
        // Sent in Start rather than Awake, so it runs after every Awake in the scene.
        Camera.main.SendMessage("InitPos");
    }

    private void Update()
    {
        // realtimeSinceStartup ignores timeScale, so a hint closes on time even while the game is
        // paused.
        if (activeHint && Time.realtimeSinceStartup > (showHintTime + hintWaitTime))
        {
            HideHint();
        }
    }

    void disableAllUI()
    {
        InGameUI.SetActiveRecursively(false);
        LossUI.SetActiveRecursively(false);
        PauseUI.SetActiveRecursively(false);
        WaveUI.SetActiveRecursively(false);
        WinUI.SetActiveRecursively(false);
        QuitWaringUI.SetActiveRecursively(false);
    }

    /// <summary>
    /// Every state first gets menu input: game input off, mouse on and aim circle hidden; only
    /// UI_INGAME reverses this. UI_WAVE leaves the timer as it was, and UI_NONE leaves every screen
    /// off.
    /// </summary>
    public void SwitchUIStatus(UI_STATUS pUIStatus)
    {
        disableAllUI();

        uiStatus = pUIStatus;

        // Hack:it should not be here
        GameInput.Instance().Enable = false;
        GameInput.Instance().EnableMouse = true;
        Camera.main.SendMessage("HideAimCircle");

        switch (uiStatus)
        {
            case UI_STATUS.UI_INGAME:
                // Hack:it should not be here
                GameInput.Instance().Enable = true;
                GameInput.Instance().EnableMouse = false;
                Camera.main.SendMessage("ShowAimCircle");
                InGameUI.SetActiveRecursively(true);
                // InGameUI.Init is private, so it is reached by message once the HUD has been
                // activated.
                InGameUI.SendMessage("Init");
                timer.Show();
                break;
            case UI_STATUS.UI_LOSS:
                LossUI.SetActiveRecursively(true);
                timer.Hide();
                break;
            case UI_STATUS.UI_PAUSE:
                PauseUI.SetActiveRecursively(true);
                timer.Hide();
                break;
            case UI_STATUS.UI_WARNING:
                QuitWaringUI.SetActiveRecursively(true);
                timer.Hide();
                break;
            case UI_STATUS.UI_WAVE:
                WaveUI.SetActiveRecursively(true);
                break;
            case UI_STATUS.UI_WIN:
                WinUI.SetActiveRecursively(true);
                timer.Hide();
                break;
            case UI_STATUS.UI_NONE:
                break;
        }
    }

    public void InitTimer(int seconds)
    {
        // Stopping first discards any countdown already running before the new length is set.
        timer.Stop();
        timer.Init(seconds);
    }

    public void StopTimer()
    {
        timer.Stop();
    }

    public void SetHp(float percent)
    {
        inGameScript.SetHPBar(percent);
    }

    public void SetAp(float percent)
    {
        inGameScript.SetAPBar(percent);
    }

    public void UpdateRemoveBombProgress(float ratio)
    {
        inGameScript.UpdateRemoveBombProgress(ratio);
    }

    public void UpdateEnemyHPProgress(float ratio, Vector3 pos)
    {
        inGameScript.UpdateEnemyHPProgress(ratio, pos);
    }

    public void RemoveTimeBomb()
    {
        inGameScript.RemoveTimeBomb();
    }

    public void HeadShoot()
    {
        inGameScript.HeadShoot();
    }

    public void ScreenBloodBG()
    {
        inGameScript.ScreenBloodBG();
    }

    public void ScreenBloodRight()
    {
        inGameScript.ScreenBloodRight();
    }

    public void ScreenBloodLeft()
    {
        inGameScript.ScreenBloodLeft();
    }

    public void UpdateGrenade(int num)
    {
        inGameScript.UpdateGrenade(num);
    }

    public void UpdateEquipWeaponUI(int index)
    {
        inGameScript.UpdateEquipWeaponUI(index);
    }

    public void UpdateUnequipWeaponUI(int index)
    {
        inGameScript.UpdateUnequipWeaponUI(index);
    }

    // Heat wave and bullet time notice
    public void StartHeatWave()
    {
        inGameScript.StartHeatWave();
    }

    public void EndHeatWave()
    {
        inGameScript.EndHeatWave();
    }

    public void ShowBulletTimeNotice(bool b)
    {
        inGameScript.ShowBulletTimeNotice(b);
    }

    public void UpdateBulletNum(int num)
    {
        inGameScript.UpdateBulletNum(num);
    }

    // new prompt
    public void ShowHint(string content)
    {
        activeHint = true;
        showHintTime = Time.realtimeSinceStartup;
        // Integer division: a 45-character hint gives 45 / 20 = 2, plus 3, so it stays for 5
        // seconds; any hint under 20 characters stays 3 seconds.
        hintWaitTime = content.Length / 20 + 3;

        // Input stays off for a non-empty hint. HideHint does not turn it back on, so that is left
        // to another call such as SwitchUIStatus(UI_INGAME).
        GameInput.Instance().Enable = false;
        GameInput.Instance().EnableMouse = false;
        Camera.main.SendMessage("HideAimCircle");
        // An empty hint closes any current one at once and gives control back.
        if (content == string.Empty)
        {
            // activeHint was just set, so HideHint runs fully here, including the one-time mission
            // start.
            HideHint();
            GameInput.Instance().Enable = true;
            GameInput.Instance().EnableMouse = false;
            Camera.main.SendMessage("ShowAimCircle");
        }
        else
        {
            prompt.gameObject.SetActiveRecursively(true);
            prompt.gameObject.animation.Play("PromptAppear");
            prompt.Init(content, MessageCenter.Instance().OrginStart);
            promptAppearAudio.Play();
            inGameScript.HideEnemyHPProgress(true);
        }
    }

    /// <summary>
    /// Does nothing unless a hint is active. It resets Time.timeScale to 1, plays the disappear
    /// animation and sound, starts the mission the first time, and lets the enemy bar show again.
    /// </summary>
    public void HideHint()
    {
        if (!activeHint)
        {
            return;
        }

        activeHint = false;
        Time.timeScale = 1;
        prompt.gameObject.animation.Play("PromptDisAppear");
        promptDisappearAudio.Play();

        // Clearing the flag right after MissionStart keeps it from being called again on later
        // hints.
        if (MessageCenter.Instance().OrginStart)
        {
            MessageCenter.Instance().MissionStart();
            MessageCenter.Instance().OrginStart = false;
        }

        inGameScript.HideEnemyHPProgress(false);
    }

    public void UpdateMissionState(string name, int complete, int total)
    {
        inGameScript.UpdateMissionState(name, complete, total);
    }

    public void ResetMissionState()
    {
        inGameScript.ResetMissionState();
    }

    public void EarnMoney(float num)
    {
        inGameScript.EarnMoney(num);
    }

    public void GetHPBag()
    {
        inGameScript.GetHPBag();
    }

    public void AtkUp()
    {
        inGameScript.AtkUp();
    }

    public void GetShield()
    {
        inGameScript.GetShield();
    }

    public void NoticeAppear(int index)
    {
        achievementUI.NoticeAppear(index);
    }

    // game over
    public void InitLossUI()
    {
        ptrLossUI.Init();
    }

    public void InitWaveUI(int waveNum)
    {
        ptrWaveUI.Init(waveNum);
    }

    public void InitWinUI()
    {
        ptrWinUI.Init();
    }

    public void InitPauseUI()
    {
        ptrPauseUI.Init();
    }

    // Query
    public UI_STATUS GetUIStatus()
    {
        return uiStatus;
    }

    private void LoadZaldeVex()
    {
        Application.OpenURL("http://www.gameportal.example/");
    }
}
