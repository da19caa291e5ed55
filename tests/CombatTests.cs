// Combat in the host's levels on typed keys and mouse: the player, weapons, enemies, pickups, explosives, bullet time.
// The levels of waves (Map(7), Map(8)) serve as arenas: their WaveManager is held back and a test places the level's
// own enemy prefabs as a spawner does.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class CombatTests : GameTest
{
    readonly ITestOutputHelper o;
    // A fresh MessageCenter and GameInput as in a new run (an earlier test's would still list its enemies), and no
    // attack bonus left over from an earlier game.
    public CombatTests(ITestOutputHelper o)
    {
        this.o = o;
        var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static;
        typeof(MessageCenter).GetField("m_intance", flags).SetValue(null, null);
        typeof(GameInput).GetField("m_instance", flags).SetValue(null, null);
        Player.baseAttack = 0;
    }

    Player player;

    // A saved game as the menus leave it (StartMenu's first-run defaults, `save` on top, MainMenu's store reading the
    // saved upgrades), then the level, its opening hint put away with Space.
    Player Play(string map, Action save = null)
    {
        Load("StartMenu");
        PlayerPrefs.SetInt("completeHowToPlay", 1);
        if (save != null) save();
        Load("MainMenu");
        Load(map, 0.2f);
        var waves = GameObject.Find("WaveManager");
        if (waves != null) waves.GetComponent<WaveManager>().enabled = false;
        Type("key Space", "wait 0.5");
        player = MessageCenter.Instance().GetPlayer();
        return player;
    }

    Vector3 At => player.transform.position;

    T Spawn<T>(string name, float ahead, float right = 0) where T : Enemy
    {
        var prefab = Find<WaveManager>("WaveManager").waves.SelectMany(w => w.waveEnemy).First(e => e.enermyPrefab.name == name).enermyPrefab;
        var enemy = ((GameObject)UnityEngine.Object.Instantiate(prefab, At + new Vector3(right, 0, ahead), Quaternion.identity)).GetComponent<T>();
        MessageCenter.Instance().EnemyBirth(enemy);
        return enemy;
    }

    // A copy of the level's oil barrel, `ahead` of the player.
    Explosive Barrel(float ahead, float right = 0)
    {
        var barrel = GameObject.Find("OilBarrel");
        return ((GameObject)UnityEngine.Object.Instantiate(barrel, At + new Vector3(right, 0, ahead), Quaternion.identity)).GetComponent<Explosive>();
    }

    // The host's "mouse X Y", moved from where the pointer is.
    void Look(float dx, float dy)
    {
        var m = Input.mousePosition;
        Type("mouse " + (m.x + dx) + " " + (m.y + dy));
    }

    static float Hp(Character c) => c.GetCurHpRatio();

    float Lost => (1 - Hp(player)) * player.HP;

    static string Label(string path) => Find<UILabel>("InGameUI/Camera/Anchor/InGame/" + path).text;

    static int Count<T>() => UnityEngine.Object.FindObjectsOfType(typeof(T)).Length;

    void NoErrors()
    {
        foreach (var l in Errors()) o.WriteLine(l);
        Assert.Empty(Errors());
    }

    [Fact]
    public void WasdMovesThePlayerAlongTheCameraAtTheSavedSpeedOnTheGround()
    {
        Play("Map(2)", () => PlayerPrefs.SetFloat("toolkitAttributemoveSpeed", 40));
        for (int i = 0; i < 10; i++) Look(10, 0);
        var cam = Camera.main.transform;
        Assert.Equal(32f, cam.eulerAngles.y, 1);
        Type("hold W", "wait 1");
        var from = At;
        Type("wait 1");
        var step = At - from;
        Type("release W");
        Assert.InRange(step.magnitude, 39.5f, 40.5f);
        Assert.InRange(Vector3.Angle(step, cam.forward), 0f, 1f);

        // Sideways (and backwards) at 73 % of the speed.
        Type("wait 1", "hold D", "wait 1");
        from = At;
        Type("wait 1");
        step = At - from;
        Type("release D");
        Assert.InRange(step.magnitude, 0.73f * 40 - 0.5f, 0.73f * 40 + 0.5f);
        Assert.InRange(Vector3.Angle(step, cam.right), 0f, 1f);

        // Gravity brings the player back down onto the ground.
        Assert.Equal(0f, At.y, 1);
        player.transform.position += Vector3.up * 30;
        Type("wait 1");
        Assert.Equal(0f, At.y, 1);
        NoErrors();
    }

    [Fact]
    public void MouseAimsCameraAndPlayerFiringNarrowsTheViewAndTheAwpZooms()
    {
        Play("Map(2)", () => PlayerPrefs.SetString("currentViceEquipId", "AWP"));
        var cam = Camera.main;
        var view = cam.GetComponent<ShooterGameCamera>();
        Type("wait 1");
        Assert.True(view.IsLockTarget());   // the column's first soldier, straight ahead: the reticle turns red
        for (int i = 0; i < 10; i++) Look(10, 5);
        Assert.Equal(32f, cam.transform.eulerAngles.y, 1);
        Assert.Equal(360f - 32f, cam.transform.eulerAngles.x, 1);
        Assert.Equal(42f, player.transform.eulerAngles.y, 1);
        Assert.InRange(Vector3.Angle(ShooterGameCamera.aimTarget.position - cam.transform.position, cam.transform.forward), 0f, 0.5f);
        Assert.False(view.IsLockTarget());

        Assert.Equal(70f, cam.fieldOfView);
        Type("hold Mouse0", "wait 0.3");
        Assert.Equal(50f, cam.fieldOfView);
        Type("release Mouse0", "wait 1");
        Assert.Equal(50f, cam.fieldOfView);
        Type("wait 3");
        Assert.Equal(70f, cam.fieldOfView);

        Type("key Q", "key Mouse1", "wait 0.5");
        Assert.Equal("AWP(Clone)", player.GetCurrentWeaponName());
        Assert.Equal(18f, cam.fieldOfView);
        Assert.True(view.AWPAim.enabled);
        Type("key Mouse1", "wait 0.5");
        Assert.Equal(70f, cam.fieldOfView);
        Assert.False(view.AWPAim.enabled);
        NoErrors();
    }

    [Fact]
    public void GunBulletsHurtByAttackPlusSavedAttackDoubleOnTheHeadAndMarkWhatTheyMiss()
    {
        Play("Map(7)", () => { PlayerPrefs.SetFloat("toolkitAttributeAtk", 10); PlayerPrefs.SetFloat("AttackMP9", 30); });
        int headShots = UIDatabaseScript.GetHeadShotNum();
        var gunner = Spawn<GunSoldier>("GunSoldier", 26);
        var barrel = Barrel(60);
        Type("wait 0.5", "key Mouse0", "wait 0.5");
        Assert.Equal(0.6f, Hp(gunner), 3);   // 100 - (30 + 10), through the ray cast of the flying bullet

        Look(0, 1);
        Type("key Mouse0", "wait 0.5");
        Assert.True(gunner.IsDead());       // 60 - 2 * 40
        Assert.Equal(headShots + 1, UIDatabaseScript.GetHeadShotNum());

        // Lower, past where the body lay: the barrel takes the bullet, then the ground; each keeps a mark.
        Type("wait 6");
        Look(0, -1);
        Look(0, -1);
        o.WriteLine("aim " + ShooterGameCamera.aimTarget.position + " cam " + Camera.main.transform.eulerAngles + " barrel " + barrel.transform.position + " p " + At);
        Type("key Mouse0", "wait 0.5");
        o.WriteLine("aim " + ShooterGameCamera.aimTarget.position + " cam " + Camera.main.transform.eulerAngles + " marks " + Count<BulletMarks>() + " parent " + ((BulletMarks)UnityEngine.Object.FindObjectOfType(typeof(BulletMarks))).transform.parent.name + " hp " + typeof(Explosive).GetField("curHP", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(barrel) + " explos " + Count<Explosive>());
        foreach (var l in Logs.Where(l => l != "True" && l != "False").Take(40)) o.WriteLine(l);
        Assert.False(barrel.renderer.enabled);
        Look(0, -2);
        Type("key Mouse0", "wait 0.5");
        var marks = UnityEngine.Object.FindObjectsOfType(typeof(BulletMarks)).Select(m => ((BulletMarks)m).transform.parent.name);
        Assert.Equal(new[] { "OilBarrel(Clone)", "Ground" }, marks.OrderByDescending(n => n));
        NoErrors();
    }

    [Fact]
    public void GatlingSpraysFromItsBarrelsAndARocketBlastHurtsAllAround()
    {
        Play("Map(7)", () => { PlayerPrefs.SetString("currentEquip", "Gatling"); PlayerPrefs.SetString("currentViceEquipId", "RGP"); });
        int gatlingKills = UIDatabaseScript.GetM134KillEnemyNum(), rocketKills = UIDatabaseScript.GetRPGKillEnemyNum();
        var soldier = Spawn<CloseSoldier>("CloseSoldier", 90);
        Type("hold Mouse0", "wait 0.2");
        var muzzles = UnityEngine.Object.FindObjectsOfType(typeof(Bullet)).Select(b => Math.Round(((Bullet)b).transform.position.x, 1)).Distinct();
        Assert.True(muzzles.Count() >= 3);
        Type("wait 0.5", "release Mouse0", "wait 0.5");
        Assert.Equal("87", Label("Ammo/BulletNum"));
        Assert.True(soldier.IsDead());
        Assert.Equal(gatlingKills + 1, UIDatabaseScript.GetM134KillEnemyNum());

        Type("wait 6", "key Q", "wait 0.3");
        var a = Spawn<CloseSoldier>("CloseSoldier", 100);
        var b = Spawn<GunSoldier>("GunSoldier", 100, 12);
        Type("key Mouse0");
        var cam = Camera.main.transform;
        float shake = 0;
        for (int i = 0; i < 60; i++)
        {
            Type("wait 0.02");
            var r = UnityEngine.Object.FindObjectOfType(typeof(Rocket)) as Rocket;
            o.WriteLine(Time.time + " cam " + cam.position + " " + player.GetCurrentWeaponName() + " " + (r == null ? "-" : r.transform.position + " " + r.transform.forward) + " a " + a.transform.position + " aim " + ShooterGameCamera.aimTarget.position);
            shake = Math.Max(shake, (cam.position - (At + new Vector3(1, 9, -14))).magnitude);
        }
        Assert.InRange(shake, 0.01f, 0.3f);
        Assert.Equal(At + new Vector3(1, 9, -14), cam.position);
        Assert.Equal(-30f / 120, Hp(a), 3);  // both take the rocket's 150
        Assert.Equal(-50f / 100, Hp(b), 3);
        Assert.Equal(rocketKills + 2, UIDatabaseScript.GetRPGKillEnemyNum());
        NoErrors();
    }

    [Fact]
    public void RReloadsQSwitchesAndSpaceThrowsACountedSavedGrenade()
    {
        Play("Map(7)");
        Type("key Mouse0", "wait 0.2", "key Mouse0", "wait 0.2");
        Assert.Equal("28", Label("Ammo/BulletNum"));
        Type("key R", "wait 0.5");
        Assert.True(player.changeBullet);
        Assert.Equal("28", Label("Ammo/BulletNum"));
        Type("wait 1.1");
        Assert.Equal("30", Label("Ammo/BulletNum"));

        // An empty magazine reloads by itself.
        Type("hold Mouse0", "wait 3.5", "release Mouse0");
        Assert.Equal("0", Label("Ammo/BulletNum"));
        Assert.True(player.changeBullet);
        Type("wait 1.6");
        Assert.Equal("30", Label("Ammo/BulletNum"));

        Type("key Q", "wait 0.1");
        Assert.Equal("HandGun(Clone)", player.GetCurrentWeaponName());
        Assert.NotNull(GameObject.Find("InGameUI/Camera/Anchor/InGame/WeaponEquiped/HandGun"));
        Assert.Null(GameObject.Find("InGameUI/Camera/Anchor/InGame/WeaponEquiped/MP9"));

        // The throw clip's events release the grenade and give the gun back; the blast kills the gunner it lands on.
        int used = UIDatabaseScript.GetGrenadeUsedNum();
        var gunner = Spawn<GunSoldier>("GunSoldier", 32);
        Type("key Space", "wait 0.3");
        Assert.Equal(0, Count<GrenadeParabolaPlayer>());
        Type("wait 0.2");
        Assert.Equal(1, Count<GrenadeParabolaPlayer>());
        Assert.Equal("4", Label("Grenade/GrenadeNum"));
        Assert.Equal(4, PlayerPrefs.GetInt("toolkits_grenades"));
        Assert.Equal(used + 1, UIDatabaseScript.GetGrenadeUsedNum());
        Type("wait 1.5");
        Assert.True(gunner.IsDead());
        Assert.Equal("HandGun(Clone)", player.GetCurrentWeaponName());
        Assert.True(player.GetComponentInChildren<Gun>().gameObject.active);
        NoErrors();
    }

    [Fact]
    public void EnemiesPatrolWakeWhenHitOrOnSightAndCloseInThroughTheirAgents()
    {
        // Map(3)'s patrolling gunner walks its route, far from the player, and waits at each point.
        Play("Map(3)");
        var patrol = (GunSoldier)UnityEngine.Object.FindObjectOfType(typeof(GunSoldier));
        Type("wait 7");
        Assert.InRange(patrol.transform.position.x, 49f, 50f);
        Assert.Equal(-50f, patrol.transform.position.z, 1);
        Type("wait 3");
        Assert.True(patrol.transform.position.z > -45);
        Assert.Equal(1f, Hp(player));

        // Out of sight an enemy stands until a shot wakes it; it runs in to its range and fires.
        Play("Map(7)");
        var gunner = Spawn<GunSoldier>("GunSoldier", 95);
        Type("wait 1");
        Assert.Equal(95f, gunner.transform.position.z - At.z, 1);
        Type("key Mouse0");
        for (int i = 0; i < 10; i++) { Type("wait 0.5"); o.WriteLine(Time.time + " g " + gunner.transform.position + " p " + At + " " + Hp(gunner)); }
        Assert.InRange(gunner.transform.position.z - At.z, 59f, 60f);
        Assert.True(Hp(player) < 1);

        // Backing towards one behind brings the player into its sight.
        var runner = Spawn<CloseSoldier>("CloseSoldier", -100);
        Type("wait 1");
        Assert.Equal(-100f, runner.transform.position.z - At.z, 1);
        Type("hold S", "wait 1", "release S", "wait 3");
        Assert.InRange(Vector3.Distance(runner.transform.position, At), 9f, 10.5f);
        NoErrors();
    }
}