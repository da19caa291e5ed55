// The menu scenes (StartMenu, Loading, the cut scenes; MainMenu is in MenuMainMenu.cs), built in code from the
// objects that their scripts look up, with placeholder art. MenuParts holds the pieces every menu scene shares.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    static void RegisterMenus()
    {
        PlayerLoop.RegisterScene("StartMenu", BuildStartMenu);
        PlayerLoop.RegisterScene("Loading", BuildLoading);
        PlayerLoop.RegisterScene("MainMenu", BuildMainMenu);
        PlayerLoop.RegisterScene("CutSceneStart", () => BuildCutScene(true));
        PlayerLoop.RegisterScene("CutSceneEnd", () => BuildCutScene(false));
    }

    static void BuildStartMenu()
    {
        MenuParts.MainCamera();
        MenuParts.Localization();
        MenuParts.Database();
        Kit.Add<ButtonScript>("ButtonScript");
        GameObject music;
        MenuParts.Sounds(out music);
        var loading = Kit.Add<StartMenu_LoadingScript>("StartMenu_LoadingScript");
        var root = MenuParts.Root();
        var uiCamera = MenuParts.UICamera(root);

        var title = MenuParts.Sprite("Title", root, "title", -200, 250);
        var icon = MenuParts.Sprite("Icon", root, "soldier", -200, -50);
        var buttons = Kit.Obj("Buttons", root, new Vector3(250, 0, 0)).transform;
        var newGame = MenuParts.Button("Newgame", buttons, "new game1", 0, 80, "new game_light");
        var play = newGame.AddComponent<Play_PlayButtonScript>();
        var cont = MenuParts.Button("Continue", buttons, "continue game1", 0, 0, "continue game_light");
        var playContinue = cont.AddComponent<Play_continueButtonScript>();
        var more = MenuParts.Button("MoreGame", buttons, "more game1", 0, -80, "more game_light");
        var playMore = more.AddComponent<Play_MoreGameScript>();

        // The text-style entries that replace the picture buttons in most languages.
        var light = MenuParts.Sprite("TextLight", root, "text_light", 250, 80).gameObject;
        var textNew = MenuParts.TextButton("Text_NewGame", root, "1", 250, 80);
        var textNewScript = textNew.AddComponent<StartMenu_Button_Text_NewGameScript>();
        textNewScript.light = light;
        textNewScript.play_PlayButtonScript = play;
        var textContinue = MenuParts.TextButton("Text_Continue", root, "2", 250, 0);
        var textContinueScript = textContinue.AddComponent<StartMenu_Button_Text_ContinueScript>();
        textContinueScript.light = light;
        textContinueScript.play_continueButtonScript = playContinue;
        var textMore = MenuParts.TextButton("Text_MoreGame", root, "3", 250, -80);
        var textMoreScript = textMore.AddComponent<StartMenu_Button_Text_MoreGameScript>();
        textMoreScript.light = light;
        textMoreScript.play_moreButtonScript = playMore;
        var iconNew = MenuParts.Sprite("Icon_NewGame", root, "icon_new", 160, 80);
        var iconContinue = MenuParts.Sprite("Icon_Continue", root, "icon_continue", 160, 0);
        var iconMore = MenuParts.Sprite("Icon_MoreGame", root, "icon_more", 160, -80);
        var countryButtons = Kit.Add<StartMenu_Button_CountryScript>("StartMenu_Button_CountryScript");
        countryButtons.Country_Icon_button = new[] { newGame, cont, more };
        countryButtons.Country_Text_button = new[] { textNew, textContinue, textMore };

        // The prompt shown when a new game would wipe the saved one.
        var restart = Kit.Obj("WantToRestart", root, new Vector3(0, 0, -5));
        restart.AddComponent<EnterAndCancelPromptScript>();
        MenuParts.Sprite("Frame", restart.transform, "promptFrame", 0, 0);
        MenuParts.Label("Question", restart.transform, "6", 0, 40);
        MenuParts.LabelledButton("Yes", restart.transform, "yes", "7", -80, -40).AddComponent<Play_PlayButton_YesOrNoScript>().yesOrNo = "yes";
        MenuParts.LabelledButton("No", restart.transform, "no", "8", 80, -40).AddComponent<Play_PlayButton_YesOrNoScript>().yesOrNo = "no";
        play.wantTORestart = restart;

        // Language: the current flag, and the flag list that opens on hover (see MenuParts.UICamera for the geometry).
        var country = MenuParts.Button("Country", root, "countryFrame", 300, -350);
        var bottom = country.AddComponent<Country_BottomScript>();
        bottom.curCountry = MenuParts.Sprite("CurCountry", country.transform, "us", -20, 0);
        bottom.curCountry_Name = MenuParts.Text("CurCountryName", country.transform, "US", 20, 0);
        bottom.UICamera = uiCamera;
        var flags = Kit.Obj("Flags", root, new Vector3(300, -300, 0)).transform;
        bottom.country_Icon = MenuParts.Languages.Select(code => MenuParts.Flag(flags, code)).ToArray();

        // Options along the bottom: music, sound, quality, full screen; each has a hover light and a tooltip.
        var musicButton = MenuParts.Option("Music", root, "Music_on", "9", -400, -330);
        var selectMusic = musicButton.AddComponent<SelectMusicScript>();
        selectMusic.uiSprite_GameObject = musicButton.transform;
        selectMusic.button_Background = musicButton.transform.Find("Highlight");
        var soundButton = MenuParts.Option("Sound", root, "sound_on", "10", -340, -330);
        var selectSound = soundButton.AddComponent<SelectSoundScript>();
        selectSound.uiSprite_GameObject = soundButton.transform;
        selectSound.button_Background = soundButton.transform.Find("Highlight");
        var qualityButton = MenuParts.Option("Quality", root, "quality_1", "11", -280, -330);
        var selectQuality = qualityButton.AddComponent<SelectQualityScript>();
        selectQuality.qualityIcon_GameObject = qualityButton.transform;
        selectQuality.button_Background = qualityButton.transform.Find("Highlight");
        var fullScreenButton = MenuParts.Option("FullScreen", root, "FullScreen", "4", -220, -330);
        var selectFullScreen = fullScreenButton.AddComponent<SelectFullScreenScript>();
        selectFullScreen.uiSprite_GameObject = fullScreenButton.transform;
        selectFullScreen.uiLabel = MenuParts.Label("Label", fullScreenButton.transform, "4", 0, -30);
        selectFullScreen.button_Background = fullScreenButton.transform.Find("Highlight");

        // How to play: a button that opens a panel of the controls.
        var help = MenuParts.Button("Help", root, "help", -160, -330);
        help.GetComponent<BoxCollider>().size = new Vector3(50, 50, 1);
        var helpTip = MenuParts.Label("HelpTip", root, "12", -160, -290);
        help.AddComponent<OptionHelper>().prompt = helpTip.transform;
        helpTip.gameObject.SetActiveRecursively(false);
        var helpPanel = Kit.Obj("HelpPanel", root, new Vector3(0, 0, -5));
        MenuParts.Sprite("Frame", helpPanel.transform, "helpFrame", 0, 0);
        MenuParts.Label("Title", helpPanel.transform, "12", 0, 120);
        MenuParts.Label("Move", helpPanel.transform, "13", 0, 40);
        MenuParts.Label("Keys", helpPanel.transform, "14", 0, 0);
        MenuParts.LabelledButton("HelpOK", helpPanel.transform, "ok", "17", 0, -100).AddComponent<StartScene_HowToPlay_OKScript>().howToPlay = helpPanel;
        help.AddComponent<StartScene_HowToPlayScript>().howToPlay = helpPanel;

        // Links, version, credits (Ctrl+Alt+Z).
        var site = MenuParts.LabelledButton("Site", root, "site", "20", 0, -370);
        site.AddComponent<StartMenu_SiteScript>();
        site.transform.Find("Label").gameObject.AddComponent<TextAddDetailScript>().addDetail = "publishers.example";
        MenuParts.Button("Zaldevex", root, "logo", 420, 330).AddComponent<Play_MoreGameScript>();
        MenuParts.Text("Version", root, "", 460, -370).gameObject.AddComponent<VersionScript>().version = "1.0";
        var creditPanel = Kit.Obj("CreditPanel", root, new Vector3(0, 0, -5));
        MenuParts.Label("Title", creditPanel.transform, "18", 0, 40);
        MenuParts.Label("Thanks", creditPanel.transform, "19", 0, 0);
        creditPanel.SetActiveRecursively(false);
        Kit.Add<Credits>("Credits").credit = creditPanel;

        // What the loading run shows once a scene is chosen.
        var runIcon = MenuParts.Sprite("RunIcon", root, "run_1", 0, -200);
        var loadingNum = MenuParts.Label("LoadingNum", root, "176", 0, -240);

        loading.runIcon = runIcon;
        loading.loadingNum = loadingNum;
        loading.title = title.transform;
        loading.icon = icon.transform;
        loading.button = buttons;
        loading.wantToRestart = restart.transform;
        loading.text_New = textNew.transform;
        loading.text_Continue = textContinue.transform;
        loading.text_More = textMore.transform;
        loading.icon_New = iconNew.transform;
        loading.icon_Continue = iconContinue.transform;
        loading.icon_More = iconMore.transform;
        loading.musicSource = music;
    }

    static void BuildLoading()
    {
        MenuParts.MainCamera();
        MenuParts.Localization();
        var root = MenuParts.Root();
        MenuParts.Sprite("Background", root, "loadingBackground", 0, 0);
        var loadingNum = MenuParts.Label("LoadingNum", root, "176", 0, -300);
        var runIcon = MenuParts.Sprite("RunIcon", root, "run_1", 0, -250);
        var introduce = MenuParts.Label("Introduce", root, "22", 0, -340);
        // Made after the labels, so that its tip goes on after their UILocalize has started.
        var loading = Kit.Add<LoadingMainScript>("LoadingMainScript");
        loading.loadingNum = loadingNum;
        loading.runIcon = runIcon;
        loading.introduce = new[] { "22", "23", "24", "25" };
        loading.introduce_text = introduce;
        // Weapon pictures that slide through four places (clips weaponIcon_1..4).
        string[] pictures = { "M-16", "Gatling", "AWP", "RPG2" };
        loading.weaponIcon = pictures.Select((p, i) =>
        {
            var go = MenuParts.Sprite("WeaponIcon_" + i, root, p, -300 + 200 * i, 100).gameObject;
            Kit.Clips(go, 1.5f, "weaponIcon_1", "weaponIcon_2", "weaponIcon_3", "weaponIcon_4");
            return go;
        }).ToArray();
    }

    // The story between the tutorial and the first level (start) or after the last level (end). A clip plays the
    // scene and at its end calls the CutScreenControl method that moves on; the start scene can be skipped.
    static void BuildCutScene(bool start)
    {
        MenuParts.MainCamera();
        MenuParts.Localization();
        MenuParts.Database();
        MenuParts.Sounds(out _);
        var root = MenuParts.Root();
        MenuParts.Sprite("Background", root, start ? "cutSceneStart" : "cutSceneEnd", 0, 0);
        MenuParts.Label("Line1", root, start ? "170" : "172", 0, -250);
        MenuParts.Label("Line2", root, start ? "171" : "173", 0, -290);
        var scene = Kit.Obj("CutScene", root);
        scene.AddComponent<CutScreenControl>();
        var animation = scene.AddComponent<Animation>();
        animation.AddClip(Kit.Clip("cutscene", 8f, 7.9f, start ? "GoToHowtoplay" : "ReturnToMainMenu"), "cutscene");
        var copter = MenuParts.Sprite("Copter", root, "copter", 200, 150).gameObject;
        copter.AddComponent<copter_DownScript>();
        if (start)
        {
            MenuParts.LabelledButton("Skip", root, "skip", "174", 400, -350).AddComponent<CutScreenControl>();
        }
    }
}

static class MenuParts
{
    // The languages a player can pick (Country_LanguageScript, CountryTestScript).
    public static readonly string[] Languages = { "br", "cn", "de", "es", "fr", "gb", "id", "it", "nl", "pl", "pt", "ru", "se", "tr", "us" };

    public static readonly string[] Weapons = { "MP9", "M-16", "Gatling", "DJ", "RGP", "AWP", "Gatlingmk2", "HandGun", "LaserGun", "RPG2" };
    public static readonly string[] Characters = { "SpecialForces", "FutureSoldier" };
    public static readonly string[] Toolkits = { "Hp", "Atk", "moveSpeed" };

    // The scene's Localization, so that labels start with their text in the current language.
    static Localization loc;

    public static Camera MainCamera()
    {
        var go = Kit.Obj("Main Camera", null, new Vector3(0, 1, -10));
        go.tag = "MainCamera";
        go.AddComponent<AudioListener>();
        return go.AddComponent<Camera>();
    }

    // NGUI's camera: orthographic, one world unit a pixel, so that screen pixel (x, y) looks at world
    // (x - Screen.width / 2, y - Screen.height / 2) of the UI root (e.g. `mouse 812 84` is over the first flag).
    public static Camera UICamera(Transform root)
    {
        var camera = Kit.Obj("Camera", root, new Vector3(0, 0, -100)).AddComponent<Camera>();
        camera.orthographic = true;
        camera.orthographicSize = Screen.height / 2f;
        return camera;
    }

    public static Transform Root()
    {
        return Kit.Obj("UI Root").transform;
    }

    // NGUI's Localization, on the language the game saved (NGUI's startingLanguage: "us" on a first start).
    public static Localization Localization()
    {
        loc = Kit.Localization();
        string language = PlayerPrefs.GetString("Language");
        if (language == "") language = PlayerPrefs.GetString("setCurrentSelectLanguage");
        if (language == "") language = "us";
        loc.currentLanguage = language;
        return loc;
    }

    // The save data: the weapons, characters and toolkits of the store, and the waves of each chapter.
    public static UIDatabaseScript Database()
    {
        var go = Kit.Obj("Database");
        var database = go.AddComponent<UIDatabaseScript>();
        database.weapons = Group(go.transform, "Weapons", Weapons);
        database.characters = Group(go.transform, "Characters", Characters);
        database.toolkits = Group(go.transform, "Toolkits", Toolkits);
        database.smallWaveLen = new[] { 12 };
        database.perObjectPrice = new float[0];
        return database;
    }

    static Transform[] Group(Transform parent, string name, string[] names)
    {
        var group = Kit.Obj(name, parent).transform;
        return names.Select(n => Kit.Obj(n, group).transform).ToArray();
    }

    // The menu's music and sounds (MusicAndSoundManagerScript and the sources it names); `music` is the
    // background music's object.
    public static MusicAndSoundManagerScript Sounds(out GameObject music)
    {
        SceneSounds.Load(SceneSounds.Menu);
        var manager = Kit.Add<MusicAndSoundManagerScript>("MusicAndSoundManagerScript");
        var t = manager.transform;
        var background = Kit.Add<MusicSource>("MusicSource");
        background.name = "menu music";
        background.loop = true;
        background.audio.loop = true;
        music = background.gameObject;
        manager.background_Sound = background;
        manager.Type_Sound = Sound(t, "Type");
        manager.AchievementButton_Sound = Sound(t, "AchievementButton");
        manager.Equip_Character = Sound(t, "Equip_Character");
        manager.Equip_Weapon = Sound(t, "Equip_Weapon");
        manager.Upgrade = Sound(t, "Upgrade");
        manager.enterPrompt = Sound(t, "EnterPrompt");
        manager.cancelPrompt = Sound(t, "CancelPrompt");
        manager.copter_DownSound = Sound(t, "Copter_Down");
        manager.getAchievement = Sound(t, "GetAchievement");
        manager.buttonInvalid = Sound(t, "ButtonInvalid");
        manager.menu_press = Sound(t, "Menu_Press");
        manager.button_Music = new GameObject[0];
        return manager;
    }

    static SoundSource Sound(Transform parent, string clip)
    {
        var source = Kit.Add<SoundSource>(clip, parent);
        source.name = clip;
        source.playOnAwake = false;
        return source;
    }

    public static UISprite Sprite(string name, Transform parent, string sprite, float x, float y)
    {
        var s = Kit.Sprite(name, parent, sprite);
        s.transform.localPosition = new Vector3(x, y, 0);
        return s;
    }

    // A label whose text comes from a language key.
    public static UILabel Label(string name, Transform parent, string key, float x, float y)
    {
        var label = Kit.Label(name, parent, loc.Get(key), key);
        label.transform.localPosition = new Vector3(x, y, 0);
        return label;
    }

    // A label with a fixed text.
    public static UILabel Text(string name, Transform parent, string text, float x, float y)
    {
        var label = Kit.Label(name, parent, text);
        label.transform.localPosition = new Vector3(x, y, 0);
        return label;
    }

    // An NGUI button with its click sounds.
    public static GameObject Button(string name, Transform parent, string normal, float x, float y, string hover = null, string pressed = null)
    {
        var go = Kit.Button(name, parent, normal, hover, pressed);
        go.transform.localPosition = new Vector3(x, y, 0);
        var sound = go.AddComponent<ButtonSound>();
        sound.hoverAudioName = "Button_touch";
        sound.clickAudioName = "Button_press";
        return go;
    }

    public static GameObject LabelledButton(string name, Transform parent, string normal, string key, float x, float y)
    {
        var go = Button(name, parent, normal, x, y, normal + "_light");
        Label("Label", go.transform, key, 0, 0);
        return go;
    }

    // A clickable label (the start menu's text entries, which take mouse events).
    public static GameObject TextButton(string name, Transform parent, string key, float x, float y)
    {
        var label = Label(name, parent, key, x, y);
        label.gameObject.AddComponent<BoxCollider>().size = new Vector3(200, 40, 1);
        var size = label.gameObject.AddComponent<CountryFontSizeScript>();
        size.resourceSet = new[] { new CountryFontSizeScript.rw { key = key, country = new[] { "de", "ru", "pl" }, size = new[] { 0.8f, 0.8f, 0.8f } } };
        return label.gameObject;
    }

    // A flag of the language list: a holder (the list lays these out) and, inside, the clickable flag named by
    // the language code; the hover check matches the flag's parent by name.
    public static GameObject Flag(Transform flags, string code)
    {
        var holder = Kit.Obj("Icon_" + code, flags);
        var flag = Kit.Sprite(code, holder.transform, code).gameObject;
        flag.transform.localScale = new Vector3(70, 24, 1);
        flag.AddComponent<BoxCollider>();
        flag.AddComponent<Country_LanguageScript>().country = code;
        Text("Name", holder.transform, code == "gb" ? "UK" : code.ToUpper(), 20, 0);
        return holder;
    }

    // A start menu option button with a hover light and a tooltip (AttributeTitleScript).
    public static GameObject Option(string name, Transform parent, string sprite, string tipKey, float x, float y)
    {
        var go = Button(name, parent, sprite, x, y);
        go.GetComponent<BoxCollider>().size = new Vector3(50, 50, 1);
        Sprite("Highlight", go.transform, "optionLight", 0, 0);
        var tip = Kit.Obj(name + "Tip", parent, new Vector3(x, y + 40, 0));
        Sprite("Frame", tip.transform, "tipFrame", 0, 0);
        Label("Label", tip.transform, tipKey, 0, 0);
        go.AddComponent<AttributeTitleScript>().prompt = tip.transform;
        return go;
    }
}
