// Stand-in for NGUI 2.x Localization and UILocalize (with the project's getValue/UpdateKey): "key = value" text assets.
using System.Collections.Generic;
using UnityEngine;

public class Localization : MonoBehaviour
{
    // NGUI's Localization outlives scene loads, so the language in use carries over to the next scene's instance.
    static string mInUse;

    public TextAsset[] languages;
    string mLanguage;
    Dictionary<string, string> mDictionary = new Dictionary<string, string>();

    public static Localization instance { get; private set; }

    public string currentLanguage
    {
        get
        {
            if (mLanguage == null)
            {
                if (Load(mInUse) || Load(PlayerPrefs.GetString("Language"))) return mLanguage;
                if (languages != null && languages.Length > 0 && languages[0] != null) Load(languages[0].name);
            }
            return mLanguage;
        }
        set
        {
            if (mLanguage == value || !Load(value)) return;
            foreach (UILocalize lz in (UILocalize[])FindObjectsOfType(typeof(UILocalize))) lz.Localize();
        }
    }

    public string Get(string key)
    {
        if (currentLanguage == null || key == null) return key;
        string value;
        return mDictionary.TryGetValue(key, out value) ? value : key;
    }

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this) instance = null;
    }

    bool Load(string language)
    {
        if (string.IsNullOrEmpty(language) || languages == null) return false;
        foreach (TextAsset asset in languages)
        {
            if (asset == null || asset.name != language) continue;
            mDictionary.Clear();
            foreach (string raw in asset.text.Split('\n'))
            {
                string line = raw.Trim();
                int eq = line.IndexOf('=');
                if (eq <= 0 || line.StartsWith("//")) continue;
                mDictionary[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
            }
            mLanguage = language;
            mInUse = language;
            PlayerPrefs.SetString("Language", language);
            return true;
        }
        return false;
    }
}

public class UILocalize : MonoBehaviour
{
    public string key;
    string mLanguage;
    bool mStarted;

    public string getValue(string key)
    {
        Localization loc = Localization.instance;
        string value = loc != null ? loc.Get(key) : key;
        return value ?? "";
    }

    public void UpdateKey()
    {
        Localize();
    }

    void OnEnable()
    {
        if (mStarted && Localization.instance != null) Localize();
    }

    void Start()
    {
        mStarted = true;
        if (Localization.instance != null) Localize();
    }

    internal void Localize()
    {
        UILabel label = GetComponent<UILabel>();
        if (label == null) return;
        if (string.IsNullOrEmpty(key) && mLanguage == null) key = label.text;
        label.text = string.IsNullOrEmpty(key) ? "" : getValue(key);
        mLanguage = Localization.instance != null ? Localization.instance.currentLanguage : null;
    }
}
