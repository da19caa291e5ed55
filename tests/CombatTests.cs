// Combat in the host's levels on typed keys and mouse: the player, weapons, enemies, pickups, explosives, bullet time.
// The levels of waves (Map(7), Map(8)) serve as arenas: their WaveManager is held back and a test places the level's
// own enemy prefabs as a spawner does.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests : GameTest, IDisposable
{
    Player player;

    // The store keeps saved upgrades in memory: back to the unbought ones for the tests that follow.
    void IDisposable.Dispose()
    {
        if (!UIDatabaseScript.initeToolkitAttribute)
            foreach (var name in new[] { "Hp", "Atk", "moveSpeed" }) UIDatabaseScript.setToolkitAttribute(name, 0);
        if (!UIDatabaseScript.initequipAttack) UIDatabaseScript.setEquipAttack("MP9", 20);
        Player.baseAttack = 0;
        Dispose();
    }

    // A saved game as the menus leave it (StartMenu's first-run defaults, `save` on top, MainMenu's store reading the
    // saved upgrades), then the level, its opening hint put away with Space.
    Player Play(string map, Action save = null)
    {
        Load("StartMenu");
        PlayerPrefs.SetInt("completeHowToPlay", 1);
        if (save != null) save();
        Load("MainMenu");
        // A fresh MessageCenter and GameInput as in a new run (the last level's would still list its enemies), and no
        // attack bonus left from an earlier game.
        var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static;
        typeof(MessageCenter).GetField("m_intance", flags).SetValue(null, null);
        typeof(GameInput).GetField("m_instance", flags).SetValue(null, null);
        Player.baseAttack = 0;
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

    // One of the pickups the level's enemies drop (HPBag, Shield, Money), `ahead` of the player.
    GameObject Pickup(string name, float ahead, float right = 0)
    {
        var prefab = Find<WaveManager>("WaveManager").waves[0].waveEnemy[0].enermyPrefab.GetComponent<DropItem>().items.First(i => i.name == name);
        return (GameObject)UnityEngine.Object.Instantiate(prefab, At + new Vector3(right, 0, ahead), Quaternion.identity);
    }

    static bool Shows(string text) => UnityEngine.Object.FindObjectsOfType(typeof(UILabel)).Cast<UILabel>().Any(l => l.enabled && l.text == text);

    // The host's "mouse X Y", moved from where the pointer is.
    void Look(float dx, float dy)
    {
        var m = Input.mousePosition;
        Type("mouse " + (m.x + dx) + " " + (m.y + dy));
    }

    static float Hp(Character c) => c.GetCurHpRatio();

    // The player's lost health, in whole points.
    float Lost => (float)Math.Round((1 - Hp(player)) * player.HP);

    static string Label(string path) => Find<UILabel>("InGameUI/Camera/Anchor/InGame/" + path).text;

    static int Count<T>(Func<T, bool> which = null) where T : Component
        => UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().Count(which ?? (c => true));

    // Fire until the enemy is down.
    void Shoot(Enemy enemy)
    {
        Type("hold Mouse0");
        for (int i = 0; i < 60 && !enemy.IsDead(); i++) Type("wait 0.1");
        Type("release Mouse0");
        Assert.True(enemy.IsDead());
    }

    void NoErrors()
    {
        Assert.Empty(Errors());
    }

    // A soldier with one attack clip and one idle clip, fewer than its two hit reactions.
    static T OneAttack<T>(T soldier) where T : Soldier
    {
        soldier.attackAnimations = soldier.attackAnimations.Take(1).ToArray();
        soldier.idleAnimations = soldier.idleAnimations.Take(1).ToArray();
        return soldier;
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
        Type("key Mouse0", "wait 0.5");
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
            shake = Math.Max(shake, (cam.position - (At + new Vector3(1, 9, -14))).magnitude);
        }
        Assert.InRange(shake, 0.01f, 0.3f);
        Assert.Equal(At + new Vector3(1, 9, -14), cam.position);
        Assert.Equal(-30f / 120, Hp(a), 3);  // both take the rocket's 150
        Assert.Equal(-50f / 100, Hp(b), 3);
        Assert.Equal(rocketKills + 2, UIDatabaseScript.GetRPGKillEnemyNum());
        Assert.True(player.GetComponentInChildren<RocketLauncher>().rocketOnWeapon.active);   // back on while it reloads

        // Switched to while running, the launcher keeps the steps with the legs: they stop with the player, then run back.
        Type("key Q", "hold W", "wait 0.5", "key Q", "wait 0.3");
        Assert.Equal("RGP(Clone)", player.GetCurrentWeaponName());
        Assert.True(player.runSource.audio.isPlaying);
        Type("release W", "wait 0.3");
        Assert.False(player.runSource.audio.isPlaying);
        Type("hold S", "wait 0.3");
        Assert.True(player.burnSource.audio.isPlaying);
        Type("release S");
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
        Type("key Mouse0", "wait 4");
        Assert.InRange(gunner.transform.position.z - At.z, 59f, 60f);
        Assert.True(Hp(player) < 1);

        // Backing towards one behind brings the player into its sight.
        var runner = Spawn<CloseSoldier>("CloseSoldier", -100);
        Type("wait 1");
        Assert.Equal(-100f, runner.transform.position.z - At.z, 1);
        Type("hold S", "wait 1", "release S", "wait 5");
        Assert.InRange(Vector3.Distance(runner.transform.position, At), 9f, 10.5f);
        NoErrors();
    }

    [Fact]
    public void EachEnemyTypeAttacksItsOwnWay()
    {
        Play("Map(7)");
        int grenadiers = UIDatabaseScript.GetKillGrenadeSoldierNum();
        // The gunner fires bursts of three bullets (8 each, less the defence of 5), two seconds apart.
        var gunner = Spawn<GunSoldier>("GunSoldier", 50);
        Type("wait 1.2");
        Assert.Equal(9f, Lost);
        Type("wait 1.2");
        Assert.Equal(9f, Lost);
        Type("wait 1.6");
        Assert.Equal(18f, Lost);
        Shoot(gunner);

        // The close soldier runs up and strikes on its attack clip's event: 40 less 5. It, the axeman and the grenadier
        // have one attack clip each.
        float before = Lost;
        var close = OneAttack(Spawn<CloseSoldier>("CloseSoldier", 60));
        Type("wait 4");
        Assert.InRange(Vector3.Distance(close.transform.position, At), 9f, 10f);
        Assert.True(Lost - before >= 35 && (Lost - before) % 35 == 0);
        Shoot(close);

        // The axeman winds up, dashes at eight times its pace, then swings: 50 less 5.
        before = Lost;
        var axeman = OneAttack(Spawn<Axeman>("Axeman", 60));
        float start = Time.time;
        while (Vector3.Distance(axeman.transform.position, At) > 12.5f && Time.time - start < 6) Type("wait 0.02");
        Assert.InRange(Time.time - start, 0.8f, 1.6f);
        Type("wait 1.5");
        Assert.Equal(45f, Lost - before);
        Shoot(axeman);

        // The grenadier stops at its range and lobs a grenade every three seconds that bursts by the player: 60 less 5.
        before = Lost;
        var grenadier = OneAttack(Spawn<GrenadeSoldier>("GrenadeSoldier", 60));
        start = Time.time;
        while (Count<GrenadeParabolaEnemy>() == 0 && Time.time - start < 6) Type("wait 0.02");
        Assert.InRange(Vector3.Distance(grenadier.transform.position, At), 36f, 38f);
        Type("wait 2");
        Assert.Equal(55f, Lost - before);
        Type("wait 3");
        Assert.Equal(110f, Lost - before);
        Shoot(grenadier);
        Assert.Equal(grenadiers + 1, UIDatabaseScript.GetKillGrenadeSoldierNum());

        // The blew man runs up and blows itself up beside the player: 120 less 5.
        before = Lost;
        var blewMan = Spawn<BlewMan>("BlewMan", 60);
        Type("wait 4");
        Assert.True(blewMan == null);
        Assert.Equal(115f, Lost - before);
        NoErrors();
    }

    [Fact]
    public void ShotEnemiesFlinchDieDropAreCountedAndTheirBodiesCleared()
    {
        Play("Map(7)");
        int kills = UIDatabaseScript.GetEnemyKilledNum(), blewMen = UIDatabaseScript.GetKillBlewManNum();
        var soldier = Spawn<CloseSoldier>("CloseSoldier", 100);
        soldier.GetComponent<DropItem>().itemProbability = new float[] { 0, 0, 100 };
        Type("key Mouse0", "wait 0.3");
        Assert.Equal(100f / 120, Hp(soldier), 3);
        Assert.True(soldier.animation["hit1"].enabled || soldier.animation["hit2"].enabled);
        Assert.Equal(1, Count<ParticleDestroyAfterSec>(n => n.name == "BloodHit(Clone)"));
        Shoot(soldier);
        Type("wait 0.3");
        Assert.True(soldier.animation["die1"].enabled || soldier.animation["die2"].enabled);
        Assert.Equal(kills + 1, UIDatabaseScript.GetEnemyKilledNum());
        Assert.StartsWith("1 ", Label("Combo"));
        Assert.Equal(0.1f, Find<UISlider>("InGameUI/Camera/Anchor/InGame/BulletTime").sliderValue, 3);
        Assert.Equal(0, Count<UISprite>(n => n.name == "EnemyDot(Clone)"));
        var coins = UnityEngine.Object.FindObjectsOfType(typeof(Money)).Cast<Money>().ToArray();
        Assert.InRange(coins.Length, 1, 3);
        Assert.All(coins, c => Assert.Equal(5f, Vector3.Distance(c.transform.position - Vector3.up * 3, soldier.transform.position), 1));

        // The body lies five seconds, then goes.
        Assert.Equal(1, MessageCenter.Instance().GetCurEnemyNum());
        Type("wait 4.5");
        Assert.True(soldier != null);
        Type("wait 1");
        Assert.True(soldier == null);
        Assert.Equal(0, MessageCenter.Instance().GetCurEnemyNum());

        // A blew man shot down blows up at the end of its death clip, and is gone at once.
        var blewMan = Spawn<BlewMan>("BlewMan", 100);
        Shoot(blewMan);
        Assert.Equal(blewMen + 1, UIDatabaseScript.GetKillBlewManNum());
        int blasts = Count<ParticleDestroyAfterSec>(n => n.name == "Explosion(Clone)");
        Type("wait 1");
        Assert.True(blewMan == null);
        Assert.Equal(blasts + 1, Count<ParticleDestroyAfterSec>(n => n.name == "Explosion(Clone)"));
        Assert.Equal(0, MessageCenter.Instance().GetCurEnemyNum());
        NoErrors();
    }

    [Fact]
    public void PickupsHealUpToFullShieldForTenSecondsAndPayByLevel()
    {
        Play("Map(7)");
        MessageCenter.Instance().CurLevel = 5;   // as the level select sets it
        Spawn<BlewMan>("BlewMan", 60);
        Type("wait 4");
        Assert.Equal(115f, Lost);

        // Walking into the bag heals 200, but not past full health.
        var bag = Pickup("HPBag", 20);
        Type("hold W", "wait 0.6", "release W", "wait 0.5");
        Assert.True(bag == null);
        Assert.Equal(0f, Lost);
        Assert.True(Shows("200"));

        // Under the shield a blast does nothing; ten seconds on it is gone.
        var shield = Pickup("Shield", 20);
        Type("hold W", "wait 0.6", "release W", "wait 0.5");
        Assert.True(shield == null);
        Assert.NotNull(GameObject.Find("ShieldEffect(Clone)"));
        Spawn<BlewMan>("BlewMan", 60);
        Type("wait 4");
        Assert.Equal(0f, Lost);
        Type("wait 6");
        Assert.Null(GameObject.Find("ShieldEffect(Clone)"));
        Spawn<BlewMan>("BlewMan", 60);
        Type("wait 4");
        Assert.Equal(115f, Lost);

        // A coin within its radius flies to the player and pays 25 at this level; one farther off stays, then lapses.
        float money = UIDatabaseScript.GetCurrentMoney();
        var coin = Pickup("Money", 14);
        var far = Pickup("Money", 40);
        Type("wait 0.5");
        Assert.True(coin == null);
        Assert.Equal(money + 25, UIDatabaseScript.GetCurrentMoney());
        Assert.True(Shows("+25"));
        Type("wait 19");
        Assert.True(far != null);
        Type("wait 1");
        Assert.True(far == null);
        NoErrors();
    }

    [Fact]
    public void BarrelsAndCarsTakeHitsBlowUpHurtWhatIsNearAndChain()
    {
        Play("Map(7)");
        int barrels = UIDatabaseScript.GetBarrelExploedNum(), cars = UIDatabaseScript.GetCarDestroyedNum();
        var first = Barrel(40);
        var second = Barrel(60);
        var gunner = Spawn<GunSoldier>("GunSoldier", 62, 15);
        var color = first.renderer.material.color;
        Look(0, -1);
        Type("key Mouse0", "wait 0.3");
        Assert.Equal(Color.yellow, first.renderer.material.color);   // hit (20 of 40)
        Type("wait 0.3");
        Assert.Equal(color, first.renderer.material.color);
        Assert.True(first.renderer.enabled);
        Type("key Mouse0", "wait 0.5");
        Assert.False(first.renderer.enabled || first.collider.enabled);
        Assert.False(second.renderer.enabled || second.collider.enabled);   // 20 away, within the blast
        Assert.True(gunner.IsDead());
        Assert.Equal(barrels + 2, UIDatabaseScript.GetBarrelExploedNum());

        // A car burns where it stands: its burnt material, and fire.
        Play("Map(8)");
        var car = ((GameObject)UnityEngine.Object.Instantiate(GameObject.Find("Car"), At + new Vector3(0, 0, 40), Quaternion.identity)).GetComponent<ExplosiveCar>();
        Type("wait 0.1");
        var intact = car.renderer.material;
        Look(0, -2);
        for (int i = 0; i < 7; i++) Type("key Mouse0", "wait 0.15");   // 140 of its 150
        Type("wait 0.3");
        Assert.Null(GameObject.FindWithTag("CarFire"));
        Type("key Mouse0", "wait 0.3");
        Assert.True(car.renderer.enabled);
        Assert.NotSame(intact, car.renderer.material);
        Assert.NotNull(GameObject.FindWithTag("CarFire"));
        Assert.Equal(cars + 1, UIDatabaseScript.GetCarDestroyedNum());
        NoErrors();
    }

    [Fact]
    public void BulletTimeOnAFullMeterSlowsEnemiesAndTheirBulletsSpeedsAndStrengthensThePlayerThenEnds()
    {
        Play("Map(7)");
        for (int i = 0; i < 10; i++) Spawn<GunSoldier>("GunSoldier", 32 + 4 * (i / 5), -8 + 4 * (i % 5));
        Type("key Space", "wait 2");
        var meter = Find<UISlider>("InGameUI/Camera/Anchor/InGame/BulletTime");
        Assert.Equal(1f, meter.sliderValue, 3);   // ten kills of 20 each
        Assert.NotNull(GameObject.Find("InGameUI/Camera/Anchor/InGame/PressE/Frame1"));

        var runner = Spawn<CloseSoldier>("CloseSoldier", 50, 60);
        var gunner = Spawn<GunSoldier>("GunSoldier", 55, -20);
        Type("wait 0.5");
        var from = runner.transform.position;
        Type("wait 0.5");
        Assert.Equal(9f, Vector3.Distance(from, runner.transform.position), 1);
        Type("key E", "wait 0.1");
        from = runner.transform.position;
        Type("wait 0.5");
        Assert.Equal(1.8f, Vector3.Distance(from, runner.transform.position), 1);
        while (Count<Bullet>() == 0) Type("wait 0.02");
        var bullet = (Bullet)UnityEngine.Object.FindObjectOfType(typeof(Bullet));
        from = bullet.transform.position;
        Type("wait 0.1");
        Assert.Equal(0.6f, Vector3.Distance(from, bullet.transform.position), 1);
        Assert.Equal(20f, Player.baseAttack);
        Type("hold W", "wait 1");
        from = At;
        Type("wait 1");
        Assert.Equal(18f, Vector3.Distance(from, At), 1);
        Type("release W");

        // The meter drains in five seconds, and all is back as it was.
        Type("wait 3");
        Assert.Equal(0f, meter.sliderValue);
        Assert.Equal(18f, runner.GetComponent<NavMeshAgent>().speed);
        Assert.Equal(0f, Player.baseAttack);
        Type("hold S", "wait 1");
        from = At;
        Type("wait 1");
        Assert.Equal(0.73f * 30, Vector3.Distance(from, At), 1);
        Type("release S");

        // Ended by the player's death within half a second of its start, it leaves the overlay off. The meter is filled
        // by one rocket on ten gunners out of sight, and the blew man's blast (115) kills.
        Play("Map(7)", () => { PlayerPrefs.SetFloat("toolkitAttributeHp", 100); PlayerPrefs.SetString("currentViceEquipId", "RGP"); });
        for (int i = 0; i < 10; i++) Spawn<GunSoldier>("GunSoldier", 100 + 4 * (i / 5), -8 + 4 * (i % 5));
        Type("key Q", "wait 0.3", "key Mouse0", "wait 1.5");
        Assert.Equal(1f, Find<UISlider>("InGameUI/Camera/Anchor/InGame/BulletTime").sliderValue, 3);
        var overlay = Find<BulletTimeManager>("LevelManager").timePlane;
        var blewMan = Spawn<BlewMan>("BlewMan", 60);
        while (Vector3.Distance(blewMan.transform.position, At) > 9) Type("wait 0.02");
        Type("key E", "wait 0.3");
        Assert.True(player.IsDead());
        Type("wait 1");
        Assert.False(overlay.active);
        NoErrors();
    }

    [Fact]
    public void ThePlayerIsHurtDiesAndOnRetryRevivesWithTheLevelReset()
    {
        Play("Map(7)", () => PlayerPrefs.SetFloat("toolkitAttributeHp", 100));
        Assert.Equal(100f, player.HP);   // the saved health upgrade
        var barrel = Barrel(40);
        Look(0, -1);
        Type("key Mouse0", "wait 0.2", "key Mouse0", "wait 0.3");
        Assert.False(barrel.renderer.enabled);
        var spawn = At;

        // A bullet from the right: 8 less the defence 5, the screen bleeds, more on the right.
        Spawn<GunSoldier>("GunSoldier", 0, 55);
        while (Lost == 0) Type("wait 0.02");
        Type("wait 0.02");
        Assert.Equal(3f, Lost);
        Assert.True(Find<UISprite>("InGameUI/Camera/Anchor/InGame/BloodBack").color.a > 0.5f);
        Assert.True(Find<UISprite>("InGameUI/Camera/Anchor/InGame/BloodRight1").color.a > 0.5f);

        // A blast kills: the dead clip, no more control, the loss screen.
        Spawn<BlewMan>("BlewMan", 60);
        Type("wait 3");
        Assert.True(player.IsDead());
        Assert.True(player.animation["dead_gun"].enabled);
        Type("hold W", "wait 0.5", "release W");
        Assert.Equal(spawn.z, At.z, 1);
        Assert.Null(GameObject.Find("InGameUI/Camera/Anchor/Loss/Retry"));
        Type("wait 4");
        Assert.NotNull(GameObject.Find("InGameUI/Camera/Anchor/Loss/Retry"));

        Type("click Loss/Retry", "key Space", "wait 0.5");
        Assert.False(player.IsDead());
        Assert.Equal(1f, Hp(player));
        Assert.Equal("30", Label("Ammo/BulletNum"));
        Assert.True(barrel.renderer.enabled && barrel.collider.enabled);
        Assert.Equal(0, MessageCenter.Instance().GetCurEnemyNum());
        Type("hold W", "wait 0.5", "release W");
        Assert.True(At.z > spawn.z + 5);
        NoErrors();
    }

    [Fact]
    public void AWallBetweenCameraAndPlayerFadesAndComesBack()
    {
        Play("Map(2)");
        var wall = GameObject.Find("FenceSouth").renderer;
        Type("hold S", "wait 9", "release S");
        Assert.True(Camera.main.transform.position.z < -400);
        Assert.Equal("Transparent/Diffuse", wall.material.shader.name);
        Assert.Equal(0.5f, wall.material.color.a);
        Type("hold W", "wait 0.5", "release W");
        Assert.Equal("Diffuse", wall.material.shader.name);
        Assert.Equal(1f, wall.material.color.a);

        // A barrel set down behind the player, outside the scene root, fades as well and comes back as he walks on.
        var barrel = Barrel(-7).renderer;
        Type("wait 0.1");
        Assert.Equal("Transparent/Diffuse", barrel.material.shader.name);
        Type("hold W", "wait 0.5", "release W");
        Assert.Equal("Diffuse", barrel.material.shader.name);
        Assert.Equal(1f, barrel.material.color.a);

        // Map(4)'s invisible fence behind the start (a collider that nothing draws) stops the player and has nothing to fade.
        Play("Map(4)");
        Type("hold S", "wait 3", "release S");
        Assert.True(At.z > -240 && Camera.main.transform.position.z < -242);
        NoErrors();
    }

    [Fact]
    public void DefenceTakesOffDamageButNeverHeals()
    {
        Play("Map(7)", () => PlayerPrefs.SetString("currentCharacter", "FutureSoldier"));
        Assert.Equal("FutureSoldier(Clone)", player.gameObject.name);
        Spawn<GunSoldier>("GunSoldier", 50);
        Type("wait 1.2");
        Assert.Equal(0f, Lost);   // 8 against 10
        Spawn<CloseSoldier>("CloseSoldier", -30);
        Type("wait 3");
        Assert.True(Lost >= 30 && Lost % 30 == 0);   // 40 less 10
        NoErrors();
    }

    [Fact]
    public void TheBladeStrikesInItsArcAndNeverReloadsTheHandGunNeverRunsDry()
    {
        Play("Map(7)", () => { PlayerPrefs.SetString("currentEquip", "DJ"); PlayerPrefs.SetString("currentViceEquipId", "HandGun"); });
        Assert.Equal("", Label("Ammo/BulletNum"));
        var ahead = Spawn<GunSoldier>("GunSoldier", 15);
        var behind = Spawn<GunSoldier>("GunSoldier", -15);
        Type("key Mouse0", "wait 0.5");
        Assert.Equal(40f / 100, Hp(ahead), 3);   // the blade's 60, within 18 and 60 degrees of the facing
        Assert.Equal(1f, Hp(behind));
        Type("key R", "wait 0.1");
        Assert.False(player.changeBullet);

        Type("key Q", "hold Mouse0", "wait 3", "release Mouse0", "key R", "wait 0.1");
        Assert.False(player.changeBullet);
        Assert.Equal("", Label("Ammo/BulletNum"));
        Assert.NotNull(GameObject.Find("InGameUI/Camera/Anchor/InGame/Ammo/Infinite"));
        NoErrors();
    }

    [Fact]
    public void WithNoGrenadeLeftSpaceThrowsNothing()
    {
        Play("Map(7)", () => PlayerPrefs.SetInt("toolkits_grenades", 0));
        Assert.Equal("0", Label("Grenade/GrenadeNum"));
        Type("key Space", "wait 1");
        Assert.Equal(0, Count<GrenadeParabolaPlayer>());
        Assert.Equal("0", Label("Grenade/GrenadeNum"));
        Assert.Equal(0, PlayerPrefs.GetInt("toolkits_grenades"));
        Assert.Equal("MP9(Clone)", player.GetCurrentWeaponName());
        Assert.True(player.GetComponentInChildren<Gun>().gameObject.active);
        NoErrors();
    }

    [Fact]
    public void ArmorAndTankTakeBulletsAndBlastsShowTheBossBarAndLeaveWhenDestroyed()
    {
        Play("Map(8)", () => PlayerPrefs.SetString("currentViceEquipId", "RGP"));
        int kills = UIDatabaseScript.GetEnemyKilledNum();
        var armor = Spawn<Armor>("Armor", 40);
        Look(0, -1);
        Type("key Mouse0", "wait 0.5");
        Assert.Equal(380f / 400, Hp(armor), 3);
        Assert.Null(GameObject.Find("InGameUI/Camera/Anchor/InGame/EnemyHP/Bar"));   // no boss
        Type("key Q", "wait 0.3", "key Mouse0", "wait 0.5");
        Assert.Equal(230f / 400, Hp(armor), 3);   // the rocket's blast
        Type("key Q");
        Shoot(armor);
        Type("wait 0.1");
        Assert.True(armor == null);
        Assert.Equal(0, MessageCenter.Instance().GetCurEnemyNum());
        Assert.Equal(kills + 1, UIDatabaseScript.GetEnemyKilledNum());

        var tank = Spawn<Tank>("Tank", 40);
        Type("wait 0.5");
        var bar = Find<UISlider>("InGameUI/Camera/Anchor/InGame/EnemyHP/Bar");
        Assert.Equal(1f, bar.sliderValue);
        Type("key Mouse0", "wait 0.5");
        Assert.Equal(880f / 900, bar.sliderValue, 3);
        Type("wait 3");
        Assert.InRange(Vector3.Distance(tank.transform.position, At), 19f, 20f);   // it drives up to its range
        NoErrors();
    }

    [Fact]
    public void ATankWithinReachHitsAnIdlePlayerMidwayThroughItsAttackUntilHeDies()
    {
        Play("Map(8)", () => PlayerPrefs.SetFloat("toolkitAttributeHp", 100));
        var tank = Spawn<Tank>("Tank", 40);
        for (int i = 0; i < 100 && Lost == 0; i++) Type("wait 0.1");
        Assert.Equal(25f, Lost);   // 30 less the defence 5
        Assert.True(tank.animation["fire"].enabled);
        Assert.InRange(Vector3.Distance(tank.transform.position, At), 19f, 20f);
        Type("wait 7");
        Assert.True(player.IsDead());
        NoErrors();
    }
}