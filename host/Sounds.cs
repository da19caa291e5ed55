// The scenes' sounds, as the game gets them: an AudioBundle asks AssetBundleManager for the bundle named by its url,
// a folder of placeholder sounds (src/AssetBundles/<url>/, copied beside the program under AssetBundles/, where the
// web player's url points); the Sources, MusicSources, SoundSources and ButtonSounds find their clips there by name.
using UnityEngine;

public static class SceneSounds
{
    public const string Menu = "menu.unity3d";
    public const string Battle = "battle.unity3d";

    public static AudioBundle Load(string url, int version = 1)
    {
        var bundle = Kit.Add<AudioBundle>("AudioBundle");
        bundle.url = url;
        bundle.version = version;
        return bundle;
    }
}
