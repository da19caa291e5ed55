// The parts that every level scene shares, made in code: the ground and props under the "Scene" root, the prefabs
// (effects, bullets, grenades, pickups, weapons, the two player characters, every enemy type), the main camera, the
// in-game interface with its six panels, and the managers. Placeholder art only: sprites by name, clips, sounds.
using System;
using System.Collections.Generic;
using UnityEngine;

static partial class LevelParts
{
    // Weapon.WeaponType order: the player's clip arrays are indexed by it.
    static readonly string[] WeaponKinds = { "gun", "melee", "rocket", "gatling" };

    // UIDatabaseScript.setCurrentSelectWeaponNum's ids, in index order.
    static readonly string[] WeaponIds = { "MP9", "M-16", "Gatling", "DJ", "RGP", "AWP", "Gatlingmk2", "HandGun", "LaserGun", "RPG2" };

    // Notice indices 0..20 of AchievementManager, shown by AchievementUI with these description keys.
    static string[] AchievementKeys()
    {
        // The length 21 matches the notice indices 0..20 and the 21 medal sprites that
        // MakeInterface makes; the keys and the sprites must stay the same length.
        var keys = new string[21];
        // Each key is the decimal text of 540 plus the index, so index 0 gets "540" and index 20
        // gets "560", with no gaps between them.
        for (int i = 0; i < keys.Length; i++) keys[i] = (540 + i).ToString();
        return keys;
    }

    // What NGUI's UIButtonMessage does: a click on the button calls a method of a panel script.
    sealed class PanelButton : MonoBehaviour
    {
        /// <summary>
        /// Set by UiButton; the message is sent to every script on this object.
        /// </summary>
        public GameObject target;
        public string message;

        /// <summary>
        /// NGUI calls OnClick by name when the button's collider is clicked, so nothing in this
        /// code calls it directly.
        /// </summary>
        void OnClick()
        {
            // SendMessage with no options requires a receiver: Unity logs an error if no component
            // on target has a method with this name.
            target.SendMessage(message);
        }
    }

    // Everything one level build makes and wires; prefabs die with the scene and are made again on each load.
    sealed class Battle
    {
        /// <summary>
        /// The root of the ground and props; Barrel and Car parent their blocks under it.
        /// </summary>
        public Transform scene;
        /// <summary>
        /// MakeEffects fills these before MakeEnemies and MakeArmoury copy them into enemies and
        /// weapons, so the step order in StartBattle matters.
        /// </summary>
        public GameObject explosion, carFire, spark, bulletMark, playerBullet, enemyBullet, rocket, grenade, grenadeInHand, enemyGrenade;
        public GameObject hitBlood, deadBlood, bloodstain, shieldEffect, healEffect, healGlow;
        public GameObject hpBag, shield, money;
        /// <summary>
        /// Keyed by enemy name. EnemyBase writes each entry, so a second enemy with the same name
        /// would replace the first.
        /// </summary>
        public readonly Dictionary<string, GameObject> enemies = new Dictionary<string, GameObject>();
        /// <summary>
        /// weapons follows the WeaponIds order; characters holds the two player prefabs that
        /// LevelManager receives.
        /// </summary>
        public GameObject[] weapons, characters;
        /// <summary>
        /// Set by MakeInterface; MakeManagers reads hud to find the Combo and Kill labels.
        /// </summary>
        public InGameUIMain ui;
        public InGameUI hud;
        public PauseUI pause;
        /// <summary>
        /// anchor is the parent of every panel. camera is read by MakeInterface for the AWP aim
        /// sprite and by MakeManagers for the bullet-time planes.
        /// </summary>
        public Transform anchor, camera;
        public PlayerSpawnPoint spawn;
    }

    /// <summary>
    /// Opaque black, used for weapon bodies, the bullet-mark decal and the car after it explodes.
    /// </summary>
    static readonly Color Black = new Color(0, 0, 0, 1);

    /// <summary>
    /// Unity returns -1 for a layer name that is not defined in the project.
    /// </summary>
    static int LayerOf(string name)
    {
        return LayerMask.NameToLayer(name);
    }

    /// <summary>
    /// Passes the object to PlayerLoop.MakePrefab and returns the same object, so the call can wrap
    /// a construction expression.
    /// </summary>
    static GameObject Prefab(GameObject go)
    {
        PlayerLoop.MakePrefab(go);
        return go;
    }

    /// <summary>
    /// Each call makes a new material, so every object gets its own colour instance and changing
    /// one does not change the others.
    /// </summary>
    static Material Paint(Color color)
    {
        var material = new Material(Shader.Find("Diffuse"));
        material.color = color;
        return material;
    }

    /// <summary>
    /// Gives go a renderer with its own material of the given colour.
    /// </summary>
    static MeshRenderer Look(GameObject go, Color color)
    {
        var r = go.AddComponent<MeshRenderer>();
        r.material = Paint(color);
        return r;
    }

    static GameObject Block(string name, Transform parent, Vector3 position, Vector3 size, Color color)
    {
        // A Block is an Unseen box with a coloured renderer added.
        var go = Unseen(name, parent, position, size);
        Look(go, color);
        return go;
    }

    // A block with no renderer: a collider that nothing draws.
    static GameObject Unseen(string name, Transform parent, Vector3 position, Vector3 size)
    {
        var go = Kit.Obj(name, parent, position);
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        // Setting the centre to half the height makes the box stand on the position instead of
        // being centred on it. A wall 40 high gets centre y 20, so it spans 0..40 above its
        // origin.
        box.center = new Vector3(0, size.y / 2, 0);
        return go;
    }

    // A trigger box that ray casts pass through (layer "Ignore Raycast").
    static GameObject TriggerBox(string name, Transform parent, Vector3 position, Vector3 size)
    {
        var go = Unseen(name, parent, position, size);
        // On "Ignore Raycast", ray casts skip the box, while the trigger still detects whatever
        // enters it.
        go.layer = LayerOf("Ignore Raycast");
        go.GetComponent<BoxCollider>().isTrigger = true;
        return go;
    }

    static SoundSource Sfx(GameObject go, string clip, bool loop = false)
    {
        var s = go.AddComponent<SoundSource>();
        // The clip name is stored on the source, so each source is tied to a sound by name.
        s.name = clip;
        s.loop = loop;
        // playOnAwake is cleared on both the SoundSource and its AudioSource, so nothing plays
        // when the scene loads.
        s.playOnAwake = false;
        s.audio.playOnAwake = false;
        return s;
    }

    /// <summary>
    /// Collects the arguments into an array through params, so clip lists can be written inline.
    /// </summary>
    static AnimationClip[] Clips(params AnimationClip[] clips)
    {
        return clips;
    }

    static Animation Anim(GameObject go, params AnimationClip[] clips)
    {
        // An Animation already on the object is reused. This is why Axeman's dash clips join the
        // soldier clips on the same component.
        var a = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
        // With playAutomatically off, no clip starts by itself when the object appears.
        a.playAutomatically = false;
        foreach (var c in clips)
            if (a[c.name] == null) a.AddClip(c, c.name);
        return a;
    }

    static GameObject Effect(string name, float seconds, Color color)
    {
        var go = Kit.Obj(name);
        Look(go, color);
        // The effect removes itself after `seconds`; for example, the Explosion prefab lasts 1.5
        // s.
        go.AddComponent<ParticleDestroyAfterSec>().seconds = seconds;
        return Prefab(go);
    }

    // The bones the scripts look up: the spine path of Character.GetSpine and Player's "Bip01 R Hand".
    static Transform Skeleton(Transform root, float height)
    {
        // The bone offsets scale with the height. For the player, height 12 puts Bip01 at y 6 and
        // each spine bone 1.2 higher.
        var bip = Kit.Obj("Bip01", root, new Vector3(0, height * 0.5f, 0)).transform;
        var pelvis = Kit.Obj("Bip01 Pelvis", bip).transform;
        var spine = Kit.Obj("Bip01 Spine", pelvis, new Vector3(0, height * 0.1f, 0)).transform;
        var spine1 = Kit.Obj("Bip01 Spine1", spine, new Vector3(0, height * 0.1f, 0)).transform;
        // For height 12, the hand sits at (1.44, 0.6, 0.6) from Spine1. The returned hand
        // transform is not used by any caller here.
        return Kit.Obj("Bip01 R Hand", spine1, new Vector3(height * 0.12f, height * 0.05f, height * 0.05f)).transform;
    }

    // NGUI's Localization on the language the game saved ("us" before any choice).
    static void LevelLocalization()
    {
        // Kit.Localization loads every .txt file in the Languages folder beside the program.
        var loc = Kit.Localization();
        string language = PlayerPrefs.GetString("Language");
        // PlayerPrefs.GetString returns "" for a missing key. The "Language" key is tried first,
        // then "setCurrentSelectLanguage", and "us" is used only if both are empty.
        if (language == "") language = PlayerPrefs.GetString("setCurrentSelectLanguage");
        loc.currentLanguage = language == "" ? "us" : language;
    }

    // ---- the world ----

    // The "Scene" root (TransparentObstacles fades what lies under it): ground, a fence of walls, a few crates.
    static void MakeGround(Battle b)
    {
        var root = Kit.Obj("Scene");
        // The "Scene" tag marks this root; the props built later hang under it.
        root.tag = "Scene";
        b.scene = root.transform;
        var ground = Kit.Obj("Ground", b.scene);
        var box = ground.AddComponent<BoxCollider>();
        box.size = new Vector3(800, 2, 800);
        // The box is 2 high with its centre at y -1, so its top surface lies at y 0, where the
        // crates, walls and pickups stand.
        box.center = new Vector3(0, -1, 0);
        Look(ground, new Color(0.4f, 0.5f, 0.3f, 1));
        ground.AddComponent<Terrain>();
        string[] sides = { "North", "South", "East", "West" };
        for (int i = 0; i < 4; i++)
        {
            // Indices 0 and 1 sit at z = 400 and z = -400 (north, south); 2 and 3 sit at x = 400
            // and x = -400 (east, west). This puts the walls on the edges of the 800 by 800
            // ground.
            var pos = i < 2 ? new Vector3(0, 0, i == 0 ? 400 : -400) : new Vector3(i == 2 ? 400 : -400, 0, 0);
            // North and south walls run 800 along x; east and west walls run 800 along z. All are
            // 40 high and 4 thick.
            var size = i < 2 ? new Vector3(800, 40, 4) : new Vector3(4, 40, 800);
            // The walls are put on the "Fence" layer so that code can pick them out by layer.
            Block("Fence" + sides[i], b.scene, pos, size, Color.gray).layer = LayerOf("Fence");
        }
        // Two 12-unit crates as obstacles inside the fenced area.
        Block("Crate1", b.scene, new Vector3(-70, 0, -150), new Vector3(12, 12, 12), Color.gray);
        Block("Crate2", b.scene, new Vector3(80, 0, -90), new Vector3(12, 12, 12), Color.gray);
    }

    static GameObject Barrel(Battle b, Vector3 position)
    {
        // Reads b.explosion, so it can be called only after MakeEffects has run. The 4 by 8 by 4
        // red block stands under the Scene root.
        var go = Block("OilBarrel", b.scene, position, new Vector3(4, 8, 4), Color.red);
        var e = go.AddComponent<Explosive>();
        e.HP = 40;
        e.exploRange = 30;
        e.exploDamage = 150;
        e.explosionPrefab = b.explosion;
        // attackedColor and lastTime are passed as given; the same values are used for the car.
        e.attackedColor = Color.yellow;
        e.lastTime = 0.3f;
        return go;
    }

    static GameObject Car(Battle b, Vector3 position)
    {
        // Needs b.carFire, which MakeEffects makes. The car has more HP, a larger range and more
        // damage than the barrel: 150/35/200 against 40/30/150.
        var go = Block("Car", b.scene, position, new Vector3(10, 6, 16), Color.blue);
        var e = go.AddComponent<ExplosiveCar>();
        e.HP = 150;
        e.exploRange = 35;
        e.exploDamage = 200;
        e.explosionPrefab = b.carFire;
        e.attackedColor = Color.yellow;
        e.lastTime = 0.3f;
        // explosived gets a black material, separate from the blue one the block was painted with.
        e.explosived = Paint(Black);
        return go;
    }

    // A pickup; placed in a level it stays until taken (destroyTime 0), dropped by an enemy it lasts 20 s.
    static GameObject Pickup<T>(string name, Vector3 position, float destroyTime) where T : Item
    {
        var go = Kit.Obj(name, null, position);
        // A pickup on "Ignore Raycast" is not hit by rays, so it does not stop shots aimed past
        // it.
        go.layer = LayerOf("Ignore Raycast");
        // Money gets the "Money" tag and a sphere trigger of radius 15. This reaches much farther
        // than the 6-unit box that the other pickups use.
        if (typeof(T) == typeof(Money))
        {
            go.tag = "Money";
            var sphere = go.AddComponent<SphereCollider>();
            sphere.isTrigger = true;
            sphere.radius = 15;
        }
        else
        {
            var box = go.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.size = new Vector3(6, 6, 6);
        }
        // The colour is chosen by type: yellow for Money, cyan for Shield, green otherwise (the
        // HPBag).
        Look(go, typeof(T) == typeof(Money) ? Color.yellow : typeof(T) == typeof(Shield) ? Color.cyan : Color.green);
        var item = go.AddComponent<T>();
        item.height = 3;
        // The caller gives the lifetime: MakeEffects passes 20 for the prefabs that enemies drop.
        item.destroyTime = destroyTime;
        return go;
    }

    static GameObject MakeBomb(Vector3 position)
    {
        // A 14 by 10 by 14 trigger area, with a red "Bomb" marker 2 units up.
        var go = TriggerBox("TimeBomb", null, position, new Vector3(14, 10, 14));
        Look(Kit.Obj("Bomb", go.transform, new Vector3(0, 2, 0)), Color.red);
        var bomb = go.AddComponent<TimeBomb>();
        // removeTime is 3 and is passed as given. The tick sound loops; the start and removed
        // sounds play once.
        bomb.removeTime = 3;
        bomb.didaSource = Sfx(go, "dida", true);
        bomb.startRemoveSource = Sfx(go, "startRemove");
        bomb.removedSource = Sfx(go, "bombRemoved");
        // The bomb and its children start inactive, so the bomb stays hidden until it is
        // activated.
        go.SetActiveRecursively(false);
        return go;
    }

    static Destination MakeDestination(Vector3 position)
    {
        // A 20-unit trigger cube, with a green beacon 10 units up as its marker.
        var go = TriggerBox("Destination", null, position, new Vector3(20, 20, 20));
        Look(Kit.Obj("Beacon", go.transform, new Vector3(0, 10, 0)), Color.green);
        var d = go.AddComponent<Destination>();
        // Starts inactive with its children, like the time bomb.
        go.SetActiveRecursively(false);
        return d;
    }

    // ---- prefabs ----

    static void MakeEffects(Battle b)
    {
        // The explosion is made first because the rocket, both grenades and the barrels copy it.
        b.explosion = Effect("Explosion", 1.5f, Color.red);
        // CarFire has no ParticleDestroyAfterSec, so it stays in place until something removes it.
        // The "CarFire" tag marks it.
        b.carFire = Kit.Obj("CarFire");
        b.carFire.tag = "CarFire";
        Look(b.carFire, Color.red);
        Prefab(b.carFire);
        var spark = Kit.Obj("Spark");
        // A burst with no steady emission: ParticleAutoDestroy removes it once no particle is left.
        spark.AddComponent<ParticleSystem>().emissionRate = 0;
        spark.AddComponent<ParticleAutoDestroy>();
        b.spark = Prefab(spark);
        // The spark and the bullet mark must exist before MakeBullet runs, because each bullet
        // copies both.
        var mark = Kit.Obj("BulletMark");
        mark.AddComponent<Decal>().decalMaterial = Paint(Black);
        // A single blank 16 by 16 texture fills the generic marks list.
        mark.AddComponent<BulletMarks>().generic = new Texture2D[] { new Texture2D(16, 16) };
        b.bulletMark = Prefab(mark);
        // Player bullets use speed 400, enemy bullets 150 and rockets 120; all are built the same
        // way.
        b.playerBullet = MakeBullet<Bullet>("Bullet", b, 400);
        b.enemyBullet = MakeBullet<Bullet>("EnemyBullet", b, 150);
        b.rocket = MakeBullet<Rocket>("Rocket", b, 120);
        b.rocket.GetComponent<Rocket>().range = 25;
        // The rocket's sparkPrefab is the explosion, not the spark, so a rocket hit shows the full
        // explosion.
        b.rocket.GetComponent<Rocket>().sparkPrefab = b.explosion;
        var grenade = Kit.Obj("Grenade");
        Look(grenade, Color.green);
        var gp = grenade.AddComponent<GrenadeParabolaPlayer>();
        gp.explosionPrefab = b.explosion;
        // The player's grenade has a range of 25 and damage of 150, against 15 and 60 for the
        // enemy grenade below.
        gp.exploRange = 25;
        gp.exploDamage = 150;
        b.grenade = Prefab(grenade);
        // The grenade in hand has no script, only a look.
        b.grenadeInHand = Kit.Obj("GrenadeInHand");
        Look(b.grenadeInHand, Color.green);
        Prefab(b.grenadeInHand);
        var enemyGrenade = Kit.Obj("EnemyGrenade");
        Look(enemyGrenade, Color.green);
        var ge = enemyGrenade.AddComponent<GrenadeParabolaEnemy>();
        ge.explosionPrefab = b.explosion;
        ge.exploRange = 15;
        ge.exploDamage = 60;
        b.enemyGrenade = Prefab(enemyGrenade);
        // Lifetimes grow from the hit splash (0.5 s) to the death burst (1 s) to the bloodstain
        // (10 s).
        b.hitBlood = Effect("BloodHit", 0.5f, Color.red);
        b.deadBlood = Effect("BloodDead", 1f, Color.red);
        b.bloodstain = Effect("Bloodstain", 10f, Color.red);
        // The shield and heal effects carry their own sounds, and none of them destroy themselves.
        b.shieldEffect = Kit.Obj("ShieldEffect");
        Look(b.shieldEffect, Color.cyan);
        Sfx(b.shieldEffect, "shield");
        Prefab(b.shieldEffect);
        b.healEffect = Kit.Obj("HealEffect");
        Look(b.healEffect, Color.green);
        Sfx(b.healEffect, "heal");
        Prefab(b.healEffect);
        b.healGlow = Kit.Obj("HealGlow");
        Look(b.healGlow, Color.green);
        Prefab(b.healGlow);
        // The drop pickups are placed at the origin with a destroyTime of 20. DropItem in
        // EnemyBase hands out these three, in this order.
        b.hpBag = Prefab(Pickup<HPBag>("HPBag", Vector3.zero, 20));
        b.shield = Prefab(Pickup<Shield>("Shield", Vector3.zero, 20));
        b.money = Prefab(Pickup<Money>("Money", Vector3.zero, 20));
    }

    static GameObject MakeBullet<T>(string name, Battle b, float speed) where T : Bullet
    {
        var go = Kit.Obj(name);
        var bullet = go.AddComponent<T>();
        // The bullet copies spark and bulletMark from b, so MakeEffects must set both before this
        // is called. lifeTime is 3 for every kind.
        bullet.speed = speed;
        bullet.lifeTime = 3;
        bullet.sparkPrefab = b.spark;
        bullet.bulletMark = b.bulletMark;
        // A yellow "Tracer" child is the visible part of the bullet.
        Look(Kit.Obj("Tracer", go.transform), Color.yellow);
        return Prefab(go);
    }

    /// <summary>
    /// Returns the script without making a prefab, so callers can still add parts before they call
    /// Prefab.
    /// </summary>
    static T MakeWeapon<T>(string name, Transform parent, int bullets, float attack, float interval, float reload) where T : Weapon
    {
        var go = Kit.Obj(name, parent);
        Look(go, Black);
        var w = go.AddComponent<T>();
        w.bulletMaxNum = bullets;
        w.attackForce = attack;
        w.attackInterval = interval;
        w.changeBulletTime = reload;
        return w;
    }

    static T MakeGun<T>(Battle b, string name, Transform parent, int bullets, float attack, float interval) where T : Gun
    {
        // Every gun reloads in 1.5 s and fires the player bullet.
        var gun = MakeWeapon<T>(name, parent, bullets, attack, interval, 1.5f);
        gun.bulletPrefab = b.playerBullet;
        // The muzzle flash and spawn point both sit 1.5 units in front of the gun's origin.
        gun.muzzleFlash = Kit.Obj("MuzzleFlash", gun.transform, new Vector3(0, 0, 1.5f));
        Look(gun.muzzleFlash, Color.yellow);
        gun.spawnPoint = Kit.Obj("SpawnPoint", gun.transform, new Vector3(0, 0, 1.5f)).transform;
        // The fire sound loops and is named after the weapon, for example "MP9_fire".
        gun.fireSource = Sfx(gun.gameObject, name + "_fire", true);
        gun.startReloadBulletSource = Sfx(gun.gameObject, "reload_start");
        gun.endReloadBulletSource = Sfx(gun.gameObject, "reload_end");
        // The as-cast is non-null only for HeavyGun, which is used for the two Gatlings.
        var heavy = gun as HeavyGun;
        if (heavy != null)
        {
            heavy.spawnPoints = new Transform[3];
            for (int i = 0; i < 3; i++)
                heavy.spawnPoints[i] = Kit.Obj("Barrel" + i, gun.transform, new Vector3(0.4f * (i - 1), 0, 1.5f)).transform;
            heavy.spawnPointCenter = gun.spawnPoint;
        }
        return gun;
    }

    static GameObject Rockets(Battle b, string name, int rockets, float attack)
    {
        // For a launcher, bulletMaxNum holds the rocket count: 1 for RGP and 3 for RPG2. The
        // interval is 1 s and the reload 2 s.
        var rl = MakeWeapon<RocketLauncher>(name, null, rockets, attack, 1f, 2f);
        rl.rocketPrefab = b.rocket;
        // A green rocket is shown on the launcher.
        rl.rocketOnWeapon = Kit.Obj("RocketOnWeapon", rl.transform, new Vector3(0, 0, 1));
        Look(rl.rocketOnWeapon, Color.green);
        rl.spawnPoint = Kit.Obj("SpawnPoint", rl.transform, new Vector3(0, 0, 1.5f)).transform;
        Sfx(rl.gameObject, "rocket_fire");
        return Prefab(rl.gameObject);
    }

    // WeaponManager's ten weapons in the id order of UIDatabaseScript, the grenades, and the two characters.
    static void MakeArmoury(Battle b)
    {
        // Built before the array because its range, angle and blade sound are set first. The
        // values -1 here and -2 for HandGun are passed through as given.
        var melee = MakeWeapon<MeleeWeapon>("DJ", null, -1, 80, 0.6f, 1f);
        melee.attackRange = 18;
        melee.attackAngle = 60;
        Sfx(melee.gameObject, "blade");
        // The position in this array is the weapon id index of WeaponIds: 0 is MP9, 3 is DJ, 4 is
        // RGP and 9 is RPG2. Reordering the array shifts every id.
        b.weapons = new GameObject[]
        {
            Prefab(MakeGun<Gun>(b, "MP9", null, 30, 20, 0.1f).gameObject),
            Prefab(MakeGun<Gun>(b, "M-16", null, 30, 30, 0.12f).gameObject),
            Prefab(MakeGun<HeavyGun>(b, "Gatling", null, 100, 25, 0.05f).gameObject),
            Prefab(melee.gameObject),
            Rockets(b, "RGP", 1, 200),
            Prefab(MakeGun<Gun>(b, "AWP", null, 5, 150, 1f).gameObject),
            Prefab(MakeGun<HeavyGun>(b, "Gatlingmk2", null, 150, 35, 0.05f).gameObject),
            Prefab(MakeGun<Gun>(b, "HandGun", null, -2, 25, 0.3f).gameObject),
            Prefab(MakeGun<Gun>(b, "LaserGun", null, 40, 45, 0.15f).gameObject),
            Rockets(b, "RPG2", 3, 250),
        };
        var manager = Kit.Add<WeaponManager>("WeaponManager");
        manager.weapons = b.weapons;
        manager.grenade = b.grenade;
        manager.grenadeInHand = b.grenadeInHand;
        // The two characters, in this order, become LevelManager.playerPrefab in MakeManagers.
        b.characters = new[] { PlayerPrefab(b, "SpecialForces"), PlayerPrefab(b, "FutureSoldier") };
    }

    static AnimationClip[] PerWeapon(string what, float length)
    {
        // Makes one clip per WeaponKinds entry, in the same order. For example, "attack" gives
        // attack_gun, attack_melee, attack_rocket and attack_gatling at indices 0..3.
        return Array.ConvertAll(WeaponKinds, k => Kit.Clip(what + "_" + k, length));
    }

    static GameObject PlayerPrefab(Battle b, string name)
    {
        var go = Kit.Obj(name);
        go.tag = "Player";
        go.layer = LayerOf("Player");
        var body = go.AddComponent<CharacterController>();
        // The controller is 12 high and centred at y 6, so its bottom is at the object's origin;
        // its radius is 2.5.
        body.center = new Vector3(0, 6, 0);
        body.height = 12;
        body.radius = 2.5f;
        // The skeleton uses the same height of 12, which puts the hand at chest height.
        Skeleton(go.transform, 12);
        go.AddComponent<AudioSource>();
        var p = go.AddComponent<Player>();
        p.HP = 1000;
        p.attackAnimations = PerWeapon("attack", 0.3f);
        p.attackedAnimations = PerWeapon("attacked", 0.4f);
        p.runAnimations = PerWeapon("run", 0.8f);
        p.runBackAnimations = PerWeapon("runBack", 0.8f);
        p.runAttackAnimaitons = PerWeapon("runAttack", 0.3f);
        p.runBackAttackAnimations = PerWeapon("runBackAttack", 0.3f);
        p.idle1Animations = PerWeapon("idle", 1f);
        p.idle2Aniamtions = PerWeapon("idleLook", 2f);
        p.deadAnimations = PerWeapon("dead", 1f);
        p.changeBulletAnimations = PerWeapon("reload", 1f);
        // Kit.Clip reads (time, name) pairs. Each throw clip calls ThrowGrenade at 0.4 s and
        // EndThrowGrenade at 0.75 s, both inside its 0.8 s length.
        p.throwAnimation = Kit.Clip("throw", 0.8f, 0.4f, "ThrowGrenade", 0.75f, "EndThrowGrenade");
        p.runThrowAnimation = Kit.Clip("runThrow", 0.8f, 0.4f, "ThrowGrenade", 0.75f, "EndThrowGrenade");
        p.runBackThrowAnimation = Kit.Clip("runBackThrow", 0.8f, 0.4f, "ThrowGrenade", 0.75f, "EndThrowGrenade");
        // Every clip goes onto one Animation so that each can be played by name: 10 arrays of 4
        // plus 3 throw clips make 43.
        var all = new List<AnimationClip>();
        foreach (var set in new[] { p.attackAnimations, p.attackedAnimations, p.runAnimations, p.runBackAnimations, p.runAttackAnimaitons,
            p.runBackAttackAnimations, p.idle1Animations, p.idle2Aniamtions, p.deadAnimations, p.changeBulletAnimations })
            all.AddRange(set);
        all.AddRange(Clips(p.throwAnimation, p.runThrowAnimation, p.runBackThrowAnimation));
        Anim(go, all.ToArray());
        // The voice and step sounds sit on child objects instead of on the player object itself.
        var voice = Kit.Obj("Voice", go.transform);
        p.attackedSource = Sfx(voice, "player_hurt");
        p.deadSource = Sfx(voice, "player_dead");
        p.changeWeaponSource = Sfx(voice, "change_weapon");
        p.throwGrenadeSource = Sfx(voice, "throw");
        var steps = Kit.Obj("Steps", go.transform);
        p.runSource = Sfx(steps, "run", true);
        // burnSource is given the looping "run_back" sound on its own child object.
        p.burnSource = Sfx(Kit.Obj("StepsBack", go.transform), "run_back", true);
        // Buff gets the shield effect and both heal effects made in MakeEffects.
        var buff = go.AddComponent<Buff>();
        buff.shieldPrefab = b.shieldEffect;
        buff.blood1Prefab = b.healEffect;
        buff.blood2Prefab = b.healGlow;
        return Prefab(go);
    }

    // ---- enemies ----

    static T EnemyBase<T>(Battle b, string name, float hp, float speed, Vector3 size) where T : Enemy
    {
        var go = Kit.Obj(name);
        // The body and head both sit on the "Enemy" layer, so a ray filtered to that layer can hit
        // either.
        go.layer = LayerOf("Enemy");
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        // The box rests on the origin, in the same way as Unseen.
        box.center = new Vector3(0, size.y / 2, 0);
        // The head is placed 1.3 above the body. For a 10-high soldier it sits at y 11.3 with
        // radius 1.5, spanning 9.8..12.8 and overlapping the top of the box. The "Head" tag sets
        // it apart from the body.
        var head = Kit.Obj("Head", go.transform, new Vector3(0, size.y + 1.3f, 0));
        head.tag = "Head";
        head.layer = LayerOf("Enemy");
        head.AddComponent<SphereCollider>().radius = 1.5f;
        // The bones scale with the body height: 10 for soldiers and 8 for the vehicles.
        Skeleton(go.transform, size.y);
        var agent = go.AddComponent<NavMeshAgent>();
        agent.speed = speed;
        agent.angularSpeed = 360;
        agent.acceleration = 40;
        var e = go.AddComponent<T>();
        e.name = name;
        e.HP = hp;
        // Every enemy gets a Vision range of 80, compared with the radar's view range of 150.
        go.AddComponent<Vision>().range = 80;
        var drop = go.AddComponent<DropItem>();
        drop.items = new[] { b.hpBag, b.shield, b.money };
        // Each probability pairs by index with an item: HPBag 10, Shield 10, Money 50. moneyNum is
        // the range 1 to 3.
        drop.itemProbability = new float[] { 10, 10, 50 };
        drop.moneyNum = new Vector2(1, 3);
        var blood = go.AddComponent<BloodEffect>();
        blood.hitEffect = b.hitBlood;
        blood.deadEffect = b.deadBlood;
        blood.bloodstain = b.bloodstain;
        var sounds = go.AddComponent<SoundController>();
        // The clip names come from the enemy name, for example "GunSoldier_attack" and
        // "Tank_dead".
        sounds.attackSource = Sfx(Kit.Obj("AttackSound", go.transform), name + "_attack");
        sounds.attackedSource = Sfx(Kit.Obj("HurtSound", go.transform), name + "_hurt");
        sounds.deadSource = Sfx(Kit.Obj("DeadSound", go.transform), name + "_dead");
        // The enemy is registered by name; MakeEnemies turns every entry into a prefab once all
        // are built.
        b.enemies[name] = go;
        return e;
    }

    // Two clips in each array (the random pick is drawn over one array and used on the others); `attackEvent` is the
    // method an attack clip calls midway (CloseSoldier/Axeman/GrenadeSoldier.Attack), none for the GunSoldier.
    static T MakeSoldier<T>(Battle b, string name, float hp, float speed, string attackEvent) where T : Soldier
    {
        // Every soldier has a 5 by 10 by 5 body.
        var s = EnemyBase<T>(b, name, hp, speed, new Vector3(5, 10, 5));
        // With an event name given, the event falls at half the clip length: 0.25 s for attack1
        // (0.5 s long) and 0.3 s for attack2 (0.6 s long).
        Func<string, float, AnimationClip> attack = (clip, length) => attackEvent == null
            ? Kit.Clip(clip, length) : Kit.Clip(clip, length, length / 2, attackEvent);
        s.attackAnimations = Clips(attack("attack1", 0.5f), attack("attack2", 0.6f));
        s.attackedAnimations = Clips(Kit.Clip("hit1", 0.3f), Kit.Clip("hit2", 0.3f));
        s.idleAnimations = Clips(Kit.Clip("idle1", 1f), Kit.Clip("idle2", 1.2f));
        s.runAnimation = Kit.Clip("run", 0.8f);
        s.deadAnimations = Clips(Kit.Clip("die1", 1f), Kit.Clip("die2", 1f));
        s.rotateSpeed = 8;
        // Applies to every soldier; rotateSpeed 8 is later lowered to 5 for the GunSoldier only.
        s.standWhenAttacked = true;
        // All the soldier clips go on one Animation, with run added last; clip names repeat across
        // types, but each type has its own component.
        var all = new List<AnimationClip>(s.attackAnimations);
        all.AddRange(s.attackedAnimations);
        all.AddRange(s.idleAnimations);
        all.AddRange(s.deadAnimations);
        all.Add(s.runAnimation);
        Anim(s.gameObject, all.ToArray());
        return s;
    }

    static void MakeEnemies(Battle b)
    {
        // The GunSoldier gets no attack event, so its shots are driven by attackInterval,
        // bulletNumber and reloadInterval rather than by a clip event.
        var gunner = MakeSoldier<GunSoldier>(b, "GunSoldier", 100, 15, null);
        gunner.attackForce = 8;
        gunner.attackInterval = 0.15f;
        gunner.attackDistance = 60;
        gunner.bulletNumber = 3;
        gunner.reloadInterval = 2;
        gunner.rotateSpeed = 5;
        // The bullet spawn is at (1.2, 8, 3), at gun height to the right and in front; the muzzle
        // flash is a child of it.
        gunner.bulletSpawnPoint = Kit.Obj("BulletSpawn", gunner.transform, new Vector3(1.2f, 8, 3)).transform;
        gunner.muzzleFlash = Kit.Obj("MuzzleFlash", gunner.bulletSpawnPoint);
        gunner.bulletPrefab = b.enemyBullet;

        // CloseSoldier reaches 14 inside a 60-degree cone and starts its attack at distance 10.
        var close = MakeSoldier<CloseSoldier>(b, "CloseSoldier", 120, 18, "Attack");
        close.attackForce = 40;
        close.attackInterval = 1.2f;
        close.attackDistance = 10;
        close.attackRange = 14;
        close.attackAngle = 60;

        // GrenadeSoldier throws every 3 s from up to 38 away. The grenade in hand sits 10 up and 4
        // forward.
        var thrower = MakeSoldier<GrenadeSoldier>(b, "GrenadeSoldier", 120, 14, "Attack");
        thrower.attackInterval = 3;
        thrower.attackDistance = 38;
        thrower.enemyGrenadePrefab = b.enemyGrenade;
        thrower.grenadeInHand = Kit.Obj("GrenadeInHand", thrower.transform, new Vector3(0, 10, 4));

        // The Axeman is the slowest soldier, at speed 8, but has the most HP (250) and dashes from
        // up to 60 away.
        var axe = MakeSoldier<Axeman>(b, "Axeman", 250, 8, "Attack");
        axe.attackForce = 50;
        axe.attackInterval = 1.5f;
        axe.attackDistance = 12;
        axe.attackRange = 12;
        axe.attackAngle = 60;
        axe.dashRange = 60;
        axe.preDashAnimation = Kit.Clip("preDash", 0.5f);
        axe.dashAnimation = Kit.Clip("dash", 0.6f);
        axe.postDashAnimation = Kit.Clip("postDash", 0.4f);
        axe.preDashAnimationSpeed = axe.dashAnimationSpeed = axe.postDashAnimationSpeed = 1;
        // Anim adds the three dash clips to the Animation that MakeSoldier already filled.
        Anim(axe.gameObject, axe.preDashAnimation, axe.dashAnimation, axe.postDashAnimation);

        // BlewMan is built from EnemyBase alone, so it has no soldier clip arrays, only run and
        // die.
        var blew = EnemyBase<BlewMan>(b, "BlewMan", 60, 20, new Vector3(5, 10, 5));
        blew.attackForce = 120;
        blew.attackDistance = 8;
        blew.runAnimation = Kit.Clip("run", 0.6f);
        // The die clip calls BlewAfterDeath at 0.9 s of its 1 s length.
        blew.deadAnimation = Kit.Clip("die", 1f, 0.9f, "BlewAfterDeath");
        blew.explosionPrefab = b.explosion;
        blew.explosionPoint = Kit.Obj("ExplosionPoint", blew.transform, new Vector3(0, 5, 0)).transform;
        Anim(blew.gameObject, blew.runAnimation, blew.deadAnimation);

        Vehicle<Armor>(b, "Armor", 400, 8, new Vector3(8, 8, 12));
        // The Boss tag is set only on the Tank; the constraint on Vehicle means Tank is an Armor.
        Vehicle<Tank>(b, "Tank", 900, 6, new Vector3(10, 8, 14)).tag = "Boss";

        // Turned into prefabs only after every field is set, including the Axeman's dash clips.
        foreach (var go in b.enemies.Values) Prefab(go);
    }

    static GameObject Vehicle<T>(Battle b, string name, float hp, float speed, Vector3 size) where T : Armor
    {
        var a = EnemyBase<T>(b, name, hp, speed, size);
        a.attackForce = 30;
        a.attackInterval = 2;
        a.attackDistance = 20;
        a.rotateSpeed = 2;
        // Shared by both vehicles: attack 30 every 2 s within 20, turn speed 2 and energy 60. Only
        // HP, speed and size differ.
        a.energy = 60;
        // The fire clip calls Attack at 0.4 s of its 0.8 s length.
        a.attackAnimation = Kit.Clip("fire", 0.8f, 0.4f, "Attack");
        a.runAnimation = Kit.Clip("drive", 1f);
        Anim(a.gameObject, a.attackAnimation, a.runAnimation);
        return a.gameObject;
    }

    // ---- camera, interface, managers ----

    static void MakeCamera(Battle b)
    {
        // The camera starts at (0, 10, -20) with a 70-degree view; ShooterGameCamera gets
        // pivotOffset (1, 9, -14).
        var go = Kit.Obj("Main Camera", null, new Vector3(0, 10, -20));
        go.tag = "MainCamera";
        b.camera = go.transform;
        go.AddComponent<Camera>().fieldOfView = 70;
        go.AddComponent<AudioListener>();
        var cam = go.AddComponent<ShooterGameCamera>();
        cam.pivotOffset = new Vector3(1, 9, -14);
        // The reticles are blank 32 by 32 textures.
        cam.reticle = new Texture2D(32, 32);
        cam.reticleAim = new Texture2D(32, 32);
        go.AddComponent<TransparentObstacles>().bulletTimeColor = new Color(0.6f, 0.6f, 1, 1);
        go.AddComponent<AntialiasingAsPostEffect>();
        go.AddComponent<CameraShake>();
        // An empty object at the origin, tagged "AimTarget" so that it can be found by tag.
        Kit.Obj("AimTarget").tag = "AimTarget";
    }

    static UISlider Bar(string name, Transform parent, string sprite)
    {
        var s = Kit.Add<UISlider>(name, parent);
        // The slider's foreground is a child sprite, with a full size of 200 by 20.
        s.foreground = Kit.Sprite("Foreground", s.transform, sprite).transform;
        s.fullSize = new Vector2(200, 20);
        return s;
    }

    // A sprite animation of two frames (SpriteAnimation), hidden until its Init.
    static GameObject Blink(string name, Transform parent, string sprite)
    {
        var go = Kit.Obj(name, parent);
        var a = go.AddComponent<SpriteAnimation>();
        a.frameRate = 4;
        // The frames are named after the sprite with 1 and 2 added, so "apFull" gives apFull1 and
        // apFull2; they play at 4 frames per second.
        a.sprites = new[] { Kit.Sprite("Frame1", go.transform, sprite + "1").gameObject, Kit.Sprite("Frame2", go.transform, sprite + "2").gameObject };
        return go;
    }

    static GameObject UiButton(string name, Transform parent, GameObject target, string message, string key)
    {
        // Every panel button shares the sprites "button", "buttonHover" and "buttonPressed".
        var go = Kit.Button(name, parent, "button", "buttonHover", "buttonPressed");
        var link = go.AddComponent<PanelButton>();
        link.target = target;
        link.message = message;
        // The label is made with empty text; its UILocalize key supplies the words.
        if (key != null) Kit.Label("Label", go.transform, "", key);
        return go;
    }

    // The two or three state icons of a pause setting, under a button that toggles it.
    static GameObject[] States(string name, Transform parent, GameObject target, string message, params string[] states)
    {
        var button = UiButton(name, parent, target, message, null);
        // One icon per state, named button name plus state ("SoundOn", "SoundOff"), returned in
        // the order given.
        return Array.ConvertAll(states, s => Kit.Sprite(s, button.transform, name + s).gameObject);
    }

    static GameObject Notices<T>(string name, Transform parent, string number, string icon, Vector3 at) where T : Notice
    {
        // The notice is built with no parent and made a prefab; only its manager goes under
        // parent.
        var go = Kit.Obj(name);
        var n = go.AddComponent<T>();
        // With a number, sprite1 is a label showing it and sprite2 is the icon. Without one,
        // sprite1 is the icon and sprite2 is a glow named icon plus "Glow", such as "atkUpGlow".
        n.sprite1 = number != null ? (UIWidget)Kit.Label("Number", go.transform, number) : Kit.Sprite("Icon", go.transform, icon);
        n.sprite2 = Kit.Sprite(number != null ? "Icon" : "Glow", go.transform, number != null ? icon : icon + "Glow");
        n.orginPos = at;
        var money = n as MoneyEarnedNotice;
        // Only the money notice gets the coin sound.
        if (money != null) money.getCoinSource = Sfx(go, "coin");
        Prefab(go);
        // The manager is named after the notice with an "s" added, such as "MoneyNotices", and is
        // returned in place of the notice.
        var manager = Kit.Add<NoticeManager>(name + "s", parent);
        manager.noticePrefab = go;
        return manager.gameObject;
    }

    static Transform Flash(string name, Transform parent, string sprite)
    {
        var holder = Kit.Obj(name, parent).transform;
        // FlashComponent sits on the child sprite, not on the returned holder, so callers use
        // GetComponentInChildren.
        Kit.Sprite("Flash", holder, sprite).gameObject.AddComponent<FlashComponent>();
        return holder;
    }

    static UILabel[] ScoreLabels(Transform panel)
    {
        // LossUI and WinUI read these ten labels by index: 0 is CoinNum and 9 is TotalMoney. Both
        // panels rely on this order.
        string[] names = { "CoinNum", "Cash", "HeadShotNum", "HeadShotBonus", "KillNum", "KillScore", "HeadShotNum2", "HeadShotScore", "TotalScore", "TotalMoney" };
        return Array.ConvertAll(names, n => Kit.Label(n, panel));
    }

    // "InGameUI" with InGameUIMain and its six panels, the timer, the hint prompt, the achievement popup and the radar;
    // set far below the ground so that no ray meets its buttons.
    static void MakeInterface(Battle b)
    {
        var root = Kit.Obj("InGameUI", null, new Vector3(0, -10000, 0));
        // The "Camera" object has no Camera component; it only holds the anchor under which every
        // panel is placed.
        var anchor = Kit.Obj("Anchor", Kit.Obj("Camera", root.transform).transform).transform;
        b.anchor = anchor;

        var inGame = Kit.Obj("InGame", anchor).transform;
        var hud = inGame.gameObject.AddComponent<InGameUI>();
        b.hud = hud;
        hud.HPBar = Bar("HP", inGame, "hpBar");
        hud.APBar = Bar("BulletTime", inGame, "apBar");
        // The bullet-time bar starts empty, while the other bars keep their default value.
        hud.APBar.sliderValue = 0;
        hud.RBBar = Bar("RemoveBomb", inGame, "bombBar");
        // The enemy HP bar sits inside an "EnemyHP" holder.
        hud.enemyHPBar = Bar("Bar", Kit.Obj("EnemyHP", inGame).transform, "enemyHpBar");
        hud.heatwave = Kit.Obj("HeatWave", inGame);
        Look(hud.heatwave, Color.white);
        hud.startMat = Paint(new Color(1, 0.8f, 0.5f, 0.5f));
        hud.endMat = Paint(new Color(0.5f, 0.8f, 1, 0.5f));
        // These two prompts blink through SpriteAnimation, which keeps them hidden until its Init.
        hud.APBarNotice = Blink("BulletTimeFull", inGame, "apFull");
        hud.pressENotice = Blink("PressE", inGame, "pressE");
        var ammo = Kit.Obj("Ammo", inGame).transform;
        hud.bulletSprite = Kit.Sprite("BulletIcon", ammo, "bullet").gameObject;
        hud.bulletNum = Kit.Label("BulletNum", ammo);
        hud.infiniteLabel = Kit.Sprite("Infinite", ammo, "infinite").gameObject;
        hud.infiniteLabel2 = Kit.Sprite("Magazine", ammo, "magazine").gameObject;
        hud.weaponEquiped = Kit.Obj("WeaponEquiped", inGame);
        hud.weaponNonequiped = Kit.Obj("WeaponSpare", inGame);
        // One big and one small icon per weapon id, in the same order as b.weapons, named like
        // "icon_MP9" and "iconSmall_MP9".
        hud.weaponsBig = Array.ConvertAll(WeaponIds, id => Kit.Sprite(id, hud.weaponEquiped.transform, "icon_" + id).gameObject);
        hud.weaponsSmall = Array.ConvertAll(WeaponIds, id => Kit.Sprite(id, hud.weaponNonequiped.transform, "iconSmall_" + id).gameObject);
        // Two slots each, for the equipped and the spare weapon; the spare row is 30 lower.
        hud.weaponEquipedPos = new[] { new Vector3(-380, -300, 0), new Vector3(-300, -300, 0) };
        hud.weaponNonequipedPos = new[] { new Vector3(-300, -330, 0), new Vector3(-380, -330, 0) };
        hud.screenBloodBack = Kit.Sprite("BloodBack", inGame, "bloodScreen").gameObject;
        hud.screenBloodRight = new[] { Kit.Sprite("BloodRight1", inGame, "bloodRight").gameObject, Kit.Sprite("BloodRight2", inGame, "bloodRight").gameObject };
        hud.screenBloodLeft = new[] { Kit.Sprite("BloodLeft1", inGame, "bloodLeft").gameObject, Kit.Sprite("BloodLeft2", inGame, "bloodLeft").gameObject };
        var grenades = Kit.Obj("Grenade", inGame).transform;
        Kit.Sprite("Icon", grenades, "grenade");
        hud.grenadeNum = Kit.Label("GrenadeNum", grenades);
        // Flash returns the holder, so the child's FlashComponent is fetched from it.
        hud.headShoot = Flash("HeadShot", inGame, "headshot").GetComponentInChildren<FlashComponent>();
        hud.timeBomb = Flash("BombRemoved", inGame, "bombRemoved").GetComponentInChildren<FlashComponent>();

        var state = Kit.Add<MissionState>("MissionState", inGame);
        var row = Kit.Obj("MissionRow");
        Kit.Label("Label", row.transform);
        // The mission row, a label under "MissionRow", becomes the prefab for each line of the
        // mission state.
        state.labelPrefab = Prefab(row);
        // Wave, TimeBomb and None plus every enemy name made in MakeEnemies. Each entry pairs the
        // name with a sprite such as "IconWave" using "missionWave".
        string[] icons = { "Wave", "TimeBomb", "None", "GunSoldier", "CloseSoldier", "GrenadeSoldier", "Axeman", "BlewMan", "Armor", "Tank" };
        state.missionStateIcons = Array.ConvertAll(icons, n => new MissionStateIcon { name = n, icon = Kit.Sprite("Icon" + n, state.transform, "mission" + n).gameObject });
        hud.missionState = state;
        // Notices returns the manager object, so the component is fetched from it.
        hud.moneyEarned = Notices<MoneyEarnedNotice>("MoneyNotice", inGame, "+0", "coin", new Vector3(60, 40, 0)).GetComponent<NoticeManager>();
        hud.hpBagGot = Notices<HPGotNotice>("HPNotice", inGame, "0", "hp", new Vector3(-60, 40, 0)).GetComponent<NoticeManager>();
        hud.atkUp = Notices<AtUpNotice>("AtkUpNotice", inGame, null, "atkUp", new Vector3(0, 80, 0)).GetComponent<NoticeManager>();
        hud.shieldGot = Notices<ShieldGotNotice>("ShieldNotice", inGame, null, "shield", new Vector3(0, 60, 0)).GetComponent<NoticeManager>();

        // "Combo" and "Kill" must stay direct children of InGame under these names, because
        // MakeManagers finds them with hud.transform.Find.
        var combo = Kit.Label("Combo", inGame);
        Anim(combo.gameObject, Kit.Clip("comboPop", 0.3f));
        var check = combo.gameObject.AddComponent<CheckComboNumber>();
        check.combo_ru_1 = Kit.Label("ComboRu1", inGame, "", "518");
        check.combo_ru_2 = Kit.Label("ComboRu2", inGame, "", "519");
        Kit.Label("Kill", inGame, "", "65");
        // Writes to the camera's ShooterGameCamera, so MakeCamera must run before MakeInterface.
        b.camera.GetComponent<ShooterGameCamera>().AWPAim = Kit.Sprite("AWPAIM", inGame, "awpAim");

        var radar = Kit.Add<Radar>("Radar", inGame);
        radar.viewRange = 150;
        radar.view = Kit.Sprite("View", radar.transform, "radarView").transform;
        // The radar dot prefabs are made with no parent.
        radar.enemyPointInViewPrefab = Prefab(Kit.Sprite("EnemyDot", null, "radarEnemy").gameObject);
        radar.enemyPointOutViewPrefab = Prefab(Kit.Sprite("EnemyEdge", null, "radarEnemyEdge").gameObject);
        radar.noticePointInViewPrefab = Prefab(Kit.Sprite("NoticeDot", null, "radarNotice").gameObject);

        // The sounds hang under the root, not under the anchor with the panels.
        var sounds = Kit.Obj("Sounds", root.transform);
        hud.startBulletTimeSource = Sfx(Kit.Obj("BulletTimeStart", sounds.transform), "bullettime_start");
        hud.endBulletTimeSource = Sfx(Kit.Obj("BulletTimeEnd", sounds.transform), "bullettime_end");

        var loss = Kit.Obj("Loss", anchor).transform;
        Kit.Label("Title", loss, "", "522");
        var lossUI = loss.gameObject.AddComponent<LossUI>();
        var l = ScoreLabels(loss);
        lossUI.coinNum = l[0]; lossUI.getCash = l[1]; lossUI.headShotNum = l[2]; lossUI.headshotBonus = l[3]; lossUI.killEmyNum = l[4];
        lossUI.emyKilledScore = l[5]; lossUI.headshotNum2 = l[6]; lossUI.headshotScore = l[7]; lossUI.totalScore = l[8]; lossUI.totalMoney = l[9];
        // Only Retry is kept on LossUI; Quit just sends its message.
        lossUI.retry = UiButton("Retry", loss, loss.gameObject, "Retry", "524").GetComponent<UIImageButton>();
        UiButton("Quit", loss, loss.gameObject, "Quit", "525");

        var pause = Kit.Obj("Pause", anchor).transform;
        Kit.Label("Title", pause, "", "520");
        var pauseUI = pause.gameObject.AddComponent<PauseUI>();
        b.pause = pauseUI;
        pauseUI.sound = States("Sound", pause, pause.gameObject, "ToggleSound", "On", "Off");
        pauseUI.music = States("Music", pause, pause.gameObject, "ToggleMusic", "On", "Off");
        pauseUI.quality = States("Quality", pause, pause.gameObject, "ToggleQuality", "Low", "Medium", "High");
        pauseUI.fullScreen = States("FullScreen", pause, pause.gameObject, "ToggleFullScreen", "Window", "Full");
        pauseUI.prompts = new[] { Kit.Sprite("SettingHint", pause, "settingHint").gameObject };
        pauseUI.hint = Kit.Label("Hint", pause);
        pauseUI.money = Kit.Label("Money", pause);
        pauseUI.sensitivity = Bar("Sensitivity", pause, "slider");
        // The sensitivity slider gets a collider and sends its events to the pause panel.
        pauseUI.sensitivity.gameObject.AddComponent<BoxCollider>();
        pauseUI.sensitivity.eventReceiver = pause.gameObject;
        pauseUI.resume = UiButton("Resume", pause, pause.gameObject, "Resume", "526").GetComponent<UIImageButton>();
        pauseUI.quit = UiButton("Quit", pause, pause.gameObject, "Quit", "525").GetComponent<UIImageButton>();
        // The logo is a button with only the "logo" sprite, and ConnectLogoInGameScript is added
        // to it.
        Kit.Button("Logo", pause, "logo").AddComponent<ConnectLogoInGameScript>();

        var wave = Kit.Obj("Wave", anchor).transform;
        var waveUI = wave.gameObject.AddComponent<WaveUI>();
        // The wave banner has a lifeTime of 3; its title label is filled without a localize key.
        waveUI.lifeTime = 3;
        waveUI.title = Kit.Label("Title", wave);
        Kit.Add<UILocalize>("Localize", wave).key = "62";

        var win = Kit.Obj("Win", anchor).transform;
        Kit.Label("Title", win, "", "521");
        var winUI = win.gameObject.AddComponent<WinUI>();
        l = ScoreLabels(win);
        winUI.coinNum = l[0]; winUI.getCash = l[1]; winUI.headShotNum = l[2]; winUI.headshotBonus = l[3]; winUI.killEmyNum = l[4];
        winUI.emyKilledScore = l[5]; winUI.headshotNum2 = l[6]; winUI.headshotScore = l[7]; winUI.totalScore = l[8]; winUI.totalMoney = l[9];
        // Continue sends "Quit" to the WinUI panel.
        UiButton("Continue", win, win.gameObject, "Quit", "527");

        var warning = Kit.Obj("QuitWarning", anchor).transform;
        Kit.Label("Title", warning, "", "523");
        var warningUI = warning.gameObject.AddComponent<QuitWarningUI>();
        UiButton("Yes", warning, warning.gameObject, "Yes", "528");
        // Only No is kept on QuitWarningUI; Yes just sends its message.
        warningUI.no = UiButton("No", warning, warning.gameObject, "No", "529").GetComponent<UIImageButton>();

        var timer = Kit.Add<Timer>("Timer", anchor);
        timer.label = Kit.Label("Time", timer.transform);
        timer.alarm = Kit.Sprite("Alarm", timer.transform, "alarm").gameObject;
        // The alarm blink uses frames alarmRed1 and alarmRed2.
        timer.alarmAnim = Blink("AlarmBlink", timer.transform, "alarmRed");

        var prompt = Kit.Add<Prompt>("Prompt", anchor);
        prompt.head = Kit.Sprite("Head", prompt.transform, "npcHead").gameObject;
        prompt.label = Kit.Label("Text", prompt.transform);
        // Each prompt clip calls its end method just before the clip ends: at 0.05 s of 0.06 s,
        // and at 0.28 s of 0.3 s.
        Anim(prompt.gameObject, Kit.Clip("PromptAppear", 0.06f, 0.05f, "AppearAnimEnd"), Kit.Clip("PromptDisAppear", 0.3f, 0.28f, "DisAppearAnimEnd"));

        var achievement = Kit.Add<AchievementUI>("Achievement", anchor);
        achievement.board = Kit.Sprite("Board", achievement.transform, "achievementBoard").gameObject;
        achievement.label = Kit.Label("Text", achievement.transform);
        // The description label's UILocalize is added without a key.
        achievement.label.gameObject.AddComponent<UILocalize>();
        achievement.reward = Kit.Label("Reward", achievement.transform);
        achievement.descriptions = AchievementKeys();
        // 21 medals, the same count as AchievementKeys, one per notice index.
        achievement.sprites = new GameObject[21];
        for (int i = 0; i < 21; i++)
            achievement.sprites[i] = Kit.Sprite("Medal" + i, achievement.transform, "achievement" + i).gameObject;
        achievement.anim = Anim(achievement.gameObject, Kit.Clip("achivementAnimShow", 0.5f), Kit.Clip("achivementAnimHide", 0.5f));
        Sfx(achievement.gameObject, "achievement");

        // InGameUIMain is added last, after every panel it references exists.
        var main = root.AddComponent<InGameUIMain>();
        main.InGameUI = inGame.gameObject;
        main.LossUI = loss.gameObject;
        main.PauseUI = pause.gameObject;
        main.WaveUI = wave.gameObject;
        main.WinUI = win.gameObject;
        main.QuitWaringUI = warning.gameObject;
        main.timer = timer;
        main.prompt = prompt;
        main.promptAppearAudio = Sfx(Kit.Obj("PromptAppear", sounds.transform), "prompt_appear");
        main.promptDisappearAudio = Sfx(Kit.Obj("PromptDisappear", sounds.transform), "prompt_disappear");
        main.achievementUI = achievement;
        b.ui = main;
    }

    // The player's start over the ground, then "LevelManager" (LevelManager, ComboManager, BulletTimeManager, the music):
    // its Awake spawns the player there and hands it to MessageCenter, so it comes after the interface and the radar.
    static void MakeManagers(Battle b, Vector3 start, float yaw = 0)
    {
        // The spawn point is placed 20 units above start, so start (0, 0, 0) gives (0, 20, 0); yaw
        // turns it about the vertical axis.
        var spawn = Kit.Obj("PlayerSpawnPoint", null, start + Vector3.up * 20);
        spawn.transform.rotation = Quaternion.Euler(0, yaw, 0);
        Look(spawn, Color.white);
        b.spawn = spawn.AddComponent<PlayerSpawnPoint>();

        var go = Kit.Obj("LevelManager");
        var m = go.AddComponent<LevelManager>();
        m.playerPrefab = b.characters;
        m.playerSpawnPoint = b.spawn;
        // LevelManager is capped at 8 enemies in the scene.
        m.enemyMaxNumInScene = 8;
        var combo = go.AddComponent<ComboManager>();
        // Find looks only at direct children of InGame, so the names "Combo" and "Kill" from
        // MakeInterface must match.
        combo.textCombo = b.hud.transform.Find("Combo").GetComponent<UILabel>();
        combo.killed = b.hud.transform.Find("Kill").GetComponent<UILabel>();
        combo.comboPerLevel = 10;
        var bt = go.AddComponent<BulletTimeManager>();
        // Bullet time has a full value of 200 and lasts 5.
        bt.fullValue = 200;
        bt.lastTime = 5;
        var cam = b.camera;
        // The time line and the time plane are children of the camera, so they move with it.
        bt.timeLine = Kit.Obj("TimeLine", cam);
        Look(bt.timeLine, Color.white);
        bt.timePlane = Kit.Obj("TimePlane", cam);
        Look(bt.timePlane, new Color(0.6f, 0.6f, 1, 0.3f));
        var music = go.AddComponent<MusicSource>();
        music.name = "bg_battle";
        // loop is set on both the MusicSource and its AudioSource.
        music.loop = true;
        music.audio.loop = true;
    }

    // The common part of every level, HowToPlay included, in the order their Awakes must run.
    static Battle StartBattle(Vector3 start, float yaw = 0)
    {
        // Each step reads fields that an earlier step filled. Effects come before enemies and
        // weapons, the camera before the interface (for the AWP aim sprite), and the interface
        // before the managers (for the Combo and Kill labels).
        var b = new Battle();
        SceneSounds.Load(SceneSounds.Battle);
        // The save data, loaded as the menus load it, so that a level started on its own plays the saved game.
        MenuParts.Database();
        LevelLocalization();
        MakeGround(b);
        MakeEffects(b);
        MakeEnemies(b);
        MakeArmoury(b);
        MakeCamera(b);
        MakeInterface(b);
        MakeManagers(b, start, yaw);
        return b;
    }
}
