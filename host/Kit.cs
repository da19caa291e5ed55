// Helpers that the scene builders use to make, in code, what an engine scene file would hold:
// objects with the project's scripts, NGUI widgets, and blank placeholder art (sprites by name, clips, sounds).
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Kit
{
    public static GameObject Obj(string name, Transform parent = null, Vector3 position = default(Vector3))
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        go.transform.localPosition = position;
        return go;
    }

    public static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Obj(name, parent).AddComponent<T>();
    }

    public static UILabel Label(string name, Transform parent, string text = "", string key = null)
    {
        var label = Add<UILabel>(name, parent);
        label.text = text;
        if (key != null) label.gameObject.AddComponent<UILocalize>().key = key;
        return label;
    }

    public static UISprite Sprite(string name, Transform parent, string spriteName)
    {
        var sprite = Add<UISprite>(name, parent);
        sprite.spriteName = spriteName;
        return sprite;
    }

    // A clickable NGUI button: a collider, a background sprite as a child and a UIImageButton that swaps it.
    public static GameObject Button(string name, Transform parent, string normal, string hover = null, string pressed = null)
    {
        var go = Obj(name, parent);
        go.AddComponent<BoxCollider>();
        var button = go.AddComponent<UIImageButton>();
        button.target = Sprite("Background", go.transform, normal);
        button.normalSprite = normal;
        button.hoverSprite = hover ?? normal;
        button.pressedSprite = pressed ?? hover ?? normal;
        return go;
    }

    public static AnimationClip Clip(string name, float length, params object[] timeAndFunction)
    {
        var clip = new AnimationClip(name, length);
        for (int i = 0; i + 1 < timeAndFunction.Length; i += 2)
            clip.AddEvent(Convert.ToSingle(timeAndFunction[i]), (string)timeAndFunction[i + 1]);
        return clip;
    }

    // An Animation holding placeholder clips of the given names, each `length` seconds long.
    public static Animation Clips(GameObject go, float length, params string[] names)
    {
        var animation = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
        foreach (var name in names)
            if (animation[name] == null) animation.AddClip(new AnimationClip(name, length), name);
        return animation;
    }

    public static AudioSource Sound(GameObject go, string clipName, float length = 1f)
    {
        var source = go.AddComponent<AudioSource>();
        source.clip = new AudioClip(clipName, length);
        return source;
    }

    // The language files that ship with the game (src/Languages, copied beside the program).
    public static TextAsset[] LanguageFiles()
    {
        string dir = Path.Combine(AppContext.BaseDirectory, "Languages");
        return Directory.GetFiles(dir, "*.txt").OrderBy(f => f)
            .Select(f => new TextAsset(Path.GetFileNameWithoutExtension(f), File.ReadAllText(f))).ToArray();
    }

    public static Localization Localization(Transform parent = null)
    {
        var loc = Obj("Localization", parent).AddComponent<Localization>();
        loc.languages = LanguageFiles();
        return loc;
    }
}
