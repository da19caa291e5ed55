using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Level flow and HUD (issue 9) and the level scenes (issue 5): the host's levels played on typed keys, clicks and
// mouse moves, as a player gives them; a fight turns the view to the nearest enemy's head and holds fire.
public class LevelFlowTests : GameTest
{
    float mouseX, mouseY;

    // A player reaches a level only through the menus, and Quit and Continue empty the message centre's battle
    // lists (ClearBattle); a test that loads levels one after another empties them as those do.
    new void Load(string scene, float seconds = 0.1f)
    {
        foreach (var list in new[] { "enemies", "bullets", "explos" })
            ((IList)typeof(MessageCenter).GetField(list, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MessageCenter.Instance())).Clear();
        base.Load(scene, seconds);
    }

    static MessageCenter Center { get { return MessageCenter.Instance(); } }
    static Transform Me { get { return Center.GetPlayer().transform; } }
    static InGameUIMain.UI_STATUS Status { get { return Center.GetUIStatus(); } }

    // The text of a shown label under the interface's anchor, "" if it is hidden.
    static string Text(string path)
    {
        var go = GameObject.Find("InGameUI/Camera/Anchor/" + path);
        var label = go == null ? null : go.GetComponent<UILabel>();
        return label == null || !label.enabled ? "" : label.text;
    }

    static bool Shown(string path)
    {
        return GameObject.Find("InGameUI/Camera/Anchor/" + path) != null;
    }

    static string[] MissionRows()
    {
        return UnityEngine.Object.FindObjectsOfType(typeof(UILabel)).Cast<UILabel>()
            .Where(l => l.transform.parent.name == "MissionRow(Clone)").Select(l => l.text).ToArray();
    }

    static Enemy[] Enemies()
    {
        return UnityEngine.Object.FindObjectsOfType(typeof(Enemy)).Cast<Enemy>().Where(e => !e.IsDead()).ToArray();
    }

    // Turns the view toward a point with typed mouse moves (one frame each, up to 3.2 degrees either way); the
    // camera swings round the player as it turns, so a second pass sets the last degree.
    void Face(Vector3 target)
    {
        for (int pass = 0; pass < 2; pass++)
        {
            var cam = Camera.main.transform;
            var to = target - cam.position;
            float yaw = (float)(Math.Atan2(to.x, to.z) - Math.Atan2(cam.forward.x, cam.forward.z)) * 57.29578f;
            float pitch = (float)(Math.Atan2(to.y, Math.Sqrt(to.x * to.x + to.z * to.z)) - Math.Asin(cam.forward.y)) * 57.29578f;
            float x = (((yaw % 360) + 540) % 360 - 180) / 3.2f, y = pitch / 3.2f;
            while (Math.Abs(x) > 0.05f || Math.Abs(y) > 0.05f)
            {
                float dx = Mathf.Clamp(x, -1, 1), dy = Mathf.Clamp(y, -1, 1);
                mouseX += dx;
                mouseY += dy;
                Type("mouse " + mouseX + " " + mouseY);
                x -= dx;
                y -= dy;
            }
        }
    }

    // Fire held, the view on the nearest enemy's head, until the condition holds (or 'seconds' of play pass).
    void Fight(Func<bool> until, float seconds)
    {
        Type("hold Mouse0");
        for (float t = 0; t < seconds && !until(); t += 0.1f)
        {
            var enemy = Enemies().OrderBy(e => Vector3.Distance(e.transform.position, Me.position)).FirstOrDefault();
            if (enemy != null) Face(enemy.transform.Find("Head").position);
            Type("wait 0.1");
        }
        Type("release Mouse0");
    }

    void WaitFor(InGameUIMain.UI_STATUS status, float seconds)
    {
        for (float t = 0; t < seconds && Status != status; t += 0.5f) Type("wait 0.5");
        Assert.Equal(status, Status);
    }

    void WalkTo(Vector3 target, float near = 3)
    {
        Type("hold W");
        for (int i = 0; i < 300 && Vector3.Distance(Me.position, target) > near; i++)
        {
            Face(target);
            Type("wait 0.1");
        }
        Type("release W");
    }

    [Fact]
    public void ALevelStartsFrozenOnItsFirstHintUntilSpaceOrTheHintsTimeout()
    {
        Load("Map(2)");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("Clear the crossroads: kill all enemies.", Text("Prompt/Text"));
        Assert.InRange(Me.position.y, -0.5f, 1f);
        Assert.Equal(new Vector3(0, 0, -200), new Vector3(Me.position.x, 0, Me.position.z));
        Assert.Equal(8, Center.GetMaxEnemyNum());
        Assert.False(Center.WaveMode);
        Assert.Equal("5", Text("InGame/Grenade/GrenadeNum"));
        Type("wait 1");
        Assert.Empty(Enemies());

        // Space: the hint goes, time runs, and the missions and the spawner started by Direct begin.
        Type("key Space", "wait 0.5");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown("Prompt"));
        Assert.Equal(InGameUIMain.UI_STATUS.UI_INGAME, Status);
        Assert.Equal("CloseSoldier", Assert.Single(Enemies()).name);

        // Left alone, Map(6)'s hint (24 characters: 3 + 1 s of real time) closes itself and starts the 60 s timer.
        Load("Map(6)");
        Type("wait 3.5");
        Assert.Equal("Hold out for 60 seconds.", Text("Prompt/Text"));
        Assert.Equal("", Text("Timer/Time"));
        Type("wait 1");
        Assert.False(Shown("Prompt"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("1:00", Text("Timer/Time"));
        Assert.Empty(Errors());
    }

    [Fact]
    public void SpawnersStartByDirectOrOnEnteringTheirSenceWithinTheEnemyCap()
    {
        // Map(9): the patrol (Direct) comes at the mission start and walks its route; the gunner of the fixed point
        // waits until the player enters its sence; the order point's sence, far off, is never entered.
        Load("Map(9)");
        Type("key Space", "wait 0.5");
        var patrol = Assert.Single(Enemies());
        Assert.Equal("CloseSoldier", patrol.name);
        Assert.False(Find<SpawnPointFixed>("SpawnPointFixed").IsCompleted());
        Type("wait 2");
        Assert.True(patrol.transform.position.x > -75, "the patrol walks toward its next point");
        WalkTo(new Vector3(0, 0, -60), 12);
        Assert.True(Find<SpawnPointFixed>("SpawnPointFixed").IsCompleted());
        Assert.Contains("GrenadeSoldier", Enemies().Select(e => e.name));
        Assert.False(Find<SpawnPointOrder>("SpawnPointOrder").IsCompleted());

        // Map(12): two random points (Direct) hold 13 enemies; no more than the cap of 8 are in the scene at once.
        Load("Map(12)");
        Type("key Space");
        var counts = new List<int>();
        for (int i = 0; i < 15; i++)
        {
            Type("wait 1");
            counts.Add(Center.GetCurEnemyNum());
        }
        Assert.Equal(8, counts.Max());
        Assert.All(UnityEngine.Object.FindObjectsOfType(typeof(SpawnPointRandom)).Cast<SpawnPoint>(), sp => Assert.False(sp.IsCompleted()));
        Assert.Empty(Errors());
    }

    // Fights through the waves, noting each banner shown between them and the mission row after it.
    List<string> PlayWaves(Func<bool> until, float seconds)
    {
        var seen = new List<string>();
        Fight(() =>
        {
            string note = Status == InGameUIMain.UI_STATUS.UI_WAVE ? Text("Wave/Title") : string.Join(",", MissionRows());
            if (note != "" && (seen.Count == 0 || seen[seen.Count - 1] != note)) seen.Add(note);
            return until();
        }, seconds);
        return seen;
    }

    [Fact]
    public void WavesComeOneAfterAnotherWithTheBannerBetweenAndTheLastWinsTheLevel()
    {
        // Map(7): three finite waves; the banner names the wave just cleared, the mission row the one to come.
        Load("Map(7)");
        Type("key Space");
        Assert.True(Center.WaveMode);
        Assert.Equal(new[] { "GunSoldier", "GunSoldier" }, Enemies().Select(e => e.name));
        var seen = PlayWaves(() => Status == InGameUIMain.UI_STATUS.UI_WIN || Status == InGameUIMain.UI_STATUS.UI_LOSS, 150);
        Assert.Equal(InGameUIMain.UI_STATUS.UI_WIN, Status);
        Assert.Equal(new[] { "1/3", "Wave 1 cleared", "2/3", "Wave 2 cleared", "3/3", "Wave 3 cleared" }, seen.Take(6));

        // Map(11): endless; after its five waves the level rises: the count goes on at 6 and each enemy has 150 more HP.
        Load("Map(11)");
        Type("key Space");
        seen = PlayWaves(() => MissionRows().FirstOrDefault() == "6" && Enemies().Length > 0 || Status == InGameUIMain.UI_STATUS.UI_LOSS, 200);
        Assert.Equal(new[] { "1", "Wave 1 cleared", "2", "Wave 2 cleared", "3", "Wave 3 cleared", "4", "Wave 4 cleared", "5", "Wave 5 cleared", "6" }, seen);
        Assert.Equal(250f, Enemies()[0].HP);
        Assert.Empty(Errors());
    }

    [Fact]
    public void MissionStepsCompleteInTurnAndTheLastWinsTheLevel()
    {
        // Map(9): reach the bridge (EnterDestination), defuse the bomb (RemoveTimeBomb), clear the area (KillAllEnemy).
        Load("Map(9)");
        Type("key Space");
        Assert.Null(GameObject.Find("TimeBomb"));
        WalkTo(new Vector3(0, 0, -60), 12);
        Type("wait 0.5");
        Assert.Equal("Defuse the bomb.", Text("Prompt/Text"));
        Assert.False(Shown("Destination"));
        Assert.Equal(new[] { "0/1" }, MissionRows());
        Type("key Space");
        Fight(() => Enemies().Length == 0, 30);
        // Near the bomb the order point's gunners come (its sence): clear them, then stand on the bomb for 3 s.
        var bomb = Find<TimeBomb>("TimeBomb").transform.position;
        WalkTo(bomb, 20);
        Fight(() => Enemies().Length == 0, 30);
        WalkTo(bomb);
        Fight(() => Shown("InGame/BombRemoved/Flash"), 30);
        // The area is clear already: the last step's hint shows and the level is won.
        Assert.Equal("Clear the area.", Text("Prompt/Text"));
        Type("key Space");
        WaitFor(InGameUIMain.UI_STATUS.UI_WIN, 8);
        Assert.Empty(Errors());
    }

    [Fact]
    public void TimedMissionsEndWithTheirTimerSurvivalWinsAndKillInTimeKillsThePlayerOnce()
    {
        // Map(6): holding out until the 60 s timer ends wins.
        Load("Map(6)");
        Type("key Space");
        Fight(() => Status != InGameUIMain.UI_STATUS.UI_INGAME, 70);
        Assert.InRange(Time.time, 60, 64);
        Assert.False(Center.GetPlayer().IsDead());
        WaitFor(InGameUIMain.UI_STATUS.UI_WIN, 8);

        // Map(5): the player runs from the axemen instead of killing them; at 0:00 the time-up counts as his death
        // and the level is lost, once: when the axemen then reach him, the loss screen stays.
        Load("Map(5)");
        Type("key Space");
        foreach (var run in new[] { "S 8", "D 17", "W 26", "A 26", "S 14" })
        {
            var keyAndSeconds = run.Split(' ');
            Type("hold " + keyAndSeconds[0], "wait " + keyAndSeconds[1], "release " + keyAndSeconds[0]);
        }
        Assert.Equal("0:00", Text("Timer/Time"));
        WaitFor(InGameUIMain.UI_STATUS.UI_LOSS, 6);
        Assert.Equal("Mission failed", Text("Loss/Title"));
        for (int i = 0; i < 30; i++)
        {
            Type("wait 0.5");
            Assert.Equal(InGameUIMain.UI_STATUS.UI_LOSS, Status);
        }
        Assert.True(Center.GetPlayer().IsDead());
        Assert.Empty(Errors());
    }

    [Fact]
    public void AWinShowsTheScoreSavesItAndOpensTheNextLevel()
    {
        // From the level select, as a player enters Map(2) (level 1); the menu's statics as at a first start.
        HowToPlayManagerScript.firstEnterGame = SelectWaveScript.firstEnterGame = true;
        SelectWaveScript.enterLevel = SelectWaveScript.gameFailed = false;
        Load("MainMenu");
        Assert.False(UIDatabaseScript.getLevelUnlockStatus(2));
        Type("click MapTab", "click WaveSelect/Waves/wavesButton_1/Enter", "wait 5");
        Assert.Equal("Map(2)", Application.loadedLevelName);
        Type("key Space");
        Fight(() => DataCollector.Instance().GetKillEmyNum() == 3, 40);
        WalkTo(new Vector3(0, 0, -110));
        Fight(() => Status != InGameUIMain.UI_STATUS.UI_INGAME, 40);
        WaitFor(InGameUIMain.UI_STATUS.UI_WIN, 8);
        Type("wait 0.5");
        var data = DataCollector.Instance();
        int kills = data.GetKillEmyNum(), headShots = data.GetHeadShotNum(), score = 100 * kills + 100 * headShots;
        Assert.Equal(4, kills);
        Assert.Equal("Mission complete!", Text("Win/Title"));
        Assert.Equal(kills.ToString(), Text("Win/KillNum"));
        Assert.Equal(headShots.ToString(), Text("Win/HeadShotNum"));
        Assert.Equal(data.GetCoinNum().ToString(), Text("Win/CoinNum"));
        // The head-shot bonus (10 a head shot on this level) is paid on top of the cash picked up.
        Assert.Equal((10 * headShots).ToString(), Text("Win/HeadShotBonus"));
        Assert.Equal((data.GetCash() - 10 * headShots).ToString(), Text("Win/Cash"));
        Assert.Equal(score.ToString(), Text("Win/TotalScore"));
        Assert.Equal(data.GetCash().ToString(), Text("Win/TotalMoney"));
        Assert.Equal(score, PlayerPrefsX.GetIntArray("highScore")[1]);
        Assert.Equal(1, PlayerPrefsX.GetIntArray("missionComplete")[1]);

        // Continue: back to the menu through Loading, the money saved and the next level open.
        Type("click Win/Continue", "wait 5");
        Assert.Contains("Loaded scene Loading", Logs);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(2500 + data.GetCash(), PlayerPrefs.GetFloat("currentMoney"));
        Assert.True(UIDatabaseScript.getLevelUnlockStatus(2));
        Assert.Empty(Errors());
    }

    [Fact]
    public void ALossOffersRetryThatResetsTheLevelAndQuitThatLeavesThroughLoading()
    {
        // Map(2): the player blows up the near oil barrel, fires at the ground, then stands until the soldiers kill him.
        Load("Map(2)");
        var barrel = UnityEngine.Object.FindObjectsOfType(typeof(Explosive)).Cast<Explosive>().First(e => e.transform.position.z == -120);
        Type("key Space", "wait 1");
        Face(barrel.transform.position + Vector3.up * 4);
        Type("hold Mouse0", "wait 1");
        Face(Me.position + Me.forward * 30);
        Type("wait 0.5", "release Mouse0");
        Assert.False(barrel.collider.enabled);
        Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType(typeof(Decal)));
        WaitFor(InGameUIMain.UI_STATUS.UI_LOSS, 60);
        Type("wait 0.5");
        var data = DataCollector.Instance();
        Assert.Equal("Mission failed", Text("Loss/Title"));
        Assert.Equal(data.GetKillEmyNum().ToString(), Text("Loss/KillNum"));
        Assert.Equal((100 * data.GetKillEmyNum() + 100 * data.GetHeadShotNum()).ToString(), Text("Loss/TotalScore"));

        // Retry: the player back at the start with full health, the barrel whole, the enemies, the pickups and the
        // bullet marks gone, the kill count reset; the level's hint again, and Space starts the spawners anew.
        Type("click Loss/Retry");
        Assert.Equal(InGameUIMain.UI_STATUS.UI_INGAME, Status);
        Assert.False(Center.GetPlayer().IsDead());
        Assert.Equal(new Vector3(0, 0, -200), new Vector3(Me.position.x, 0, Me.position.z));
        Assert.Equal(1f, Find<UISlider>("InGame/HP").sliderValue);
        Assert.True(barrel.collider.enabled && barrel.renderer.enabled);
        Assert.Empty(Enemies());
        Assert.Empty(UnityEngine.Object.FindObjectsOfType(typeof(Item)));
        Assert.Empty(UnityEngine.Object.FindObjectsOfType(typeof(Decal)));
        Assert.Equal(0, data.GetKillEmyNum());
        Assert.Equal("Clear the crossroads: kill all enemies.", Text("Prompt/Text"));
        Type("key Space", "wait 0.5");
        Assert.Equal("CloseSoldier", Assert.Single(Enemies()).name);

        // Lost again, Quit goes back to the menu through Loading.
        WaitFor(InGameUIMain.UI_STATUS.UI_LOSS, 60);
        Type("click Loss/Quit", "wait 5");
        Assert.Contains("Loaded scene Loading", Logs);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Empty(Errors());
    }

    [Fact]
    public void AfterRetryTheSpawnersSpawnAgainAndOnlyTheKillsWinTheLevel()
    {
        // Map(3): the player reaches the square, so that every spawner has done its part, and dies there.
        Load("Map(3)");
        Type("key Space");
        WalkTo(new Vector3(0, 0, -100));
        Type("key Space");
        WaitFor(InGameUIMain.UI_STATUS.UI_LOSS, 90);
        Type("click Loss/Retry", "key Space");
        WalkTo(new Vector3(0, 0, -100));
        Type("key Space", "wait 4");
        Assert.Equal(InGameUIMain.UI_STATUS.UI_INGAME, Status);
        Assert.Equal(0, PlayerPrefsX.GetIntArray("missionComplete")[0]);
        // The patrol's route points stay done: the kills alone win.
        Fight(() => Status != InGameUIMain.UI_STATUS.UI_INGAME, 60);
        WaitFor(InGameUIMain.UI_STATUS.UI_WIN, 8);
        Type("wait 0.5");
        Assert.Equal("4", Text("Win/KillNum"));
        Assert.Empty(Errors());
    }

    [Fact]
    public void RetryInTheEndlessWavesShowsTheHintThenWaveOneAlone()
    {
        // The player clears wave 1, then stands until wave 2's soldiers kill him.
        Load("Map(11)");
        Type("key Space");
        Fight(() => Status == InGameUIMain.UI_STATUS.UI_WAVE, 40);
        WaitFor(InGameUIMain.UI_STATUS.UI_LOSS, 150);
        Type("click Loss/Retry", "wait 0.5");
        Assert.Equal(InGameUIMain.UI_STATUS.UI_INGAME, Status);
        Assert.Equal("Survive the endless waves.", Text("Prompt/Text"));
        Type("key Space", "wait 3");
        Assert.Equal(new[] { "1" }, MissionRows());
        Assert.Equal("GunSoldier", Assert.Single(Enemies()).name);
        Assert.Empty(Errors());
    }

    [Fact]
    public void TabPausesWithSettingsThatAreSavedAndResumesOrQuitsAfterAWarning()
    {
        Load("Map(2)");
        Type("key Space", "wait 1", "key Tab");
        Assert.Equal(InGameUIMain.UI_STATUS.UI_PAUSE, Status);
        Assert.Equal(0f, Time.timeScale);
        float time = Time.time;
        Type("wait 1");
        Assert.Equal(time, Time.time);
        Assert.Equal("Paused", Text("Pause/Title"));
        Assert.Equal("2500", Text("Pause/Money"));
        Assert.Equal("Clear the crossroads: kill all enemies.", Text("Pause/Hint"));
        // The logo on the pause panel prints its link.
        Type("click Pause/Logo");
        Assert.Contains("ExternalCall: AGame()", Logs);

        // The sensitivity slider (x 512..712 on screen), pressed at 0.8 of its length, sends OnSliderChange to the
        // panel: the ratio is saved and the camera aims at 80 + 160 * 0.8 degrees a second.
        Type("mouse 672 384", "key Mouse0");
        Assert.Equal(0.8f, Find<UISlider>("Pause/Sensitivity").sliderValue, 3);
        Assert.Equal(0.8f, PlayerPrefs.GetFloat("sensitivityRatio"), 3);
        var speed = typeof(ShooterGameCamera).GetField("horizontalAimingSpeed", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        Assert.Equal(208f, (float)speed.GetValue(Camera.main.GetComponent<ShooterGameCamera>()), 2);

        // Sound, music, quality (the next of three) and full screen switch and are saved.
        Assert.True(Shown("Pause/Sound/On") && Shown("Pause/Music/On") && Shown("Pause/FullScreen/Window"));
        int quality = QualitySettings.GetQualityLevel();
        Type("click Pause/Sound", "click Pause/Music", "click Pause/Quality", "click Pause/FullScreen");
        Assert.True(Shown("Pause/Sound/Off") && Shown("Pause/Music/Off") && Shown("Pause/FullScreen/Full"));
        Assert.Equal(0, PlayerPrefs.GetInt("SoundLevel"));
        Assert.Equal(0, PlayerPrefs.GetInt("MusicLevel"));
        Assert.Equal((quality + 1) % 3, PlayerPrefs.GetInt("GameQuality"));
        Assert.True(Screen.fullScreen);

        // Resume by Tab or by the button; Quit asks first: No goes back to the game, Yes leaves through Loading.
        Type("key Tab");
        Assert.Equal(InGameUIMain.UI_STATUS.UI_INGAME, Status);
        Assert.Equal(1f, Time.timeScale);
        Type("key Tab", "click Pause/Resume");
        Assert.Equal(InGameUIMain.UI_STATUS.UI_INGAME, Status);
        Assert.Equal(1f, Time.timeScale);
        Type("key Tab", "click Pause/Quit");
        Assert.Equal(InGameUIMain.UI_STATUS.UI_WARNING, Status);
        Assert.Equal("Leave the battle?", Text("QuitWarning/Title"));
        Type("click QuitWarning/No");
        Assert.Equal(InGameUIMain.UI_STATUS.UI_INGAME, Status);
        Assert.Equal(1f, Time.timeScale);
        // Quitting in bullet time, before the store tutorial is done (the way on is Continue's), ends it.
        Center.SetPlayerAPRatio(1);
        Type("key E", "wait 1");
        Assert.True(Center.IsBulletTime());
        Type("key Tab", "click Pause/Quit", "click QuitWarning/Yes", "wait 5");
        Assert.Contains("Loaded scene Loading", Logs);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.False(Center.IsBulletTime());
        Assert.Equal(0f, Player.baseAttack);
        Assert.Empty(Errors());
    }

    [Fact]
    public void TheHudFollowsHealthAmmoWeaponsGrenadesKillsPickupsAndTheRadar()
    {
        Load("Map(2)");
        Type("key Space", "wait 0.5");
        Assert.Equal(1f, Find<UISlider>("InGame/HP").sliderValue);
        Assert.Equal(0f, Find<UISlider>("InGame/BulletTime").sliderValue);
        Assert.True(Shown("InGame/WeaponEquiped/MP9") && Shown("InGame/WeaponSpare/HandGun"));
        Assert.Equal("30", Text("InGame/Ammo/BulletNum"));
        Assert.True(Shown("InGame/Ammo/Magazine") && !Shown("InGame/Ammo/Infinite"));
        Assert.True(Shown("InGame/Radar/EnemyDot(Clone)"));

        // Q: the hand gun, with endless rounds; Q again: back to the MP9.
        Type("key Q", "wait 1");
        Assert.True(Shown("InGame/WeaponEquiped/HandGun") && Shown("InGame/WeaponSpare/MP9"));
        Assert.True(Shown("InGame/Ammo/Infinite") && !Shown("InGame/Ammo/Magazine"));
        Assert.Equal("", Text("InGame/Ammo/BulletNum"));
        Type("key Q", "wait 1");
        Assert.True(Shown("InGame/WeaponEquiped/MP9"));

        // The first soldier's blows lower the health bar; kills show the combo count and fill the bullet-time bar,
        // head shots flash; a coin they drop (15 each here), picked up, shows the money notice.
        for (int i = 0; i < 30 && Find<UISlider>("InGame/HP").sliderValue == 1; i++) Type("wait 0.5");
        Assert.InRange(Find<UISlider>("InGame/HP").sliderValue, 0.5f, 0.99f);
        Fight(() => DataCollector.Instance().GetKillEmyNum() == 2, 30);
        Assert.Equal("2 kills", Text("InGame/Combo"));
        Assert.True(DataCollector.Instance().GetHeadShotNum() > 0, "aimed at the heads");
        Assert.True(Shown("InGame/HeadShot/Flash"));
        Assert.True(Find<UISlider>("InGame/BulletTime").sliderValue > 0);
        Fight(() => DataCollector.Instance().GetKillEmyNum() == 3, 30);
        var coin = (Money)UnityEngine.Object.FindObjectOfType(typeof(Money));
        WalkTo(coin.transform.position, 5);
        Type("wait 0.5");
        Assert.Equal("+15", Text("InGame/MoneyNotices/MoneyNotice(Clone)/Number"));
        Assert.Equal(15f * DataCollector.Instance().GetCoinNum(), DataCollector.Instance().GetCash());

        // Space throws a grenade: one fewer, saved; the health pack heals, with its notice.
        Type("key Space", "wait 1.5");
        Assert.Equal("4", Text("InGame/Grenade/GrenadeNum"));
        Assert.Equal(4, PlayerPrefs.GetInt("toolkits_grenades"));
        WalkTo(new Vector3(30, 0, -150));
        Assert.Equal("200", Text("InGame/HPNotices/HPNotice(Clone)/Number"));
        Assert.Equal(1f, Find<UISlider>("InGame/HP").sliderValue);

        // Map(3): the destination on the radar (a notice dot), and the shield picked up on the way.
        Load("Map(3)");
        Type("key Space", "wait 0.5");
        Assert.True(Shown("InGame/Radar/NoticeDot(Clone)"));
        WalkTo(new Vector3(-30, 0, -180));
        Assert.True(Shown("InGame/ShieldNotices/ShieldNotice(Clone)/Icon"));
        Assert.Empty(Errors());
    }

    [Fact]
    public void AnAchievementEarnedBeforeTheMenuStoredItsRewardWaitsForItAndPaysInFull()
    {
        // A first run straight from the tutorial plays Map(2) before MainMenu's achievement screen has stored the
        // rewards. With 49 kills saved, the 50th waits: no popup, no "+0", no error.
        Load("Map(2)");
        PlayerPrefs.SetInt("enemyKilled", 49);
        Load("Map(2)");
        Type("key Space", "wait 1");
        Fight(() => DataCollector.Instance().GetKillEmyNum() == 1, 30);
        Type("wait 0.5");
        Assert.False(Shown("Achievement/Board"));
        Assert.Equal(0, UIDatabaseScript.IsNoticeAppeared(7));
        Assert.Empty(Errors());

        // After a visit to the menu the next kill shows it with its reward, and pays it.
        Load("MainMenu");
        Load("Map(2)");
        float money = UIDatabaseScript.GetCurrentMoney();
        Type("key Space", "wait 1");
        Fight(() => DataCollector.Instance().GetKillEmyNum() == 1, 30);
        Type("wait 0.5");
        Assert.Equal("[ffff00]Kill 50 enemies - achievement unlocked!", Text("Achievement/Text"));
        Assert.Equal("+500", Text("Achievement/Reward"));
        Assert.True(Shown("Achievement/Medal7"));
        Assert.Equal(money + 500 + DataCollector.Instance().GetCash(), UIDatabaseScript.GetCurrentMoney());
        Assert.Equal(1, UIDatabaseScript.IsNoticeAppeared(7));
        Assert.Empty(Errors());
    }

    [Fact]
    public void EveryLevelSceneLoadsAndPlaysWithoutAnError()
    {
        foreach (var scene in new[] { "HowToPlay", "TestBullet", "Map(2)", "Map(3)", "Map(4)", "Map(5)", "Map(6)", "Map(7)", "Map(8)", "Map(9)", "Map(10)", "Map(11)", "Map(12)" })
        {
            Load(scene);
            Type("key Space", "hold Mouse0", "wait 3", "release Mouse0");
            Assert.Equal(scene, Application.loadedLevelName);
            Assert.True(Errors().Count() == 0, scene + ": " + string.Join("; ", Errors()));
        }
    }
}
