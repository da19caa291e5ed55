/*
 * Drives the StartMenu as a player would, through Type commands for pointer moves, keys, clicks
 * and waits, then checks saved preferences, the loaded scene, sprites and labels. Pointer pixels
 * map to UI points by subtracting 512 and 384, which the worked positions below use. Shown, Sprite
 * and Text read objects by path so each assertion stays one line.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The StartMenu's jobs, typed as a player types them into the host: new game, continue, language, music and sound,
// quality, full screen, links, help, tooltips, credits and the buttons' feedback. Screen 1024x768: pixel (x, y) is
// over UI point (x - 512, y - 384); `mouse 812 136` is over the "de" flag, `mouse 762 464` over the first text entry.
public class StartMenuTests : GameTest
{
    /// <summary>
    /// True when FindAny locates the object; tests use it for panels and highlights that appear and
    /// go.
    /// </summary>
    static bool Shown(string name)
    {
        return Program.FindAny(name) != null;
    }

    static string Sprite(string name)
    {
        return Find<UISprite>(name).spriteName;
    }

    static string Text(string name)
    {
        return Find<UILabel>(name).text;
    }

    [Fact]
    public void NewGameOnAFirstRunWipesAllButTheLanguageAndRunsToTheTutorial()
    {
        Load("StartMenu");
        Type("hover Country", "mouse 812 136", "click de");
        // Money is changed so the 2500 below shows that new game resets it.
        PlayerPrefs.SetFloat("currentMoney", 99);
        var loading = Find<StartMenu_LoadingScript>("StartMenu_LoadingScript");
        // Pixel (762, 464) is UI point (250, 80), the first German text entry, which Mouse0
        // clicks; after 0.5 s the title has slid left, the button right, and the menu is still
        // loaded.
        Type("mouse 762 464", "key Mouse0", "wait 0.5");
        Assert.Equal("StartMenu", Application.loadedLevelName);
        Assert.True(loading.title.localPosition.x < -1000 && loading.button.localPosition.x > 1000);
        Assert.False(loading.runIcon.gameObject.active);

        // At 1.1 s in all, HowToPlay is loaded, with the run icon shown and German loading text.
        Type("wait 0.6");
        Assert.Equal("HowToPlay", Application.loadedLevelName);
        Assert.Equal("run_1", loading.runIcon.spriteName);
        Assert.True(loading.loadingNum.gameObject.active);
        Assert.StartsWith("Lädt", loading.loadingNum.text);
        Assert.Equal("1", PlayerPrefs.GetString("New Game"));
        Assert.Equal("de", PlayerPrefs.GetString("setCurrentSelectLanguage"));
        Assert.Equal(2500f, PlayerPrefs.GetFloat("currentMoney"));
        Assert.Empty(Errors());
    }

    [Fact]
    public void WithASavedGameNewGameAsksFirstNoKeepsTheSaveAndYesRestarts()
    {
        // A saved New Game marker makes new game ask before wiping.
        PlayerPrefs.SetString("New Game", "1");
        Load("StartMenu");
        PlayerPrefs.SetFloat("currentMoney", 1200);
        Type("click Newgame");
        Assert.True(Shown("WantToRestart/Yes"));
        // The 1.2 s wait lets the dialog leave before Shown is read.
        Type("click No", "wait 1.2");
        Assert.False(Shown("WantToRestart"));
        Assert.Equal(1200f, PlayerPrefs.GetFloat("currentMoney"));

        // The in-memory level and MP9 upgrade are set so Yes can be seen to reset both, not only
        // the saved keys.
        MessageCenter.Instance().CurLevel = 5;
        UIDatabaseScript.setObjectLevelNum("MP9", 1);
        Type("click Newgame", "click Yes", "wait 1.2");
        Assert.Equal("HowToPlay", Application.loadedLevelName);
        Assert.Equal(0, MessageCenter.Instance().CurLevel);
        Assert.Equal(2500f, PlayerPrefs.GetFloat("currentMoney"));
        // The store's upgrade of the old game is neither saved again nor kept.
        Assert.False(PlayerPrefs.HasKey("LevelMP9"));
        Assert.Equal(0, UIDatabaseScript.getObjectLevelNum("MP9"));
    }

    [Fact]
    public void ContinueWithNoSavedGameIsGreyAndSilentAndDoesNothing()
    {
        Load("StartMenu");
        // Without a saved game Continue uses the game3 sprite; with one, below, game1.
        Assert.Equal("continue game3", Sprite("Continue/Background"));
        Type("hover Continue", "click Continue", "wait 1.2");
        Assert.False(Find<AudioSource>("Main Camera").isPlaying);
        Assert.Equal("StartMenu", Application.loadedLevelName);

        // The text entry (German) stays grey, unlit and deaf too.
        Type("hover Country", "mouse 812 136", "click de", "mouse 762 384", "key Mouse0", "wait 1.2");
        Assert.Equal(Color.gray, Find<UILabel>("Text_Continue").color);
        Assert.False(Shown("TextLight"));
        Assert.Equal("StartMenu", Application.loadedLevelName);
    }

    [Fact]
    public void ContinueGoesToTheMainMenuOnceTheTutorialIsDoneAndRestartsBefore()
    {
        PlayerPrefs.SetString("New Game", "1");
        Load("StartMenu");
        Assert.Equal("continue game1", Sprite("Continue/Background"));
        PlayerPrefs.SetFloat("currentMoney", 1200);
        // With a save but the tutorial unfinished, Continue restarts: HowToPlay loads and money
        // returns to 2500.
        Type("click Continue", "wait 1.2");
        Assert.Equal("HowToPlay", Application.loadedLevelName);
        Assert.Equal(2500f, PlayerPrefs.GetFloat("currentMoney"));

        PlayerPrefs.SetInt("completeHowToPlay", 1);
        PlayerPrefs.SetFloat("currentMoney", 1200);
        // Once completeHowToPlay is 1, Continue goes to MainMenu and keeps the saved 1200.
        Load("StartMenu");
        Type("click Continue", "wait 1.2");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(1200f, PlayerPrefs.GetFloat("currentMoney"));
    }

    [Fact]
    public void AFlagSwitchesTheLabelsTheCountryButtonAndTheButtonSetAndIsSaved()
    {
        Load("StartMenu");
        Assert.False(Shown("Flags"));
        Type("hover Country");
        Assert.True(Shown("Flags"));
        // Pixel (812, 136) is UI point (300, -248), the de flag; hovering Music while on the flags
        // keeps them open.
        Type("mouse 812 136", "hover Music");
        Assert.True(Shown("Flags"));
        Type("click de");
        Assert.Equal("Neues Spiel", Text("Text_NewGame"));
        Assert.Equal("de", Sprite("Country/CurCountry"));
        Assert.Equal("DE", Text("Country/CurCountryName"));
        Assert.Equal(80f, Find<Transform>("Text_NewGame").localPosition.y);
        // In German the picture button sits 10000 above its text entry's 80, off the screen.
        Assert.Equal(10080f, Find<Transform>("Newgame").localPosition.y);
        // Pixel (500, 500) is UI point (-12, 116), off the flags, which closes them.
        Type("mouse 500 500");
        Assert.False(Shown("Flags"));

        // Quitting saves the language; the reload shows it along with the German full-screen
        // label.
        PlayerLoop.Quit();
        Assert.Equal("de", PlayerPrefs.GetString("setCurrentSelectLanguage"));
        Load("StartMenu");
        Assert.Equal("DE", Text("Country/CurCountryName"));
        Assert.Equal("Vollbild", Text("FullScreen/Label"));
        Assert.Empty(Errors());
    }

    [Fact]
    public void TheLanguageDefaultsToUsRefusesACodeWithNoFileAndSetsSizesDetailsAndArt()
    {
        Load("StartMenu");
        Assert.Equal("us", Sprite("Country/CurCountry"));
        Assert.Equal("US", Text("Country/CurCountryName"));
        // A code with no language file is logged and the current us stays.
        SelectLanguageScript.Instance().selectLanguage("xx");
        Assert.Contains("xx  is null ", Logs);
        Assert.Equal("us", UIDatabaseScript.getCurrentSelectLanguage());

        // The text entries shrink in de, ru and pl; the site label keeps one detail.
        Type("hover Country", "mouse 812 136", "click de");
        Assert.Equal(0.8f, Find<Transform>("Text_NewGame").localScale.x);
        Assert.Equal("Mehr Spiele auf publishers.example", Text("Site/Label"));
        // Pixel (962, 84) is UI point (450, -300), the us flag, which restores scale 1 and the
        // English site label.
        Type("hover Country", "mouse 962 84", "click us");
        Assert.Equal(1f, Find<Transform>("Text_NewGame").localScale.x);
        Assert.Equal("More games at publishers.example", Text("Site/Label"));

        // cn has its own picture buttons; the publisher's logo keeps its art.
        Type("hover Country", "mouse 812 110", "click cn");
        Assert.Equal("newGame_cn1", Sprite("Newgame/Background"));
        Assert.Equal("moreGame_cn1", Sprite("MoreGame/Background"));
        Assert.Equal("logo", Sprite("Zaldevex/Background"));
        Assert.Equal("新游戏", Text("Text_NewGame"));
    }

    [Fact]
    public void MusicAndSoundTogglesSwapTheirSpritesAndTheSavedOffHoldsOnTheNextStart()
    {
        PlayerPrefs.SetInt("completeHowToPlay", 1);
        Load("StartMenu");
        Type("click Music", "click Sound");
        Assert.Equal("Music_off", Sprite("Music/Background"));
        Assert.Equal("sound_off", Sprite("Sound/Background"));
        Assert.Equal(0, PlayerPrefs.GetInt("MusicLevel"));
        Assert.Equal(0, PlayerPrefs.GetInt("SoundLevel"));

        PlayerLoop.Quit();
        // After a restart both saved offs hold; turning music back on unmutes only the background
        // music.
        Load("StartMenu");
        var manager = Find<MusicAndSoundManagerScript>("MusicAndSoundManagerScript");
        Assert.Equal("Music_off", Sprite("Music/Background"));
        Assert.Equal("sound_off", Sprite("Sound/Background"));
        Assert.True(manager.background_Sound.audio.mute && manager.Type_Sound.audio.mute);
        Type("click Music");
        Assert.Equal("Music_on", Sprite("Music/Background"));
        Assert.Equal(1, PlayerPrefs.GetInt("MusicLevel"));
        Assert.False(manager.background_Sound.audio.mute);
        Assert.True(manager.Type_Sound.audio.mute);
    }

    [Fact]
    public void QualityIsPickedOnAFirstRunThenClicksCycleAndSave()
    {
        Load("StartMenu");
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        // The picked level is not saved until a click.
        Assert.False(PlayerPrefs.HasKey("GameQuality"));
        // The first click saves 1 though 1 was already picked, so clicks do not step on from the
        // picked level; then 2, then back to 0.
        foreach (int level in new[] { 1, 2, 0 })
        {
            Type("click Quality");
            Assert.Equal(level, PlayerPrefs.GetInt("GameQuality"));
            Assert.Equal(level, QualitySettings.GetQualityLevel());
            Assert.Equal("quality_" + level, Sprite("Quality/Background"));
        }
    }

    [Fact]
    public void TheFirstPickFollowsTheMachineAndASavedLevelIsAppliedOnStart()
    {
        // At 1024x768 high needs about 8158, so 10000 picks 2; 500 misses medium's 3535 and picks
        // 0.
        SystemInfo.graphicsPixelFillrate = 10000;
        Load("StartMenu");
        Assert.Equal(2, QualitySettings.GetQualityLevel());

        NewRun();
        SystemInfo.graphicsPixelFillrate = 500;
        // DeleteAll leaves no saved level, so the machine decides again.
        PlayerPrefs.DeleteAll();
        Load("StartMenu");
        Assert.Equal(0, QualitySettings.GetQualityLevel());

        // A saved level overrides the machine's pick on start and sets the icon.
        UIDatabaseScript.setQuality(2);
        Load("StartMenu");
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.Equal("quality_2", Sprite("Quality/Background"));
    }

    [Fact]
    public void FullScreenTogglesTheScreenTheIconAndTheLabel()
    {
        Load("StartMenu");
        Assert.Equal("Full screen", Text("FullScreen/Label"));
        Type("click FullScreen");
        Assert.True(Screen.fullScreen);
        // Full screen takes the resolution at GetResolutionLevel's index, not the 1024-wide
        // window.
        Assert.Equal(Screen.resolutions[GameQualityManager.Instance().GetResolutionLevel()].width, Screen.width);
        Assert.NotEqual(1024, Screen.width);
        Assert.Equal("normalScreen", Sprite("FullScreen/Background"));
        Assert.Equal("Window", Text("FullScreen/Label"));
        // The label's localize key switches between 4 and 5 with the screen mode, so a language
        // change looks up the word for the current mode.
        Assert.Equal("5", Find<UILocalize>("FullScreen/Label").key);
        Type("click FullScreen");
        Assert.False(Screen.fullScreen);
        Assert.Equal("FullScreen", Sprite("FullScreen/Background"));
        Assert.Equal("4", Find<UILocalize>("FullScreen/Label").key);

        // Outside StartMenu the icon is the sprite itself (the mended fetch in Start).
        Load("MainMenu");
        // Outside StartMenu the full-screen button's icon is the Icon sprite, reached after the
        // option tab opens.
        Type("click OptionTab", "wait 1", "click FullScreen");
        Assert.Equal("normalScreen", Sprite("OptionPanel/FullScreen/Icon"));
    }

    /// <summary>
    /// Keeps the log lines of external calls and opened URLs, which the host prints instead of
    /// opening.
    /// </summary>
    static string[] Links(System.Collections.Generic.List<string> logs)
    {
        return logs.Where(l => l.StartsWith("External") || l.StartsWith("OpenURL")).ToArray();
    }

    [Fact]
    public void LinksArePrintedNotOpened()
    {
        Load("StartMenu");
        // MoreGame and the logo make the same external call; Site evaluates window.open with the
        // site's address.
        Type("click MoreGame", "click Site", "click Zaldevex");
        Assert.Equal(new[] { "ExternalCall: ZaldeVex()", "ExternalEval: window.open( 'http://publishers.example/')",
            "ExternalCall: ZaldeVex()" }, Links(Logs));
    }

    [Fact]
    public void ADesktopPlayerOpensTheSiteAndTheWebPlayerQuotesTheAddress()
    {
        Load("StartMenu");
        Find<ButtonScript>("ButtonScript").connectTo("x.example/?q='a'");
        // On the desktop player Site opens the address with OpenURL instead.
        Application.platform = RuntimePlatform.WindowsPlayer;
        Type("click Site");
        Assert.Equal(new[] { @"ExternalEval: window.open( 'http://x.example/?q=\'a\'')", "OpenURL: http://publishers.example/" }, Links(Logs));
    }

    [Fact]
    public void HelpPanelVersionAndTheCreditsChord()
    {
        Load("StartMenu");
        Assert.False(Shown("HelpPanel"));
        Type("click Help");
        Assert.Equal("How to play", Text("HelpPanel/Title"));
        Type("click HelpOK");
        Assert.False(Shown("HelpPanel"));
        Assert.Equal("V 1.0", Text("Version"));

        // Holding Ctrl and Alt, Z opens the credits and a second Z closes them; with Alt released,
        // Z alone does nothing.
        Type("hold LeftControl", "hold LeftAlt", "key Z");
        Assert.Equal("Credits", Text("CreditPanel/Title"));
        // The chord leaves the language as it is.
        Assert.Equal("us", UIDatabaseScript.getCurrentSelectLanguage());
        Type("key Z");
        Assert.False(Shown("CreditPanel"));
        Type("release LeftAlt", "key Z");
        Assert.False(Shown("CreditPanel"));
    }

    [Fact]
    public void TooltipsFollowThePointerAndButtonsAnswerHover()
    {
        Load("StartMenu");
        Type("mouse 112 54");
        // Pixel (112, 54) is UI point (-400, -330); the tip scales that by 350/512 and 255/384 and
        // moves 30 left, to about (-303.4, -219.1).
        Assert.Equal(new Vector3(350f * -400 / 512 - 30, 255f * -330 / 384, 0), Find<Transform>("MusicTip").localPosition);
        // Pixel (352, 54) is UI point (-160, -330), over Help; the music tip goes, the help tip
        // shows, and moving to the centre hides it.
        Type("mouse 352 54");
        Assert.False(Shown("MusicTip"));
        Assert.Equal("How to play", Text("HelpTip"));
        Type("mouse 512 384");
        Assert.False(Shown("HelpTip"));

        Type("hover Newgame");
        Assert.Equal("new game_light", Sprite("Newgame/Background"));
        Assert.True(Find<AudioSource>("Main Camera").isPlaying);
        Type("hover Music");
        Assert.True(Shown("Music/Highlight"));

        // The text entries (German) light the one under the pointer.
        Type("hover Country", "mouse 812 136", "click de", "mouse 762 464");
        Assert.Equal(new Vector3(250, 80, 0), Find<Transform>("TextLight").localPosition);
        // Pixel (762, 300) is UI point (250, -84); the light snaps to the entry at -80.
        Type("mouse 762 300");
        Assert.Equal(new Vector3(250, -80, 0), Find<Transform>("TextLight").localPosition);
        // Pixel (100, 700) is UI point (-412, 316), over no entry, so the light goes.
        Type("mouse 100 700");
        Assert.False(Shown("TextLight"));
        Assert.Empty(Errors());
    }
}
