/*
 * Lazily created singleton, not a component, that switches the NGUI Localization language. It only
 * accepts a name matching one of the loaded language assets, and also stores the choice through
 * UIDatabaseScript. updateKey points a UILocalize at a new key and refreshes it.
 */
using UnityEngine;

public class SelectLanguageScript
{
    public TextAsset text;
    private static SelectLanguageScript instance = null;
    public static SelectLanguageScript Instance()
    {
        if (instance == null)
        {
            instance = new SelectLanguageScript();
        }

        return instance;
    }

    UILocalize uiLocalize;
    public void updateKey(UILocalize uiLocalize, string key)
    {
        uiLocalize.key = key;
        uiLocalize.UpdateKey();
    }

    bool judge;
    public void selectLanguage(string country)
    {
        OnLanguageSelection(country);
    }

    void OnLanguageSelection(string language)
    {
        // Without a Localization instance nothing happens.
        if (Localization.instance != null)
        {
            judge = false;
            foreach (TextAsset languageAsset in Localization.instance.languages)
            {
                if (language == languageAsset.name)
                {
                    judge = true;
                }
            }
            // An unknown name logs a message and leaves both the stored and the active language
            // unchanged.
            if (!judge)
            {
                Debug.Log(language + "  is null ");
                return;
            }
            UIDatabaseScript.setCurrentSelectLanguage(language);
            Localization.instance.currentLanguage = language;
        }
    }
}
