// The tutorial level HowToPlay (HowToPlayInSceneScript and its step scripts on the shared level parts) and the
// weapon test bench TestBullet. Tutorial text keys 570-582.
using UnityEngine;

static partial class LevelParts
{
    // An NPC prompt of the tutorial: a head and a text; hidden until its step shows it.
    static Transform NpcPrompt(string name, Transform parent, string key)
    {
        var panel = Kit.Obj(name, parent).transform;
        Kit.Sprite("Npc", panel, "npcHead");
        Kit.Label("Text", panel, "", key);
        return panel;
    }

    static Transform Hide(Transform t)
    {
        t.gameObject.SetActiveRecursively(false);
        return t;
    }

    static Transform[] Points(string name, params Vector3[] at)
    {
        return System.Array.ConvertAll(at, p => Kit.Obj(name, null, p).transform);
    }

    static void BuildHowToPlay()
    {
        var b = StartBattle(At(0, -200));

        var sounds = Kit.Add<MusicAndSoundManagerScript>("MusicAndSoundManagerScript");
        sounds.Type_Sound = Sfx(Kit.Obj("Type", sounds.transform), "Type");
        sounds.enterPrompt = Sfx(Kit.Obj("EnterPrompt", sounds.transform), "EnterPrompt");
        sounds.cancelPrompt = Sfx(Kit.Obj("CancelPrompt", sounds.transform), "CancelPrompt");
        sounds.button_Music = new GameObject[0];

        var ui = Kit.Obj("HowToPlayUI", b.anchor).transform;
        var startMission = Kit.Sprite("StartMission", ui, "missionStart").transform;
        var control = Kit.Obj("ControlSheet", ui).transform;
        Kit.Sprite("Keys", control, "controlSheet");
        Kit.Label("Text", control, "", "570");
        var controlOk = Kit.Button("OK", control, "button", "buttonHover", "buttonPressed");
        Kit.Label("Label", controlOk.transform, "", "582");
        var oneOk = controlOk.AddComponent<HowToPlay_One_OKScript>();
        var allOk = Kit.Button("PromptOK", ui, "button", "buttonHover", "buttonPressed");
        Kit.Label("Label", allOk.transform, "", "582");
        var nextOk = allOk.AddComponent<HowToPlay_AllSteps_OkScript>();

        var block = TriggerBox("DestinationBlock", null, At(0, -120), new Vector3(20, 20, 20));
        Look(block, Color.green);
        var blockScript = block.AddComponent<HowToPlay_Four_EnterBlockScript>();
        // The steps place the arrow; its child bobs in local space (HowToPlay_Arrow_moveScript), so it stays over its mark.
        var arrow = Kit.Obj("Arrow", null, new Vector3(0, 13, -120));
        var bob = Kit.Obj("Bob", arrow.transform);
        Look(bob, Color.yellow);
        bob.AddComponent<HowToPlay_Arrow_moveScript>();
        // Step 7's health pack: the block script that ends step 7 and opens step 8's prompt (the blood-block script
        // moves on without end_Seven_Step, and step 8's prompt then never opens).
        var bloodBlock = Pickup<HPBag>("BloodBlock", At(0, -60), 0);
        var bloodScript = bloodBlock.AddComponent<HowToPlay_Four_EnterBlockScript>();
        var coin = TriggerBox("Coin", null, At(0, -40), new Vector3(6, 6, 6));
        Look(coin, Color.yellow);
        coin.AddComponent<HowToPlay_CoinScript>();

        // A tall tank (the mesh collider is its unit box, scaled), so that the level aim line meets it.
        var barrel = Kit.Obj("OilBarrel", b.scene, new Vector3(0, 6, 140));
        barrel.transform.localScale = new Vector3(6, 12, 6);
        barrel.AddComponent<MeshCollider>();
        Look(barrel, Color.red);
        var explosive = barrel.AddComponent<Explosive>();
        explosive.HP = 30;
        explosive.exploRange = 35;
        explosive.exploDamage = 300;
        explosive.explosionPrefab = b.explosion;
        explosive.attackedColor = Color.yellow;
        explosive.lastTime = 0.3f;
        barrel.AddComponent<HowToPlay_Thirteen_Step_oilBarrelScript>();

        var inGame = b.hud.transform;
        var infiniteGrenades = Kit.Sprite("GrenadeInfinite", inGame, "grenadeInfinite").gameObject;

        var go = Kit.Obj("HowToPlay");
        var h = go.AddComponent<HowToPlayInSceneScript>();
        h.startMission = startMission;
        h.inGameUIMain = b.ui;
        h.three_step_controlPrompt = Hide(control);
        h.four_step_Destination = block.transform;
        h.four_step_DestinationArrow = arrow.transform;
        h.four_step_npcPromptWriting = Hide(NpcPrompt("Prompt4", ui, "571"));
        h.five_step_ChangeWeapon = Hide(NpcPrompt("Prompt5", ui, "572"));
        h.QIcon = Kit.Sprite("Q", ui, "keyQ").transform;
        h.QIcon_2 = Kit.Sprite("Q2", ui, "keyQArrow").transform;
        h.six_step_enemy = b.enemies["CloseSoldier"].transform;
        h.six_step_enemyPostion = Kit.Obj("EnemyPoint6", null, At(0, -60)).transform;
        h.six_step_npcPromptWriting = Hide(NpcPrompt("Prompt6", ui, "573"));
        h.seven_step_bloodBlock = bloodBlock.transform;
        h.seven_step_npcPrompt = Hide(NpcPrompt("Prompt7", ui, "574"));
        h.eight_step_npcPrompt = Hide(NpcPrompt("Prompt8", ui, "575"));
        h.space = Kit.Sprite("Space", ui, "keySpace").gameObject;
        h.nine_step_enemy = new[] { b.enemies["CloseSoldier"].transform, b.enemies["CloseSoldier"].transform, b.enemies["CloseSoldier"].transform };
        h.nine_step_enemyPosition = Points("EnemyPoint9", At(-6, 0), At(0, 15), At(6, 30));
        h.ten_step_npcPrompt = Hide(NpcPrompt("Prompt10", ui, "576"));
        h.R = Kit.Sprite("R", ui, "keyR").transform;
        h.R_Event_NpcPrompt = Hide(NpcPrompt("Prompt11", ui, "577"));
        h.eleven_step_enemy = new[] { b.enemies["CloseSoldier"].transform, b.enemies["CloseSoldier"].transform };
        h.eleven_step_enemyPosition = Points("EnemyPoint12", At(-8, 70), At(8, 90));
        h.eleven_step_npcPrompt = Hide(NpcPrompt("Prompt12", ui, "578"));
        // The bullet time arrow sits under the E hint, which step 12 hides on E and at its end.
        h.E = Kit.Sprite("E", ui, "keyE").gameObject;
        h.eleven_step_SP = Hide(Kit.Sprite("BulletTimeArrow", h.E.transform, "arrowBulletTime").transform);
        h.twelve_step_enemy = new[] { b.enemies["GunSoldier"].transform, b.enemies["GunSoldier"].transform };
        h.twelve_step_enemyPosition = Points("EnemyPoint13", At(-6, 150), At(6, 150));
        h.twelve_step_npcPrompt = Hide(NpcPrompt("Prompt13", ui, "579"));
        h.thirteen_step_npcPrompt = Hide(NpcPrompt("Prompt14", ui, "580"));
        h.oilBarrel_GameObject = barrel;
        h.fourteen_step_npcPrompt = Hide(NpcPrompt("Prompt15", ui, "581"));
        h.allStep_Ok = Hide(allOk.transform);
        h.coinGameObject = coin.transform;
        h.winSource = Sfx(go, "win");
        h.GrenadeNum = b.hud.grenadeNum.transform.parent.gameObject;
        h.NewGrenadeNumIcon = infiniteGrenades;
        h._ESC = Kit.Sprite("Esc", ui, "keyEsc").gameObject;

        oneOk.howToPlayInSceneScript = h;
        nextOk.howToPlayInSceneScript = h;
        blockScript.howToPlayInSceneScript = h;
        bloodScript.howToPlayInSceneScript = h;
        b.pause.resume.gameObject.AddComponent<HowToPlay_ResumeScript>();
    }

    // The weapon bench of TestBullet: Space fires the first weapon (a Gun in test mode, no ammo used) at a wall.
    static void BuildTestBullet()
    {
        var b = new Battle();
        SceneSounds.Load(SceneSounds.Battle);
        MenuParts.Database();
        MakeGround(b);
        MakeEffects(b);
        var cam = Kit.Obj("Main Camera", null, new Vector3(0, 10, -30));
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioListener>();
        Block("Target", b.scene, At(0, 100), new Vector3(200, 60, 4), Color.gray);
        var bench = Kit.Obj("TestBullet", null, new Vector3(0, 10, 0));
        Weapon[] weapons = { MakeGun<Gun>(b, "MP9", bench.transform, 30, 20, 0.1f), MakeGun<HeavyGun>(b, "Gatling", bench.transform, 100, 25, 0.05f) };
        foreach (Gun gun in weapons)
        {
            gun.testMode = true;
            // Test mode shoots along -right: turned so that it points at the wall (+z).
            gun.transform.localRotation = Quaternion.Euler(0, 90, 0);
        }
        var test = bench.AddComponent<TestBullet>();
        test.weapons = weapons;
        test.bulletPrefabs = new[] { b.playerBullet, b.enemyBullet };
    }
}
