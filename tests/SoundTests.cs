/*
 * Checks that audio clips come from asset bundles: AudioBundle loads a bundle by url and version
 * into AssetBundleManager, which holds bundles by url and version and clips by name. SoundSource
 * and MusicSource find their clip under their own name, play only once it is cached, and mute by
 * the saved sound or music status. Leaving the menu unloads its clips, and the menu's named sounds
 * and button sounds are checked the same way.
 */
using UnityEngine;
using Xunit;

// The sounds: bundles of placeholder clips (src/AssetBundles) loaded by AudioBundle into AssetBundleManager, where the
// Sources and ButtonSounds find them by name, following the saved music and sound status.
public class SoundTests : GameTest
{
    /// <summary>
    /// Returns null when nothing is cached under the name or the object is not an AudioClip.
    /// </summary>
    static AudioClip Cached(string name)
    {
        return AssetBundleManager.Instance().GetOjbect(name) as AudioClip;
    }

    [Fact]
    public void TheMenuPlaysSoundsFromItsBundleFollowsTheSavedStatusAndUnloadsThemOnLeaving()
    {
        Load("StartMenu");
        var music = Find<AudioSource>("MusicSource");
        var clip = music.clip;
        Assert.True(music.isPlaying);
        Assert.Same(Cached("menu music"), clip);
        var buttons = Find<AudioSource>("Main Camera");
        Type("hover Newgame");
        Assert.True(buttons.isPlaying);

        Type("click Music", "click Sound");
        Assert.Equal(0, PlayerPrefs.GetInt("SoundLevel"));
        // Music off mutes the music but leaves it playing.
        Assert.True(music.mute && music.isPlaying);
        Assert.True(buttons.mute);

        Type("click Newgame", "wait 3");
        Assert.Equal("HowToPlay", Application.loadedLevelName);
        // Leaving the menu unloads its bundle: the old clip is destroyed, which Unity's == reports
        // as null, and the name is gone from the cache.
        Assert.True(clip == null);
        Assert.Null(Cached("menu music"));
        Assert.True(Find<AudioSource>("LevelManager").isPlaying);
        Assert.Empty(Errors());
    }

    // Every scene's sources find their clip in the bundle that the scene loads.
    [Fact]
    public void EachScenesSourcesFindTheirClips()
    {
        foreach (var scene in new[] { "StartMenu", "MainMenu", "HowToPlay", "Map(2)", "TestBullet" })
        {
            // Emptying the cache first keeps clips left by an earlier scene from satisfying this
            // one.
            AssetBundleManager.Instance().UnLoadAll();
            Load(scene);
            foreach (Source s in Object.FindObjectsOfType(typeof(Source)))
                Assert.True(Cached(s.name) != null, scene + ": " + s.name);
        }
        Assert.Empty(Errors());
    }

    static void Bundle(string url, int version)
    {
        // The object stays inactive while url and version are set, so the component only wakes
        // once both are in place; the short run lets the load finish.
        var go = new GameObject("Bundle");
        go.active = false;
        var bundle = go.AddComponent<AudioBundle>();
        bundle.url = url;
        bundle.version = version;
        go.active = true;
        PlayerLoop.Run(0.04f);
    }

    [Fact]
    public void BundlesAreCachedByUrlAndVersionAndAUrlNamingNothingFails()
    {
        var manager = AssetBundleManager.Instance();
        manager.UnLoadAll();
        Bundle("nothing.unity3d", 1);
        Assert.Contains(Errors(), e => e.Contains("WWW download:"));
        // Bundles are kept under the url prefixed with AssetBundles/ and the version; a failed
        // download stores nothing.
        Assert.Null(manager.GetAssetBundle("AssetBundles/nothing.unity3d", 1));

        Bundle(SceneSounds.Menu, 1);
        var first = Cached("Type");
        // The same url and version reuses the cached bundle; version 2 stores a second entry, yet
        // the name still returns the first clip.
        Bundle(SceneSounds.Menu, 1);
        Assert.Same(first, Cached("Type"));
        Bundle(SceneSounds.Menu, 2);
        Assert.NotNull(manager.GetAssetBundle("AssetBundles/menu.unity3d", 2));
        Assert.Same(first, Cached("Type"));

        manager.UnLoadAll();
        Assert.True(first == null);
        Assert.Null(manager.GetAssetBundle("AssetBundles/menu.unity3d", 1));
    }

    static T Sound<T>(string clip, bool loop = false, bool playOnAwake = false) where T : Source
    {
        var s = new GameObject(clip).AddComponent<T>();
        s.name = clip;
        s.loop = loop;
        s.playOnAwake = playOnAwake;
        return s;
    }

    [Fact]
    public void SourcesPlayOnceLoadedAndFollowTheStatus()
    {
        AssetBundleManager.Instance().UnLoadAll();
        UIDatabaseScript.setSoundStatus(1);
        UIDatabaseScript.setMusicStatus(0);
        var early = Sound<SoundSource>("Type");
        var music = Sound<MusicSource>("menu music");
        PlayerLoop.Step();
        // Playing before any bundle is loaded does nothing.
        early.Play();
        Assert.False(early.audio.isPlaying);

        Bundle(SceneSounds.Menu, 1);
        var onAwake = Sound<SoundSource>("Upgrade", playOnAwake: true);
        var loop = Sound<SoundSource>("Menu_Press", loop: true);
        PlayerLoop.Step();
        Assert.True(onAwake.audio.isPlaying);
        // With music status 0 the music starts muted; sound status 1 leaves sounds unmuted.
        Assert.True(music.audio.isPlaying && music.audio.mute);
        Assert.False(early.audio.mute);
        loop.Play();
        early.Play();
        // After 1.5 s the looping source still plays while the one-shot clip has ended.
        PlayerLoop.Run(1.5f);
        Assert.True(loop.audio.isPlaying);
        Assert.False(early.audio.isPlaying);
        loop.Stop();
        Assert.False(loop.audio.isPlaying);

        UIDatabaseScript.setSoundStatus(0);
        // The new status is picked up by the next frame with no call on the source.
        PlayerLoop.Step();
        Assert.True(early.audio.mute);
    }

    [Fact]
    public void TheMenusNamedSoundsPlayOnlyWithSoundOn()
    {
        Load("StartMenu");
        var manager = Find<MusicAndSoundManagerScript>("MusicAndSoundManagerScript");
        manager.turnOnEquipWeapon();
        manager.turnOnTypeSound();
        Assert.True(manager.Equip_Weapon.audio.isPlaying);
        Assert.True(manager.Type_Sound.audio.isPlaying);
        manager.turnOffTypeSound();
        Assert.False(manager.Type_Sound.audio.isPlaying);

        Type("click Sound");
        manager.turnOnUpgradeSound();
        manager.turnOnMenu_Press_Sound();
        Assert.False(manager.Upgrade.audio.isPlaying || manager.menu_press.audio.isPlaying);

        // A disabled button, or the end of a hover, plays nothing.
        Type("click Sound", "wait 2");
        var buttons = Find<AudioSource>("Main Camera");
        Find<ButtonSound>("Newgame").enabled = false;
        Type("hover Newgame");
        Find<ButtonSound>("MoreGame").OnHover(false);
        Assert.False(buttons.isPlaying);
    }

    [Fact]
    public void SoundControllerPlaysTheAssignedSounds()
    {
        UIDatabaseScript.setSoundStatus(1);
        Bundle(SceneSounds.Battle, 1);
        var go = new GameObject("Enemy");
        var sounds = go.AddComponent<SoundController>();
        sounds.attackSource = Sound<SoundSource>("GunSoldier_attack", loop: true);
        sounds.deadSource = Sound<SoundSource>("GunSoldier_dead");
        PlayerLoop.Step();
        sounds.Attack();
        // Being hit does not stop the attack loop; only StopAttack does.
        sounds.Attacked();
        Assert.True(sounds.attackSource.audio.isPlaying);
        sounds.StopAttack();
        Assert.False(sounds.attackSource.audio.isPlaying);
        sounds.Dead();
        Assert.True(sounds.deadSource.audio.isPlaying);
    }
}
