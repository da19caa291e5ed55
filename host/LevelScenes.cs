// The level scenes: HowToPlay, Map(2) to Map(12) (the level buttons' scenes, Map(2) also the cut scene's) and the
// weapon test bench TestBullet. Each Map lays out its Level (mission steps and their missions), spawners and props on
// the shared parts of LevelParts.cs; between them the levels reach every mission type, finite and endless waves,
// every spawner, enemy type and pickup. Hint keys 500-513.
using System;
using UnityEngine;

public static partial class Scenes
{
    static void RegisterLevels()
    {
        LevelParts.Register();
    }
}

static partial class LevelParts
{
    public static void Register()
    {
        PlayerLoop.RegisterScene("HowToPlay", BuildHowToPlay);
        PlayerLoop.RegisterScene("TestBullet", BuildTestBullet);
        PlayerLoop.RegisterScene("Map(2)", Map2);
        PlayerLoop.RegisterScene("Map(3)", Map3);
        PlayerLoop.RegisterScene("Map(4)", Map4);
        PlayerLoop.RegisterScene("Map(5)", Map5);
        PlayerLoop.RegisterScene("Map(6)", Map6);
        PlayerLoop.RegisterScene("Map(7)", Map7);
        PlayerLoop.RegisterScene("Map(8)", Map8);
        PlayerLoop.RegisterScene("Map(9)", Map9);
        PlayerLoop.RegisterScene("Map(10)", Map10);
        PlayerLoop.RegisterScene("Map(11)", Map11);
        PlayerLoop.RegisterScene("Map(12)", Map12);
    }

    // ---- level pieces ----

    // A spawner 20 above the ground: started by Direct at mission start, or by a Sence of that radius when the
    // player comes near.
    static T Spawner<T>(string name, Vector3 ground, float sence = 0) where T : SpawnPoint
    {
        var go = Kit.Obj(name, null, ground + Vector3.up * 20);
        go.layer = LayerOf("Ignore Raycast");
        var sp = go.AddComponent<T>();
        if (sence > 0)
        {
            var sphere = go.AddComponent<SphereCollider>();
            sphere.isTrigger = true;
            sphere.radius = sence;
            go.AddComponent<Sence>();
        }
        else
        {
            go.AddComponent<Direct>();
        }
        return sp;
    }

    static SpawnPointFixed Fixed(Battle b, Vector3 ground, string enemy, float sence = 0)
    {
        var sp = Spawner<SpawnPointFixed>("SpawnPointFixed", ground, sence);
        sp.enemyPrefab = b.enemies[enemy];
        sp.noticeInRadar = true;
        return sp;
    }

    static SpawnPointOrder Order(Battle b, Vector3 ground, float interval, float sence, params string[] enemies)
    {
        var sp = Spawner<SpawnPointOrder>("SpawnPointOrder", ground, sence);
        sp.spawnInterval = interval;
        sp.enemies = Array.ConvertAll(enemies, e => b.enemies[e]);
        return sp;
    }

    static WaveEnemy[] Enemies(Battle b, params object[] enemyAndNumber)
    {
        var list = new WaveEnemy[enemyAndNumber.Length / 2];
        for (int i = 0; i < list.Length; i++)
            list[i] = new WaveEnemy { enermyPrefab = b.enemies[(string)enemyAndNumber[2 * i]], number = (int)enemyAndNumber[2 * i + 1] };
        return list;
    }

    static SpawnPointRandom RandomSpawner(Battle b, Vector3 ground, float interval, float sence, params object[] enemyAndNumber)
    {
        var sp = Spawner<SpawnPointRandom>("SpawnPointRandom", ground, sence);
        sp.spawnInterval = interval;
        sp.controlled = true;
        sp.waveEnemy = Enemies(b, enemyAndNumber);
        return sp;
    }

    // One enemy walking the route: the patrol point itself, then its SpawnPointPartolSub children.
    static SpawnPointPatrol Patrol(Battle b, Vector3 ground, string enemy, params Vector3[] route)
    {
        var sp = Spawner<SpawnPointPatrol>("SpawnPointPatrol", ground);
        sp.enemyPrefab = b.enemies[enemy];
        sp.waitTime = 2;
        sp.num = route.Length;
        for (int i = 0; i < route.Length; i++)
        {
            var sub = Kit.Obj((i + 1).ToString(), sp.transform, route[i] - ground);
            sub.layer = LayerOf("Ignore Raycast");
            sub.AddComponent<SpawnPointPartolSub>();
        }
        return sp;
    }

    // "WaveManager" with one Wave per array of (enemy, number) pairs, all spawning at the given points.
    static WaveManager Waves(Vector3[] points, params WaveEnemy[][] waves)
    {
        var go = Kit.Obj("WaveManager");
        var spawnPoints = new SpawnPoint[points.Length];
        for (int i = 0; i < points.Length; i++)
        {
            var p = Kit.Obj("WavePoint" + (i + 1), go.transform, points[i] + Vector3.up * 20);
            p.layer = LayerOf("Ignore Raycast");
            spawnPoints[i] = p.AddComponent<SpawnPoint>();
        }
        var manager = go.AddComponent<WaveManager>();
        manager.defaultSpawnInterval = 2;
        manager.defaultMaxSpawnNum = 2;
        manager.waves = new Wave[waves.Length];
        for (int i = 0; i < waves.Length; i++)
        {
            var wave = Kit.Add<Wave>("Wave" + i, go.transform);
            wave.number = i;
            wave.waveEnemy = waves[i];
            wave.points = spawnPoints;
            manager.waves[i] = wave;
        }
        return manager;
    }

    // The "Level" object carries the missions (Level.TimeUp and the kill and wave callbacks look for them on itself).
    static GameObject LevelObject()
    {
        return Kit.Obj("Level");
    }

    static Step Stage(string hint, params Mission[] missions)
    {
        return new Step { hint = hint, missions = missions };
    }

    static Level MakeLevel(GameObject go, params Step[] steps)
    {
        var level = go.AddComponent<Level>();
        level.lag = 1;
        level.steps = steps;
        level.localization = Kit.Add<UILocalize>("Localize", go.transform);
        level.winSource = Sfx(go, "win");
        level.loseSource = Sfx(go, "lose");
        return level;
    }

    static KillEnemyInTime KillInTime(GameObject level, Battle b, string target, int num, int seconds)
    {
        var m = level.AddComponent<KillEnemyInTime>();
        m.target = target == null ? null : b.enemies[target].GetComponent<Enemy>();
        m.num = num;
        m.seconds = seconds;
        return m;
    }

    static Vector3 At(float x, float z)
    {
        return new Vector3(x, 0, z);
    }

    // ---- the levels ----

    // Clear the crossroads: a column coming at once (Order, Direct) and a gunner by the road (Fixed, Sence).
    static void Map2()
    {
        var b = StartBattle(At(0, -200));
        Barrel(b, At(-20, -120));
        Barrel(b, At(25, -60));
        Car(b, At(-60, -40));
        Pickup<HPBag>("HPBag", At(30, -150), 0);
        Order(b, At(0, -60), 3, 0, "CloseSoldier", "CloseSoldier", "GunSoldier");
        Fixed(b, At(0, 0), "GunSoldier", 130);
        var go = LevelObject();
        MakeLevel(go, Stage("500", go.AddComponent<KillAllEnemy>()));
    }

    // Reach the square, then clear it: a patrolling gunner and a mixed group around the square.
    static void Map3()
    {
        var b = StartBattle(At(0, -250));
        Car(b, At(70, -120));
        Pickup<Shield>("Shield", At(-30, -180), 0);
        var dest = MakeDestination(At(0, -100));
        Patrol(b, At(-50, -50), "GunSoldier", At(50, -50), At(50, 30));
        RandomSpawner(b, At(0, -40), 1.5f, 70, "CloseSoldier", 2, "GrenadeSoldier", 1);
        var go = LevelObject();
        var enter = go.AddComponent<EnterDestination>();
        enter.ptrDest = dest;
        MakeLevel(go, Stage("501", enter), Stage("502", go.AddComponent<KillAllEnemy>()));
    }

    // Defuse two bombs while gunners and blowers keep coming; an invisible fence closes the road behind the start.
    static void Map4()
    {
        var b = StartBattle(At(0, -200));
        Unseen("InvisibleFence", b.scene, At(0, -240), new Vector3(100, 40, 4)).layer = LayerOf("Fence");
        Barrel(b, At(-40, -80));
        RandomSpawner(b, At(0, 0), 4, 0, "GunSoldier", 3, "BlewMan", 2);
        var go = LevelObject();
        var bombs = go.AddComponent<RemoveTimeBomb>();
        bombs.timeBombs = new[] { MakeBomb(At(-60, -100)), MakeBomb(At(60, -60)) };
        MakeLevel(go, Stage("503", bombs));
    }

    // Kill two axemen within 90 seconds; the time running out kills the player.
    static void Map5()
    {
        var b = StartBattle(At(0, -200));
        Barrel(b, At(0, -80));
        Pickup<HPBag>("HPBag", At(-40, -160), 0);
        Order(b, At(0, -20), 4, 0, "Axeman", "CloseSoldier", "Axeman");
        var go = LevelObject();
        MakeLevel(go, Stage("504", KillInTime(go, b, "Axeman", 2, 90)));
    }

    // Hold out for 60 seconds against two spawners.
    static void Map6()
    {
        var b = StartBattle(At(0, -150));
        Pickup<HPBag>("HPBag", At(-30, -170), 0);
        Pickup<HPBag>("HPBag", At(30, -170), 0);
        Pickup<Shield>("Shield", At(0, -120), 0);
        RandomSpawner(b, At(-80, 0), 3, 0, "CloseSoldier", 4, "BlewMan", 2);
        RandomSpawner(b, At(80, 0), 4, 0, "GunSoldier", 3, "GrenadeSoldier", 2);
        var go = LevelObject();
        var survive = go.AddComponent<SurviveInTime>();
        survive.seconds = 60;
        MakeLevel(go, Stage("505", survive));
    }

    static readonly Vector3[] WavePoints = { At(-100, 0), At(0, 50), At(100, 0), At(0, 100) };

    // Three waves, the wave banner between them.
    static void Map7()
    {
        var b = StartBattle(At(0, -150));
        Barrel(b, At(-30, -50));
        Barrel(b, At(30, -50));
        Waves(WavePoints,
            Enemies(b, "GunSoldier", 2),
            Enemies(b, "CloseSoldier", 2, "BlewMan", 1),
            Enemies(b, "GrenadeSoldier", 1, "Axeman", 1, "GunSoldier", 1));
        var go = LevelObject();
        MakeLevel(go, Stage("506", go.AddComponent<CompleteWave>()));
    }

    // Two waves with armour.
    static void Map8()
    {
        var b = StartBattle(At(0, -150));
        Car(b, At(-50, -60));
        Car(b, At(50, -60));
        Waves(WavePoints,
            Enemies(b, "Armor", 1, "GunSoldier", 2),
            Enemies(b, "Tank", 1, "GrenadeSoldier", 2));
        var go = LevelObject();
        MakeLevel(go, Stage("507", go.AddComponent<CompleteWave>()));
    }

    // Reach the bridge, defuse the bomb, clear the area.
    static void Map9()
    {
        var b = StartBattle(At(0, -200));
        Barrel(b, At(20, -20));
        Pickup<HPBag>("HPBag", At(-60, -100), 0);
        var dest = MakeDestination(At(0, -60));
        Fixed(b, At(0, 0), "GrenadeSoldier", 80);
        Patrol(b, At(-80, 60), "CloseSoldier", At(80, 60));
        Order(b, At(80, 40), 2, 80, "GunSoldier", "GunSoldier");
        var go = LevelObject();
        var enter = go.AddComponent<EnterDestination>();
        enter.ptrDest = dest;
        var bombs = go.AddComponent<RemoveTimeBomb>();
        bombs.timeBombs = new[] { MakeBomb(At(80, 40)) };
        MakeLevel(go, Stage("508", enter), Stage("509", bombs), Stage("510", go.AddComponent<KillAllEnemy>()));
    }

    // The last battle: destroy the tank (a boss with a health bar) and its escort.
    static void Map10()
    {
        var b = StartBattle(At(0, -200));
        Car(b, At(40, -100));
        Barrel(b, At(-30, -60));
        Fixed(b, At(0, 0), "Tank");
        RandomSpawner(b, At(0, -50), 3, 100, "GunSoldier", 3, "Axeman", 1);
        var go = LevelObject();
        MakeLevel(go, Stage("511", KillInTime(go, b, "Tank", 1, 0), go.AddComponent<KillAllEnemy>()));
    }

    // Endless waves: after the fifth the level rises and the waves come again, stronger.
    static void Map11()
    {
        var b = StartBattle(At(0, -150));
        Pickup<HPBag>("HPBag", At(-30, -120), 0);
        Waves(WavePoints,
            Enemies(b, "GunSoldier", 1),
            Enemies(b, "CloseSoldier", 2),
            Enemies(b, "BlewMan", 2),
            Enemies(b, "GrenadeSoldier", 1, "GunSoldier", 1),
            Enemies(b, "Axeman", 1, "CloseSoldier", 1));
        var go = LevelObject();
        var endless = go.AddComponent<CompleteWaveInfinite>();
        endless.startLevel = 0;
        MakeLevel(go, Stage("512", endless));
    }

    // Defend: any ten kills within 150 seconds.
    static void Map12()
    {
        var b = StartBattle(At(0, -100));
        Car(b, At(0, -60));
        Barrel(b, At(-40, -40));
        Barrel(b, At(40, -40));
        RandomSpawner(b, At(-90, 40), 3, 0, "GunSoldier", 4, "CloseSoldier", 4);
        RandomSpawner(b, At(90, 40), 4, 0, "BlewMan", 3, "GrenadeSoldier", 2);
        var go = LevelObject();
        MakeLevel(go, Stage("513", KillInTime(go, b, null, 10, 150)));
    }
}
