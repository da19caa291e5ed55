// The MainMenu scene: level select, store (weapons, items, characters, the equip bars and the character model),
// options, missions, achievements and the store tutorial, built in code with placeholder art.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    static void BuildMainMenu()
    {
        // MainCamera supplies the scene camera. The aspect script goes on that same camera's
        // object and is handed the Camera as a field, so it needs no lookup of its own.
        var camera = MenuParts.MainCamera();
        camera.gameObject.AddComponent<SelectLevel_CameraAspectScript>().camera = camera;
        // Localization and Database are set up before any label exists. The labels below are built
        // from keys such as "30", while MenuParts.Text takes literal strings such as "0" or "1/1".
        MenuParts.Localization();
        MenuParts.Database();
        // The language test keys (1-0, Z, X, C, V, B): here no other job takes those keys.
        Kit.Add<CountryTestScript>("CountryTest");
        // The UI manager is made first so that ButtonScript can take it as changeState. Its many
        // other fields are filled in only at the end of this method, once every panel they point
        // to has been built.
        var manager = Kit.Add<MainMenuUIManagerScript>("MainMenuUIManagerScript");
        Kit.Add<ButtonScript>("ButtonScript").changeState = manager;
        MenuParts.Sounds(out _);
        // One chapter button per page and per row matches the single "Wave0" button built below.
        // Seven achievement tiles per row puts the 21 tiles in exactly three rows.
        var layout = Kit.Add<msicPositionScript>("msicPositionScript");
        layout.wave_perPageDisplayNum = 1;
        layout.wave_perRowNum = 1;
        layout.achievement_perRowNum = 7;
        var root = MenuParts.Root();
        MenuParts.UICamera(root);

        // The character models (each turned by dragging or the arrow buttons, and turned back to its set
        // facing when shown) and the weapons they can hold.
        var models = Kit.Obj("Characters", null, new Vector3(-1.5f, -1, 5));
        // One model per name in MenuParts.Characters, in that order. The same array later becomes
        // MilitaryRankAndEquipScript.character, so that script sees the models in this order too.
        var characters = MenuParts.Characters.Select(name => MainMenuParts.CharacterModel(models.transform, name)).ToArray();
        // One shared box serves every rotate script. Scaled to 1 by 2 and centred 1 unit up, it
        // spans y 0 to 2 above the Characters origin.
        var judge = Kit.Obj("CharacterCollider", models.transform, new Vector3(0, 1, 0));
        judge.AddComponent<BoxCollider>();
        judge.transform.localScale = new Vector3(1, 2, 1);
        RotateCharacterScript rotate = null;
        foreach (var character in characters)
        {
            var turn = character.gameObject.AddComponent<RotateCharacterScript>();
            turn.target = character;
            turn.JudgeRotateCharacter = judge.transform;
            // Only the first character's rotate script is kept, and it becomes
            // manager.rotateChange at the end. If MenuParts.Characters were empty, rotate would
            // stay null.
            rotate = rotate ?? turn;
        }
        // Both arrows carry the same script type. Setting the component's name renames the button
        // object from "RotateLeft" to "left" (and "RotateRight" to "right"), which is the only
        // difference between them.
        MenuParts.Button("RotateLeft", root, "arrow_left", -420, -100).AddComponent<LeftAndRightRotationScript>().name = "left";
        MenuParts.Button("RotateRight", root, "arrow_right", -220, -100).AddComponent<LeftAndRightRotationScript>().name = "right";

        // Top bar: tabs, money, score, rank.
        var bar = Kit.Obj("TopBar", root, new Vector3(0, 330, 0)).transform;
        // The five tabs sit 120 units apart, from x -300 to 180. Each has the Icon and Font
        // children that MainMenuParts.Tab creates.
        var mapTab = MainMenuParts.Tab("MapTab", bar, "map", "30", -300);
        // The map script and the blink script are handed the same Icon and Font children, found by
        // the names Tab gave them.
        var mapScript = mapTab.AddComponent<SelectLevel_MapScript>();
        mapScript.icon = mapTab.transform.Find("Icon");
        mapScript.font = mapTab.transform.Find("Font");
        var blink = mapTab.AddComponent<ButtonStateScript>();
        blink.icon = mapScript.icon;
        blink.font = mapScript.font;
        // storeTab is also handed to the tutorial manager as howToPlay.shop near the end.
        var storeTab = MainMenuParts.Tab("StoreTab", bar, "shop", "31", -180);
        var storeTabScript = storeTab.AddComponent<SelectLevel_StoreScript>();
        storeTabScript.icon = storeTab.transform.Find("Icon");
        storeTabScript.font = storeTab.transform.Find("Font");
        // The option tab and the mission tab get no ButtonFontAndIconMoveScript; only the three
        // tabs in the loop below do.
        MainMenuParts.Tab("OptionTab", bar, "option", "32", -60).AddComponent<SelectLevel_OptionScript>();
        var missionTab = MainMenuParts.Tab("MissionTab", bar, "mission", "33", 60);
        missionTab.AddComponent<SelectLevel_MissionScript>();
        missionTab.AddComponent<HowToPlay_MissionScript>();
        var achievementTab = MainMenuParts.Tab("AchievementTab", bar, "achievement", "34", 180);
        var achievementTabScript = achievementTab.AddComponent<SelectLevel_AchievementScript>();
        achievementTabScript.icon = achievementTab.transform.Find("Icon");
        achievementTabScript.font = achievementTab.transform.Find("Font");
        // The icon and the label of these tabs rise, and the icon lights, while the pointer is on them.
        foreach (var tab in new[] { mapTab, storeTab, achievementTab })
        {
            var move = tab.AddComponent<ButtonFontAndIconMoveScript>();
            move.icon = tab.transform.Find("Icon");
            move.font = tab.transform.Find("Font");
        }
        // Home is at bar x 440, that is root (440, 330). Its tip is parented to root rather than
        // to the button, at (400, 290): 40 left of the button and 40 below it.
        var home = MenuParts.Button("Home", bar, "home", 440, 0);
        home.AddComponent<HomeScript>();
        var homeTip = Kit.Obj("HomeTip", root, new Vector3(400, 290, 0));
        MenuParts.Label("Label", homeTip.transform, "35", 0, 0);
        home.AddComponent<AttributeTitleScript>().prompt = homeTip.transform;
        var fontColor = home.AddComponent<ButtonFontColorScript>();
        // The home button gets a second label, "Font", 25 units below its centre, and that label
        // is what ButtonFontColorScript receives.
        fontColor.font = MenuParts.Label("Font", home.transform, "35", 0, -25);
        MenuParts.Sprite("MoneyIcon", bar, "coin", 280, -40);
        // The money text is handed to BuyObjectScript later as label_money; the total score text
        // goes straight to the manager.
        var money = MenuParts.Text("Money", bar, "0", 330, -40);
        MenuParts.Label("TotalScoreTitle", bar, "57", 280, -70);
        manager.totalScore = MenuParts.Text("TotalScore", bar, "0", 360, -70);
        MenuParts.Label("RankTitle", root, "58", -430, 250);
        // The rank sprite starts as "rank_1". Both StoreScript and MilitaryRankAndEquipScript get
        // its transform below.
        var rank = MenuParts.Sprite("MilitaryRank", root, "rank_1", -380, 250);
        var levelBar = Kit.Obj("LevelBar", root, new Vector3(-300, 250, 0));
        levelBar.AddComponent<UISlider>();
        MenuParts.Text("LevelNum", levelBar.transform, "1", 0, 0);
        // The progress script is added after the UISlider and the LevelNum child exist. Unity runs
        // Awake inside AddComponent on an active object, so anything it looks up at that moment is
        // already there.
        levelBar.AddComponent<levelProgressBarScript>();
        manager.CameraNoise = MenuParts.Sprite("CameraNoise", root, "cameraNoise", -450, 300).gameObject;
        manager.CameraSecurity = MenuParts.Sprite("CameraSecurity", root, "cameraSecurity", 450, 300).gameObject;

        // Level select: the map with the chapter button, then the level buttons one at a time.
        var map = Kit.Obj("Map", root);
        MenuParts.Sprite("WorldMap", map.transform, "worldMap", 0, 0);
        // The single chapter button has a normal sprite and a "_light" variant. Its selectWaveNum
        // of 0 matches bigWaveNum 0 on the SelectWaveScript built near the end.
        var chapter = MenuParts.Button("Wave0", map.transform, "chapter_1", -200, 100, "chapter_1_light");
        chapter.AddComponent<howToPlayButtoncript>();
        var chapterScript = chapter.AddComponent<SelectLevel_WaveScript>();
        chapterScript.selectWaveNum = 0;
        chapterScript.levelInTroduce = MenuParts.Label("Introduce", chapter.transform, "83", 0, -40);
        var mapPanel = Kit.Add<MapScript>("MapScript");
        mapPanel.map = map.transform;

        // WaveSelect holds the title block (stats, arrows, back) and the twelve level buttons.
        // SelectWaveScript is later given both parts separately.
        var waveSelect = Kit.Obj("WaveSelect", root).transform;
        var waveTitle = Kit.Obj("WaveTitle", waveSelect).transform;
        // headShot and complete are handed to SelectWaveScript, while the high score label carries
        // its own display script instead.
        var headShot = MenuParts.Label("HeadShot", waveTitle, "54", 200, 150);
        var complete = MenuParts.Label("Completion", waveTitle, "55", 200, 120);
        MenuParts.Label("HighScore", waveTitle, "56", 200, 90).gameObject.AddComponent<DisplayPerLevelScoreScript1>();
        MenuParts.Button("LeftArrow", waveTitle, "arrow_left", -100, 0).AddComponent<SelectWave_LeftArrowScript>();
        MenuParts.Button("RightArrow", waveTitle, "arrow_right", 300, 0).AddComponent<SelectWave_RightArrowScript>();
        var back = MenuParts.LabelledButton("Back", waveTitle, "back", "41", 100, -200);
        back.AddComponent<SelectWave_BackScript>();
        var waves = Kit.Obj("Waves", waveSelect).transform;
        // Twelve buttons, i 0 to 11, which load "HowToPlay" and then "Map(2)" to "Map(12)".
        for (int i = 0; i < 12; i++) MainMenuParts.LevelButton(waves, i);

        // The store: the item lists (one page at a time) with their tabs and page arrows.
        var storeTitle = Kit.Obj("StoreTitle", root, new Vector3(150, 200, 0)).transform;
        var weaponTab = MenuParts.LabelledButton("WeaponTab", storeTitle, "storeTab", "36", -150, 0);
        weaponTab.AddComponent<SelectLevel_WeaponScript>();
        var toolkitTab = MenuParts.LabelledButton("ToolkitTab", storeTitle, "storeTab", "37", 0, 0);
        toolkitTab.AddComponent<SelectLevel_ToolkitScript>();
        toolkitTab.AddComponent<HowToPlay_PowerScript>();
        MenuParts.LabelledButton("CharacterTab", storeTitle, "storeTab", "38", 150, 0).AddComponent<SelectLevel_CharacteScript>();
        // Only the up arrow is given the page text. "PageNum" sits at (300, -200), halfway between
        // the up arrow at y -40 and the down arrow at y -360.
        MenuParts.Button("Up", storeTitle, "arrow_up", 300, -40).AddComponent<SelectLevel_UpScript>().pageNum = MenuParts.Text("PageNum", storeTitle, "1/1", 300, -200);
        MenuParts.Button("Down", storeTitle, "arrow_down", 300, -360).AddComponent<SelectLevel_DownScript>();

        var weaponList = Kit.Obj("WeaponList", root, new Vector3(150, 120, 0)).transform;
        // m16 keeps the entry whose id is "M-16" (index 1 in StoreWeapons) so the tutorial manager
        // can point at it as howToPlay.M16.
        GameObject m16 = null;
        for (int i = 0; i < MainMenuParts.StoreWeapons.Length; i++)
        {
            var entry = MainMenuParts.WeaponEntry(weaponList, i);
            if (MainMenuParts.StoreWeapons[i].id == "M-16") m16 = entry;
        }
        var toolkitList = Kit.Obj("ToolkitList", root, new Vector3(150, 120, 0)).transform;
        MainMenuParts.GrenadeEntry(toolkitList);
        // Each toolkit entry takes five prices and five values, one pair per index 0 to 4. For Hp
        // that is 300 to 1500 paired with 1200 to 2000. ToolkitEntry returns the buy button, so
        // the tutorial script lands on that button.
        MainMenuParts.ToolkitEntry(toolkitList, 1, "Hp", "47", new float[] { 300, 600, 900, 1200, 1500 }, new float[] { 1200, 1400, 1600, 1800, 2000 }).AddComponent<HowToPlay_Power_HpScript>();
        MainMenuParts.ToolkitEntry(toolkitList, 2, "Atk", "43", new float[] { 400, 800, 1200, 1600, 2000 }, new float[] { 5, 10, 15, 20, 25 }).AddComponent<HowToPlay_Power_AttackScript>();
        MainMenuParts.ToolkitEntry(toolkitList, 3, "moveSpeed", "48", new float[] { 300, 600, 900, 1200, 1500 }, new float[] { 33, 36, 39, 42, 45 }).AddComponent<HowToPlay_Power_SpeedScript>();
        var characterList = Kit.Obj("CharacterList", root, new Vector3(150, 120, 0)).transform;
        // SpecialForces costs 0 with defence 5; FutureSoldier costs 6000 with defence 10. See
        // CharacterEntry for how these grow.
        MainMenuParts.CharacterEntry(characterList, 0, "SpecialForces", 0, 5);
        MainMenuParts.CharacterEntry(characterList, 1, "FutureSoldier", 6000, 10);
        // StoreScript gets the frame, the title, the three lists, the rank and an empty Equip
        // object.
        var store = Kit.Add<StoreScript>("StoreScript");
        store.store = MenuParts.Sprite("StoreFrame", root, "storeFrame", 150, 0).transform;
        store.storeTitle = storeTitle;
        store.weapon = weaponList;
        store.toolkit = toolkitList;
        store.character = characterList;
        store.militaryRank = rank.transform;
        store.equip = Kit.Obj("Equip", root).transform;

        // The equip bars beside the model: main and second weapon, and the swap button.
        var equipBar = Kit.Obj("EquipBar", root, new Vector3(-320, -200, 0)).transform;
        var mainBar = MenuParts.LabelledButton("MainEquipBar", equipBar, "Equip_1", "60", -60, 0);
        mainBar.AddComponent<SelectLevel_Store_MainEquipBarSelectScript>();
        var viceBar = MenuParts.LabelledButton("ViceEquipBar", equipBar, "Equip_1", "61", 60, 0);
        viceBar.AddComponent<SelectLevel_Store_ViceEquipBarSelectScript1>();
        var replace = MenuParts.Button("EquipReplace", equipBar, "MP9", 0, -60, "MP9_light");
        // The swap button uses the MP9 art with a light variant, and holds a "SlotNum" text
        // reading "1" at (30, 0) inside it.
        replace.AddComponent<SelectLevel_EquipReplacecript>().uiLabel = MenuParts.Text("SlotNum", replace.transform, "1", 30, 0);
        replace.AddComponent<HowToPlay_ReplaceScript>();
        var equipFence = MainMenuParts.WeaponRack(equipBar, "EquipFence", -60);
        var viceEquipFence = MainMenuParts.WeaponRack(equipBar, "ViceEquipFence", 60);
        var equip = Kit.Add<MilitaryRankAndEquipScript>("MilitaryRankAndEquipScript");
        equip.militaryRank = rank.transform;
        equip.equipFence = equipFence;
        equip.viceEquipFence = viceEquipFence;
        equip.character = characters;

        // The buy window (shown when money is short) and the collider that shields the rest meanwhile.
        var buyWindow = Kit.Obj("BuyWindow", root, new Vector3(0, 0, -10));
        buyWindow.AddComponent<EnterAndCancelPromptScript>();
        MenuParts.Sprite("Frame", buyWindow.transform, "promptFrame", 0, 0);
        // The message label's script is given the same key, "40", that the label was built with.
        MenuParts.Label("Message", buyWindow.transform, "40", 0, 40).gameObject.AddComponent<SpecialFontInPromptScript>().key = "40";
        MenuParts.LabelledButton("BuyWindowBuy", buyWindow.transform, "buy", "39", -80, -40).AddComponent<SelectLevel_Store_BuyWindow_BuyScript>();
        MenuParts.LabelledButton("BuyWindowDismiss", buyWindow.transform, "ok", "17", 80, -40).AddComponent<SelectLevel_Store_BuyWindow_DismissScript>();
        var isolation = Kit.Obj("Isolation", root, new Vector3(0, 0, -5));
        isolation.AddComponent<BoxCollider>();
        // A 1-unit box scaled to 1024 by 768 gives a collider of that size centred on the root
        // origin.
        isolation.transform.localScale = new Vector3(1024, 768, 1);
        isolation.AddComponent<IsolationButtonScript>();
        var buy = Kit.Add<BuyObjectScript>("BuyObjectScript");
        buy.buyWindow = buyWindow.transform;
        buy.label_money = money;

        // Options: music, sound and auto aim on/off, quality and full screen.
        var optionPanel = Kit.Obj("OptionPanel", root);
        var o = optionPanel.transform;
        MenuParts.Sprite("Frame", o, "optionFrame", 0, 0);
        MenuParts.Label("Title", o, "32", 0, 150);
        var option = Kit.Add<OptionScript>("OptionScript");
        option.option = o;
        MenuParts.Label("MusicTitle", o, "9", -150, 80);
        var musicOn = MainMenuParts.Switch(o, "MusicOn", true, 80);
        // Both buttons of a pair share one script type. Only the "on" button sets turnOnOrTurnOff
        // to true; the "off" button leaves it at its default.
        musicOn.AddComponent<SelectLevel_Option_MusicScript>().turnOnOrTurnOff = true;
        var musicOff = MainMenuParts.Switch(o, "MusicOff", false, 80);
        musicOff.AddComponent<SelectLevel_Option_MusicScript>();
        MenuParts.Label("SoundTitle", o, "10", -150, 20);
        var soundOn = MainMenuParts.Switch(o, "SoundOn", true, 20);
        soundOn.AddComponent<SelectLevel_Option_SoundScript>().turnOnOrTurnOff = true;
        var soundOff = MainMenuParts.Switch(o, "SoundOff", false, 20);
        soundOff.AddComponent<SelectLevel_Option_SoundScript>();
        MenuParts.Label("AutoAimTitle", o, "49", -150, -40);
        var aimOn = MainMenuParts.Switch(o, "AutoAimOn", true, -40);
        aimOn.AddComponent<SelectLevel_Option_AutoAimScript>().turnOnOrTurnOff = true;
        var aimOff = MainMenuParts.Switch(o, "AutoAimOff", false, -40);
        aimOff.AddComponent<SelectLevel_Option_AutoAimScript>();
        // OptionScript receives the UIImageButton read from each of the six switch objects, as
        // on/off pairs for music, sound and auto aim.
        option.turnOnMusicButton = musicOn.GetComponent<UIImageButton>();
        option.turnOffMusicButton = musicOff.GetComponent<UIImageButton>();
        option.turnOnSoundButton = soundOn.GetComponent<UIImageButton>();
        option.turnOffSoundButton = soundOff.GetComponent<UIImageButton>();
        option.turnOnAutoAimButton = aimOn.GetComponent<UIImageButton>();
        option.turnOffAutoAimButton = aimOff.GetComponent<UIImageButton>();
        // Quality and full screen sit side by side at x -60 and 60, y -110. Each has an icon and a
        // "Highlight" sprite passed as button_Background.
        var quality = MenuParts.Button("Quality", o, "optionButton", -60, -110);
        var selectQuality = quality.AddComponent<SelectQualityScript>();
        selectQuality.qualityIcon_GameObject = MenuParts.Sprite("Icon", quality.transform, "quality_1", 0, 0).transform;
        selectQuality.button_Background = MenuParts.Sprite("Highlight", quality.transform, "optionLight", 0, 0).transform;
        var fullScreen = MenuParts.Button("FullScreen", o, "optionButton", 60, -110);
        var selectFullScreen = fullScreen.AddComponent<SelectFullScreenScript>();
        selectFullScreen.uiSprite_GameObject = MenuParts.Sprite("Icon", fullScreen.transform, "FullScreen", 0, 0).transform;
        selectFullScreen.uiLabel = MenuParts.Label("Label", fullScreen.transform, "4", 0, -30);
        selectFullScreen.button_Background = MenuParts.Sprite("Highlight", fullScreen.transform, "optionLight", 0, 0).transform;

        // Missions.
        var missionWindow = Kit.Obj("MissionWindow", root);
        missionWindow.AddComponent<ExitMissionScript>();
        MenuParts.Sprite("Frame", missionWindow.transform, "missionFrame", 0, 0);
        MenuParts.Label("Title", missionWindow.transform, "33", 0, 150);
        MenuParts.Label("Text", missionWindow.transform, "53", 0, 80);
        var missionIcon = MenuParts.Sprite("MissionIcon", missionWindow.transform, "missionIcon", -200, 80);
        // NGUI sends hover and click events only to objects with a collider, hence the BoxCollider
        // on the icon.
        missionIcon.gameObject.AddComponent<BoxCollider>();
        // The hover text sits outside the window, which MissionScript turns on whole every frame.
        var missionIntroduce = MenuParts.Label("MissionIntroduce", root, "53", -200, 40).gameObject;
        // The hover text starts hidden; the icon script is given its transform.
        missionIntroduce.active = false;
        missionIcon.gameObject.AddComponent<SelectLevel_Mission_missionIconScript>().missionIntroduce = missionIntroduce.transform;
        var mission = Kit.Add<MissionScript>("MissionScript");
        mission.missionWindow = missionWindow;

        // Achievements: 21 tiles, the hover details, and the board that pops up when one is won.
        var achievementPanel = Kit.Obj("AchievementPanel", root, new Vector3(-300, 150, 0));
        var details = Kit.Obj("AchievementDetails", root, new Vector3(0, -250, 0)).transform;
        var achievementName = MenuParts.Text("AchievementName", details, "", 0, 40);
        achievementName.gameObject.AddComponent<UILocalize>();
        // Name and description each carry UILocalize plus a typewriter. All 21 tiles are handed
        // the same name, description, money and progress objects, so they share one details panel.
        var nameTyper = achievementName.gameObject.AddComponent<TypewriterEffectPro_landelia>();
        var achievementIntroduce = MenuParts.Text("AchievementIntroduce", details, "", 0, 0);
        achievementIntroduce.gameObject.AddComponent<UILocalize>();
        var introduceTyper = achievementIntroduce.gameObject.AddComponent<TypewriterEffectPro_landelia>();
        var achievementMoney = MenuParts.Text("AchievementMoney", details, "", 200, 0);
        var progress = Kit.Obj("Progress", details, new Vector3(0, -40, 0));
        progress.AddComponent<UISlider>();
        MenuParts.Text("Value", progress.transform, "", 0, 0);
        for (int i = 0; i < 21; i++)
        {
            // id is 1-based. Tile i 0 has id "1", sprite "achievement1_1" and name key "120"; tile
            // i 20 has id "21" and key "140".
            string id = (i + 1).ToString();
            var tile = MenuParts.Button("achievement_" + i, achievementPanel.transform, "achievement" + id + "_1", 0, 0);
            var tileScript = tile.AddComponent<SelectAchievementScript>();
            tileScript.id = id;
            tileScript.name_string = (120 + i).ToString();
            // The description keys are those of the notices (540 + notice index) that the levels show too.
            int notice = i == 0 ? 0 : i == 1 ? 12 : i <= 12 ? i - 1 : i == 13 ? 13 : i;
            tileScript.introduce_string = (540 + notice).ToString();
            // Own every weapon and every character pay fixed sums (AchievementScript); the others their price.
            tileScript.money = id == "2" ? 10000 : id == "14" ? 1000 : 500 + 250 * (i % 4);
            tileScript._name = achievementName;
            tileScript._introduce = achievementIntroduce;
            tileScript._money = achievementMoney;
            tileScript.progress = progress;
            tileScript.typewriterEffectPro_name = nameTyper;
            tileScript.typewriterEffectPro_intrduce = introduceTyper;
            tile.AddComponent<AchievementIconMoveScript>();
        }
        // The layout script gets the whole panel as its single achievement parent.
        layout.achievementButton = new[] { achievementPanel.transform };

        var popup = Kit.Obj("AchievementUI", root, new Vector3(0, 200, -20));
        var board = Kit.Obj("AchievementBoard", popup.transform);
        MenuParts.Sprite("Frame", board.transform, "achievementBoard", 0, 0);
        var achievementUI = popup.AddComponent<AchievementUI>();
        achievementUI.label = MenuParts.Label("Label", board.transform, "552", 0, 10);
        achievementUI.reward = MenuParts.Text("Reward", board.transform, "", 0, -20);
        // The three sprites pair by index with these descriptions and match tiles 2, 14 and 5. Key
        // 552 is tile 2's description (notice 12), 553 is tile 14's (notice 13), and 543 is tile
        // 5's (i 4, notice 3).
        achievementUI.sprites = new[] { "achievement2_2", "achievement14_2", "achievement5_2" }
            .Select(s => MenuParts.Sprite(s, board.transform, s, -150, 0).gameObject).ToArray();
        achievementUI.descriptions = new[] { "552", "553", "543" };
        achievementUI.board = board;
        // Two 0.5-second clips, show and hide, go on the popup. playAutomatically is turned off so
        // Unity does not start the default clip by itself when the object becomes active.
        achievementUI.anim = Kit.Clips(popup, 0.5f, "achivementAnimShow", "achivementAnimHide");
        achievementUI.anim.playAutomatically = false;
        // AchievementScript reaches the board both through achievementUI and directly as
        // ani_Board. Its coin text sits on the board at (100, -20), beside the reward text at (0,
        // -20).
        var achievement = Kit.Add<AchievementScript>("AchievementScript");
        achievement.achievement = achievementPanel.transform;
        achievement.achievementUI = achievementUI;
        achievement.ani_Board = board;
        achievement.getCoinNum = MenuParts.Text("Coin", board.transform, "", 100, -20);

        // The store tutorial (steps 17 to 26) and the level select hints.
        var tutorial = Kit.Obj("Tutorial", root, new Vector3(0, -320, -15)).transform;
        var howToPlay = Kit.Add<HowToPlayManagerScript>("HowToPlayManagerScript");
        howToPlay.shop = storeTab;
        howToPlay.mainMenuUIManager = manager;
        howToPlay.M16 = m16;
        // Ten step panels, 17 to 26, all stacked at the tutorial origin. Their text keys run 102
        // to 111, which is the step number plus 85 in the Step calls.
        howToPlay.seventeen_Step_DisplayGameObject = MainMenuParts.Step(tutorial, 17, "102");
        howToPlay.eightteen_Step_DisplayGameObject = MainMenuParts.Step(tutorial, 18, "103");
        howToPlay.twenty_Step_DisplayGameObject = MainMenuParts.Step(tutorial, 19, "104");
        howToPlay.nineteen_Step_DisplayGameObject = MainMenuParts.Step(tutorial, 20, "105");
        howToPlay.twentyOne_Step_DisplayGameObject = MainMenuParts.Step(tutorial, 21, "106");
        howToPlay.twentyTwo_Step_DisplayGameObject = MainMenuParts.Step(tutorial, 22, "107");
        howToPlay.twentyThree_Step_DisplayGameObject = MainMenuParts.Step(tutorial, 23, "108");
        howToPlay.twentyFour_Step_DisplayGameObject = MainMenuParts.Step(tutorial, 24, "109");
        howToPlay.twentyFive_Step_DisplayGameObject = MainMenuParts.Step(tutorial, 25, "110");
        howToPlay.twentySix_Step_DisplayGameObject = MainMenuParts.Step(tutorial, 26, "111");
        var npc = Kit.Add<NPCWritingDisplayScript>("NPCWritingDisplayScript");
        npc.mainMenuUIManager = manager;
        // Both level select hints sit at the same spot, 40 above the tutorial origin.
        npc.indicateClickWaveButton = MenuParts.Label("IndicateClickWave", tutorial, "89", 0, 40);
        npc.indicateClickWaveOneButton = MenuParts.Label("IndicateClickWaveOne", tutorial, "90", 0, 40);

        // bigWaveNum 0 ties this script to the chapter button whose selectWaveNum is 0. It also
        // gets the store script and the title stat labels.
        var selectWave = Kit.Add<SelectWaveScript>("SelectWave0Script");
        selectWave.waveTitle = waveTitle;
        selectWave.waves = waves;
        selectWave.storeScript = store;
        selectWave.bigWaveNum = 0;
        selectWave.gameComplete = complete;
        selectWave.HeadShotNumFont = headShot;

        // The manager is wired last because every object it points to must already exist.
        // selectWave holds one entry, matching the one chapter.
        manager.selectWave = new[] { selectWave };
        manager.selectLevelStore = store;
        manager.selectLevelOption = option;
        manager.selectLevelAchievement = achievement;
        manager.selectLevelMap = mapPanel;
        manager.buyObject = buy;
        manager.selectLevelMission = mission;
        manager.militaryRankAndEquip = equip;
        manager.rotateChange = rotate;
    }
}

/// <summary>
/// Shared builders for the store entries, level buttons, tabs, switches, tutorial steps and
/// character models, plus the weapon table that drives the weapon entries.
/// </summary>
static class MainMenuParts
{
    // Store data per weapon: name, price, attack, fire rate (MP9 and HandGun are owned from the start).
    public static readonly (string id, float price, float attack, float fireRate)[] StoreWeapons =
    {
        ("MP9", 0, 20, 10), ("M-16", 1500, 30, 12), ("HandGun", 0, 15, 5), ("Gatling", 3000, 40, 20),
        ("DJ", 2500, 60, 4), ("AWP", 4000, 100, 2), ("RGP", 5000, 150, 1), ("Gatlingmk2", 6000, 55, 25),
        ("LaserGun", 8000, 80, 15), ("RPG2", 10000, 200, 1),
    };

    // A character model: an Animation with a clip for each weapon it can hold, and the hand that holds them.
    public static Transform CharacterModel(Transform parent, string name)
    {
        var model = Kit.Obj(name, parent);
        // Each clip is made with length 1. The hand sits at Bip01/Bip01 R Hand, offset (0.3, 1,
        // 0), with one child object per name in MenuParts.Weapons.
        Kit.Clips(model, 1f, "MP9", "M-16", "Gatling", "DJ", "RPG", "AWP", "Gatlingmk2", "handgun", "lasergun", "RPG2");
        var hand = Kit.Obj("Bip01 R Hand", Kit.Obj("Bip01", model.transform).transform, new Vector3(0.3f, 1, 0)).transform;
        foreach (var weapon in MenuParts.Weapons) Kit.Obj(weapon, hand);
        return model.transform;
    }

    // A rack of weapon models that shows the equipped one.
    public static Transform WeaponRack(Transform parent, string name, float x)
    {
        // The rack is placed 50 above its bar at the given x and holds one child per name in
        // MenuParts.Weapons.
        var rack = Kit.Obj(name, parent, new Vector3(x, 50, 0)).transform;
        foreach (var weapon in MenuParts.Weapons) Kit.Obj(weapon, rack);
        return rack;
    }

    public static GameObject Tab(string name, Transform parent, string icon, string key, float x)
    {
        // The tab button has "tab" art with light and press variants. Its icon is at x -30 and its
        // label at x 15, the children later found by the names "Icon" and "Font".
        var tab = MenuParts.Button(name, parent, "tab", x, 0, "tab_light", "tab_press");
        MenuParts.Sprite("Icon", tab.transform, icon, -30, 0);
        MenuParts.Label("Font", tab.transform, key, 15, 0);
        return tab;
    }

    public static GameObject Switch(Transform parent, string name, bool on, float y)
    {
        // Worked values: on gives sprite "on", key "50" at x 50; off gives sprite "off", key "51"
        // at x 150. The pair is 100 apart on the same row.
        return MenuParts.LabelledButton(name, parent, on ? "on" : "off", on ? "50" : "51", on ? 50 : 150, y);
    }

    public static GameObject Step(Transform parent, int step, string key)
    {
        // The arrow sits 200 left of the step text, and the text is centred on the panel.
        var panel = Kit.Obj("Step" + step, parent);
        MenuParts.Sprite("Arrow", panel.transform, "tutorialArrow", -200, 0);
        MenuParts.Label("Text", panel.transform, key, 0, 0);
        return panel;
    }

    // Level button i: HowToPlay for the tutorial, then Map(2) to Map(12); Map(11) is the endless survival and
    // Map(12) the bonus level that opens after 25 survived waves.
    public static void LevelButton(Transform waves, int i)
    {
        // Every holder is at (100, 0, 0), so all twelve overlap; they are shown one at a time.
        var holder = Kit.Obj("wavesButton_" + i, waves, new Vector3(100, 0, 0));
        var enter = MenuParts.Button("Enter", holder.transform, "levelFrame", 0, 0, "levelFrame_light", "levelFrame_press");
        enter.AddComponent<howToPlayButtoncript>();
        var level = enter.AddComponent<EnterLevelScript>();
        // i 1 gives "Map(2)" and i 11 gives "Map(12)", so Map(1) is never named here.
        level.levelName = i == 0 ? "HowToPlay" : "Map(" + (i + 1) + ")";
        level.levelImage = MenuParts.Sprite("LevelImage", enter.transform, "level_" + i, 0, 20);
        // Worked keys: i 0 → "70", i 10 → "86", i 11 → "71", and every other i → "69". For
        // example, i 3 shows key 69 with "3" appended through TextAddDetailScript.
        string nameKey = i == 0 ? "70" : i == 10 ? "86" : i == 11 ? "71" : "69";
        var name = MenuParts.Label("Label", enter.transform, nameKey, 0, -60);
        if (nameKey == "69") name.gameObject.AddComponent<TextAddDetailScript>().addDetail = i.ToString();
        level.Lock = MenuParts.Sprite("Lock", enter.transform, "lock", 0, 0).gameObject;
        var medal = Kit.Obj("Medal", enter.transform, new Vector3(60, 60, 0));
        MenuParts.Sprite("PerfectMedal", medal.transform, "perfectMedal", 0, 0);
        MenuParts.Sprite("Trophy", medal.transform, "trophy", 20, 0);
        level.medal = medal;
        // The intro keys follow the same cases: i 0 → "72", i 10 → "85", i 11 → "87", the rest →
        // "84".
        string introKey = i == 0 ? "72" : i == 10 ? "85" : i == 11 ? "87" : "84";
        level.introduce = MenuParts.Label("Introduce", holder.transform, introKey, 0, -100);
        level.introduce.gameObject.AddComponent<TypewriterEffectPro>();
        // uiLocalize is taken from the same introduce label that gets the typewriter.
        level.uiLocalize = level.introduce.GetComponent<UILocalize>();
        // Every level button is given waveNum 0, the same single chapter as the wave select.
        level.waveNum = 0;
    }

    // A store entry for a weapon: picture, price, attack, fire rate, five upgrade stars, the buy/upgrade button,
    // the try/equip button and the "equipped" mark.
    public static GameObject WeaponEntry(Transform list, int i)
    {
        var w = StoreWeapons[i];
        // Four rows per cycle, 80 apart: i 0 and i 4 are at y 0, i 5 at -80, i 3 and i 7 at -240.
        var entry = Kit.Obj("weapon_" + i, list, new Vector3(0, -80 * (i % 4), 0));
        var e = entry.transform;
        MenuParts.Sprite("Frame", e, "storeItemFrame", 0, 0);
        MenuParts.Sprite("Icon", e, w.id, -200, 0);
        MenuParts.Text("Name", e, w.id, -200, -25);
        var buyButton = MenuParts.LabelledButton("Buy", e, "buy", "39", 150, 0);
        var buy = buyButton.AddComponent<SelectLevel_Store_Weapon_BuyScript>();
        buy.objectName = w.id;
        // Weapons bought with money start their upgrade prices at half the price; the free MP9 and
        // HandGun start at 500. For example, M-16 1500 gives 750.
        float basePrice = w.price > 0 ? w.price / 2 : 500;
        buy.initObjectPrice = w.price;
        buy.initObjectAttack = w.attack;
        buy.initObjectFireRate = w.fireRate;
        // M-16 gives Steps(750, 0.5) = 750, 1125, 1500, 1875, 2250; MP9 gives Steps(500, 0.5) =
        // 500, 750, 1000, 1250, 1500.
        buy.objectPrice = Steps(basePrice, 0.5f);
        // Starting at 1.2 × base with step 0.2/1.2 adds 20% of the base each level. M-16 attack 30
        // gives 36, 42, 48, 54, 60; MP9 fire rate 10 gives 12, 14, 16, 18, 20.
        buy.objectAttack = Steps(w.attack * 1.2f, 0.2f / 1.2f);
        buy.objectFireRate = Steps(w.fireRate * 1.2f, 0.2f / 1.2f);
        MenuParts.Label("PriceTitle", e, "42", -100, 20);
        buy.displayPrice = MenuParts.Text("Price", e, "", -40, 20);
        MenuParts.Label("AttackTitle", e, "43", -100, 0);
        buy.displayAttack = MenuParts.Text("Attack", e, "", -40, 0);
        MenuParts.Label("FireRateTitle", e, "44", -100, -20);
        buy.displayFireRate = MenuParts.Text("FireRate", e, "", -40, -20);
        buy.star = Stars(e);
        // The "equipped" mark is a label over a frame, 25 above the icon, handed to the buy script
        // as lockFont and lockFrame.
        var mark = Kit.Obj("Equipped", e, new Vector3(-200, 25, 0)).transform;
        buy.lockFont = MenuParts.Label("Text", mark, "100", 0, 0).transform;
        buy.lockFrame = MenuParts.Sprite("Frame", mark, "equippedFrame", 0, 0).transform;
        var preview = MenuParts.LabelledButton("Preview", e, "preview", "99", 250, 0);
        preview.AddComponent<SelectLevel_Store_Weapon_PreviewScript>().objectName = w.id;
        // The buy script is given the preview script on the same entry, read back from the preview
        // button.
        buy.selectLevel_Store_Weapon_PreviewScript = preview.GetComponent<SelectLevel_Store_Weapon_PreviewScript>();
        // Tutorial hooks exist only for MP9's buy button and M-16's buy and preview buttons.
        if (w.id == "MP9") buyButton.AddComponent<HowToPlay_M9_BuyScript>();
        if (w.id == "M-16")
        {
            buyButton.AddComponent<HowToPlay_M16_BuyScript>();
            preview.AddComponent<HowToPlay_M16_EquipScript>();
        }
        return entry;
    }

    // Five values: first, then each next one `step` times the first higher.
    public static float[] Steps(float first, float step)
    {
        // Each value is round(first × (1 + step × k)) for k 0 to 4, using Math.Round's default
        // round-half-to-even. DJ fire rate 4 gives 4.8, 5.6, 6.4, 7.2, 8 → 5, 6, 6, 7, 8.
        return Enumerable.Range(0, 5).Select(k => (float)System.Math.Round(first * (1 + step * k))).ToArray();
    }

    public static UISprite[] Stars(Transform entry)
    {
        // Five dark stars at x 20, 35, 50, 65 and 80, each 25 below the entry centre.
        return Enumerable.Range(0, 5).Select(k => MenuParts.Sprite("Star_" + k, entry, "darkStar", 20 + 15 * k, -25)).ToArray();
    }

    public static void GrenadeEntry(Transform list)
    {
        // The grenade entry is made without an offset and has no stars or upgrade table. It
        // charges a fixed 200 per purchase, and its "Num" text is kept up by its own script.
        var entry = Kit.Obj("toolkit_0", list).transform;
        MenuParts.Sprite("Frame", entry, "storeItemFrame", 0, 0);
        MenuParts.Sprite("Icon", entry, "grenades", -200, 0);
        MenuParts.Label("Name", entry, "46", -200, -25);
        MenuParts.Label("PriceTitle", entry, "42", -100, 20);
        var price = MenuParts.Text("Price", entry, "200", -40, 20);
        var buyButton = MenuParts.LabelledButton("Buy", entry, "buy", "39", 150, 0);
        var buy = buyButton.AddComponent<SelectLevel_Store_Toolkit_BuyScript>();
        buy.needToSpendMoney = true;
        buy.objectName = "grenades";
        buy.objectMoney = 200;
        buy.displayPrice = price;
        buy.displayObjectNum = MenuParts.Text("Count", entry, "X0", -100, -20);
        var num = MenuParts.Text("Num", entry, "0", -40, -20);
        var numScript = num.gameObject.AddComponent<SelectLevel_Store_Toolkit_NumScript>();
        numScript.objectName = "grenades";
        numScript.grenadesNum = num;
    }

    public static GameObject ToolkitEntry(Transform list, int i, string id, string nameKey, float[] prices, float[] values)
    {
        // Rows repeat every three entries, 80 apart: toolkit_1 is at -80, toolkit_2 at -160 and
        // toolkit_3 back at y 0.
        var entry = Kit.Obj("toolkit_" + i, list, new Vector3(0, -80 * (i % 3), 0)).transform;
        MenuParts.Sprite("Frame", entry, "storeItemFrame", 0, 0);
        MenuParts.Sprite("Icon", entry, id, -200, 0);
        MenuParts.Label("Name", entry, nameKey, -200, -25);
        // Unlike the grenade, these use key "97" on the button and needToSpendMoney false.
        // objectMoney is the index-0 price, for example 300 for Hp.
        var buyButton = MenuParts.LabelledButton("Buy", entry, "buy", "97", 150, 0);
        var buy = buyButton.AddComponent<SelectLevel_Store_Toolkit_BuyScript>();
        buy.needToSpendMoney = false;
        buy.objectName = id;
        buy.objectMoney = prices[0];
        buy.objectPrice = prices;
        buy.objectAttribute = values;
        buy.initAttribute = 0;
        MenuParts.Label("PriceTitle", entry, "42", -100, 20);
        buy.displayPrice = MenuParts.Text("Price", entry, "", -40, 20);
        MenuParts.Label("ValueTitle", entry, nameKey, -100, 0);
        buy.displayAttribute = MenuParts.Text("Value", entry, "", -40, 0);
        buy.star = Stars(entry);
        return buyButton;
    }

    public static void CharacterEntry(Transform list, int i, string id, float price, float defence)
    {
        // Two rows, 120 apart: character_0 is at y 0 and character_1 at -120.
        var entry = Kit.Obj("character_" + i, list, new Vector3(0, -120 * (i % 2), 0)).transform;
        MenuParts.Sprite("Frame", entry, "storeItemFrame", 0, 0);
        MenuParts.Sprite("Icon", entry, id, -200, 0);
        MenuParts.Text("Name", entry, id, -200, -25);
        var buyButton = MenuParts.LabelledButton("Buy", entry, "buy", "39", 150, 0);
        var buy = buyButton.AddComponent<SelectLevel_Store_Character_BuyScript>();
        buy.objectName = id;
        buy.objectMoney = price;
        // Upgrade prices start at a quarter of the price and add that much each step.
        // FutureSoldier 6000 gives 1500, 3000, 4500, 6000, 7500; the free SpecialForces starts at
        // 1000 and gives 1000 to 5000.
        buy.objectPrice = Steps(price > 0 ? price / 4 : 1000, 1f);
        // Defence starts at double the base and adds the base each step. Defence 5 gives 10, 15,
        // 20, 25, 30; defence 10 gives 20 to 60.
        buy.objectDefence = Steps(defence * 2, 0.5f);
        buy.initObjectDefence = defence;
        MenuParts.Label("PriceTitle", entry, "42", -100, 20);
        buy.displayPrice = MenuParts.Text("Price", entry, "", -40, 20);
        MenuParts.Label("DefenceTitle", entry, "45", -100, 0);
        buy.displayDefence = MenuParts.Text("Defence", entry, "", -40, 0);
        buy.star = Stars(entry);
        var mark = Kit.Obj("Equipped", entry, new Vector3(-200, 25, 0)).transform;
        buy.lockFont = MenuParts.Label("Text", mark, "100", 0, 0).transform;
        buy.lockFrame = MenuParts.Sprite("Frame", mark, "equippedFrame", 0, 0).transform;
        var preview = MenuParts.LabelledButton("Preview", entry, "preview", "99", 250, 0);
        preview.AddComponent<SelectLevel_Store_Character_PreviewScript>().objectName = id;
        buy.selectLevel_Store_Character_PreviewScript = preview.GetComponent<SelectLevel_Store_Character_PreviewScript>();
    }
}
