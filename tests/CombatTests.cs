// Combat in the host's levels, on typed keys and mouse: the player, weapons, enemies, pickups, explosives, bullet time.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class CombatTests : GameTest
{
    readonly ITestOutputHelper o;
    public CombatTests(ITestOutputHelper o) { this.o = o; }

    Player player;

    // A saved game as the menus leave it (StartMenu's first-run defaults, `save` on top, MainMenu's store reading the
    // saved upgrades), then the level with its opening hint put away by Space.
    Player Play(string map, Action save = null)
    {
        Load("StartMenu");
        PlayerPrefs.SetInt("completeHowToPlay", 1);
        if (save != null) save();
        Load("MainMenu");
        Load(map, 0.2f);
        // A level of waves stays empty (an arena) but for the enemies a test places itself.
        var waves = GameObject.Find("WaveManager");
        if (waves != null) waves.GetComponent<WaveManager>().enabled = false;
        Type("key Space", "wait 0.5");
        player = MessageCenter.Instance().GetPlayer();
        return player;
    }

    Vector3 At => player.transform.position;

    // One of the level's enemy prefabs, placed on the ground as a spawner places it.
    T Spawn<T>(string name, Vector3 at) where T : Enemy
    {
        var prefab = Find<WaveManager>("WaveManager").waves.SelectMany(w => w.waveEnemy).First(e => e.enermyPrefab.name == name).enermyPrefab;
        var enemy = ((GameObject)UnityEngine.Object.Instantiate(prefab, at, Quaternion.identity)).GetComponent<T>();
        MessageCenter.Instance().EnemyBirth(enemy);
        return enemy;
    }

    // Turns the view as the mouse does: the host's "mouse X Y" from where the pointer is.
    void Look(float dx, float dy)
    {
        var m = Input.mousePosition;
        Type("mouse " + (m.x + dx) + " " + (m.y + dy));
    }

    static float Hp(Character c) => c.GetCurHpRatio();

    void Dump(string at)
    {
        o.WriteLine("-- " + at + " t=" + Time.time + " p=" + At + " hp=" + Hp(player) + " aim=" + ShooterGameCamera.aimTarget.position + " lock=" + Camera.main.GetComponent<ShooterGameCamera>().IsLockTarget() + " n=" + MessageCenter.Instance().GetCurEnemyNum() + " w=" + player.GetCurrentWeaponName() + " hs=" + UIDatabaseScript.GetHeadShotNum() + " kills=" + UIDatabaseScript.GetEnemyKilledNum() + " marks=" + UnityEngine.Object.FindObjectsOfType(typeof(BulletMarks)).Length);
        foreach (Enemy e in UnityEngine.Object.FindObjectsOfType(typeof(Enemy)))
            o.WriteLine("   " + e.name + " " + e.transform.position + " hp=" + Hp(e) + " dead=" + e.IsDead());
    }

    [Fact]
    public void WasdMovesThePlayerAlongTheCameraAtTheSavedSpeedOnTheGround()
    {
        Play("Map(2)", () => PlayerPrefs.SetFloat("toolkitAttributemoveSpeed", 40));
        o.WriteLine("at " + At + " yaw " + Camera.main.transform.eulerAngles);
        for (int i = 0; i < 10; i++) Type("mouse " + (600 + 10 * i) + " 400");
        float yaw = Camera.main.transform.eulerAngles.y;
        o.WriteLine("at " + At + " yaw " + yaw);
        Type("hold W", "wait 1");
        var from = At;
        Type("wait 1");
        var step = At - from;
        o.WriteLine("W " + step + " " + step.magnitude + " dir " + Math.Atan2(step.x, step.z) * 180 / Math.PI);
        Type("release W", "wait 1", "hold D", "wait 1");
        from = At;
        Type("wait 1", "release D");
        step = At - from;
        o.WriteLine("D " + step + " " + step.magnitude + " dir " + Math.Atan2(step.x, step.z) * 180 / Math.PI);
        player.transform.position += Vector3.up * 30;
        Type("wait 1");
        o.WriteLine("fell " + At);
        foreach (var l in Logs.Where(l => l != "True" && l != "False").Take(40)) o.WriteLine(l);
    }

    [Fact]
    public void MouseAimsTheCameraAndThePlayerFiringNarrowsTheViewAndTheAwpZooms()
    {
        Play("Map(2)", () => PlayerPrefs.SetString("currentViceEquipId", "AWP"));
        var cam = Camera.main;
        var scg = cam.GetComponent<ShooterGameCamera>();
        o.WriteLine("cam " + cam.transform.eulerAngles + " p " + player.transform.eulerAngles + " aim " + ShooterGameCamera.aimTarget.position + " lock " + scg.IsLockTarget() + " fov " + cam.fieldOfView);
        Type("wait 1");
        o.WriteLine("cam " + cam.transform.eulerAngles + " p " + player.transform.eulerAngles + " aim " + ShooterGameCamera.aimTarget.position + " lock " + scg.IsLockTarget() + " fov " + cam.fieldOfView);
        for (int i = 0; i < 10; i++) Type("mouse " + (600 + 10 * i) + " " + (400 + 5 * i));
        o.WriteLine("cam " + cam.transform.eulerAngles + " p " + player.transform.eulerAngles + " aim " + ShooterGameCamera.aimTarget.position + " lock " + scg.IsLockTarget() + " fov " + cam.fieldOfView);
        Type("hold Mouse0", "wait 0.3");
        o.WriteLine("firing fov " + cam.fieldOfView);
        Type("release Mouse0", "wait 1");
        o.WriteLine("1s fov " + cam.fieldOfView);
        Type("wait 3");
        o.WriteLine("4s fov " + cam.fieldOfView);
        Type("key Q", "key Mouse1", "wait 0.5");
        o.WriteLine("zoom " + player.GetCurrentWeaponName() + " fov " + cam.fieldOfView + " awp " + scg.AWPAim.enabled);
        Type("key Mouse1", "wait 0.5");
        o.WriteLine("unzoom fov " + cam.fieldOfView + " awp " + scg.AWPAim.enabled);
        foreach (var l in Logs.Where(l => l != "True" && l != "False").Take(40)) o.WriteLine(l);
    }

    [Fact]
    public void GunBulletsHurtByAttackPlusSavedAttackDoubleOnTheHeadAndMarkWhatTheyMiss()
    {
        Play("Map(7)", () => { PlayerPrefs.SetFloat("toolkitAttributeAtk", 10); PlayerPrefs.SetFloat("AttackMP9", 30); });
        var gunner = Spawn<GunSoldier>("GunSoldier", At + new Vector3(0, 0, 26));
        var barrel = GameObject.Find("OilBarrel");
        barrel = (GameObject)UnityEngine.Object.Instantiate(barrel, At + new Vector3(0, 0, 60), Quaternion.identity);
        Type("wait 0.5");
        Dump("spawned");
        Type("key Mouse0", "wait 0.5");
        Dump("body");
        Type("mouse 0 1", "wait 0.2");
        Dump("up");
        Type("key Mouse0", "wait 0.5");
        Dump("head");
        Type("mouse 0 0", "mouse 0 -1", "wait 6", "key Mouse0", "wait 0.5");
        Dump("barrel");
        o.WriteLine("barrel " + barrel.renderer.enabled + " " + barrel.collider.enabled);
        Type("mouse 0 -2", "mouse 0 -4", "key Mouse0", "wait 0.5");
        Dump("down");
        foreach (var l in Logs.Where(l => l != "True" && l != "False").Take(40)) o.WriteLine(l);
    }

    [Fact]
    public void GatlingRocketAndBladeHitAsTheirKindsDo()
    {
        Play("Map(7)", () => { PlayerPrefs.SetString("currentEquip", "Gatling"); PlayerPrefs.SetString("currentViceEquipId", "RGP"); });
        var a = Spawn<CloseSoldier>("CloseSoldier", At + new Vector3(0, 0, 90));
        Type("wait 0.2");
        var gat = player.GetComponentInChildren<HeavyGun>();
        o.WriteLine("gat atk " + gat.attackForce + " " + gat.GetBulletNum());
        Type("hold Mouse0", "wait 0.2");
        o.WriteLine("bullets " + string.Join(" ", UnityEngine.Object.FindObjectsOfType(typeof(Bullet)).Select(b => ((Bullet)b).transform.position.x.ToString("0.0"))));
        Type("wait 0.5", "release Mouse0", "wait 0.5");
        o.WriteLine("gat " + gat.GetBulletNum());
        Dump("gatling");
        Type("wait 6");
        var b1 = Spawn<CloseSoldier>("CloseSoldier", At + new Vector3(0, 0, 100));
        var b2 = Spawn<GunSoldier>("GunSoldier", At + new Vector3(12, 0, 100));
        Type("key Q", "wait 0.3");
        var rl = player.GetComponentInChildren<RocketLauncher>();
        o.WriteLine("rl atk " + rl.attackForce + " " + rl.GetBulletNum());
        Type("key Mouse0", "wait 0.1");
        var shake = Camera.main.GetComponent<CameraShake>();
        Dump("fired");
        Type("wait 0.8");
        o.WriteLine("shake " + Camera.main.transform.position);
        Type("wait 0.2");
        Dump("rocket");
        o.WriteLine("rl " + rl.GetBulletNum() + " reload " + player.changeBullet);
        Type("wait 2");
        o.WriteLine("rl " + rl.GetBulletNum() + " reload " + player.changeBullet);
        foreach (var l in Logs.Where(l => l != "True" && l != "False").Take(40)) o.WriteLine(l);
    }

    string Label(string path) => Find<UILabel>("InGameUI/Camera/Anchor/InGame/" + path).text;

    [Fact]
    public void RReloadsQSwitchesAndSpaceThrowsACountedGrenade()
    {
        Play("Map(7)");
        var enemy = Spawn<CloseSoldier>("CloseSoldier", At + new Vector3(0, 0, 110));
        Type("key Mouse0", "wait 0.2", "key Mouse0", "wait 0.2");
        o.WriteLine("ammo " + Label("Ammo/BulletNum"));
        Type("key R", "wait 0.5");
        o.WriteLine("reloading " + player.changeBullet + " " + Label("Ammo/BulletNum"));
        Type("wait 1.1");
        o.WriteLine("reloaded " + player.changeBullet + " " + Label("Ammo/BulletNum"));
        Type("hold Mouse0", "wait 3.5", "release Mouse0");
        o.WriteLine("empty " + player.changeBullet + " " + Label("Ammo/BulletNum"));
        Type("wait 1.6");
        o.WriteLine("refilled " + player.changeBullet + " " + Label("Ammo/BulletNum"));
        Type("key Q", "wait 0.1");
        o.WriteLine("switched " + player.GetCurrentWeaponName() + " " + Label("Ammo/BulletNum") + " inf " + GameObject.Find("InGameUI/Camera/Anchor/InGame/Ammo/Infinite"));
        var target = Spawn<GunSoldier>("GunSoldier", At + new Vector3(0, 0, 32));
        Dump("before");
        Type("key Space", "wait 0.2");
        o.WriteLine("grenade " + Label("Grenade/GrenadeNum") + " saved " + PlayerPrefs.GetInt("toolkits_grenades") + " used " + UIDatabaseScript.GetGrenadeUsedNum() + " g " + UnityEngine.Object.FindObjectsOfType(typeof(GrenadeParabolaPlayer)).Length);
        for (int i = 0; i < 8; i++) { Type("wait 0.25"); var g = UnityEngine.Object.FindObjectOfType(typeof(GrenadeParabolaPlayer)) as GrenadeParabolaPlayer; o.WriteLine("g " + (g == null ? "-" : g.transform.position.ToString()) + " w " + player.GetCurrentWeaponName()); }
        Dump("after");
        o.WriteLine("grenade " + Label("Grenade/GrenadeNum") + " saved " + PlayerPrefs.GetInt("toolkits_grenades") + " used " + UIDatabaseScript.GetGrenadeUsedNum() + " g " + UnityEngine.Object.FindObjectsOfType(typeof(GrenadeParabolaPlayer)).Length);
        foreach (var l in Logs.Where(l => l != "True" && l != "False").Take(40)) o.WriteLine(l);
    }

    [Fact]
    public void EachEnemyTypeAttacksItsOwnWay()
    {
        Play("Map(7)");
        var hp0 = Hp(player) * player.HP;
        var g = Spawn<GunSoldier>("GunSoldier", At + new Vector3(0, 0, 50));
        for (int i = 0; i < 16; i++) { Type("wait 0.25"); o.WriteLine(Time.time + " hp " + Hp(player) * player.HP + " bullets " + UnityEngine.Object.FindObjectsOfType(typeof(Bullet)).Length + " g " + g.transform.position); }
        UnityEngine.Object.Destroy(g.gameObject); MessageCenter.Instance().ClearBody(g);
        foreach (var name in new[] { "CloseSoldier", "Axeman", "GrenadeSoldier", "BlewMan" })
        {
            var e = Spawn<Enemy>(name, At + new Vector3(0, 0, 60));
            for (int i = 0; i < 12; i++) { Type("wait 0.25"); o.WriteLine(name + " " + Time.time + " hp " + Hp(player) * player.HP + " at " + (e == null ? "gone" : e.transform.position.ToString())); }
            if (e != null) { UnityEngine.Object.Destroy(e.gameObject); MessageCenter.Instance().ClearBody(e); }
        }
        foreach (var l in Logs.Where(l => l != "True" && l != "False").Take(40)) o.WriteLine(l);
    }

    [Fact]
    public void ArmorAndTank()
    {
        Play("Map(8)", () => PlayerPrefs.SetString("currentViceEquipId", "RGP"));
        var tank = Spawn<Tank>("Tank", At + new Vector3(0, 0, 60));
        var bar = GameObject.Find("InGameUI/Camera/Anchor/InGame/EnemyHP");
        for (int i = 0; i < 8; i++) { Type("wait 0.5"); o.WriteLine(Time.time + " tank " + tank.transform.position + " hp " + Hp(tank) + " fire " + tank.animation["fire"].enabled + " bar " + (GameObject.Find("InGameUI/Camera/Anchor/InGame/EnemyHP/Bar") != null) + " p " + Hp(player)); }
        Type("key Q", "wait 0.3", "key Mouse0", "wait 0.5");
        o.WriteLine(Time.time + " tank hp " + Hp(tank) + " bar " + (GameObject.Find("InGameUI/Camera/Anchor/InGame/EnemyHP/Bar") != null));
        Type("key Q", "hold Mouse0", "wait 4", "release Mouse0", "wait 0.5");
        o.WriteLine(Time.time + " tank " + (tank == null) + " n " + MessageCenter.Instance().GetCurEnemyNum() + " kills " + UIDatabaseScript.GetEnemyKilledNum());
        foreach (var l in Logs.Where(l => l != "True" && l != "False").Take(40)) o.WriteLine(l);
    }
}