/*
 * Keyboard tester for localization: each frame, one key press picks a language code for
 * SelectLanguageScript. An optional sprite and label then show the current code from
 * UIDatabaseScript.
 */
using UnityEngine;

public class CountryTestScript : MonoBehaviour {
	
	public UISprite uiSpript;
	public UILabel uiLabel;
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The else-if chain takes at most one code per frame; if several listed keys go down
		// together, the earliest in the chain wins, e.g. 1 and Z together select br.
		if(Input.GetKeyDown(KeyCode.Alpha1))
		{SelectLanguageScript.Instance().selectLanguage("br");}
		else if(Input.GetKeyDown(KeyCode.Alpha2))
		{SelectLanguageScript.Instance().selectLanguage("cn");}
		else if(Input.GetKeyDown(KeyCode.Alpha3))
		{SelectLanguageScript.Instance().selectLanguage("de");}
		else if(Input.GetKeyDown(KeyCode.Alpha4))
		{SelectLanguageScript.Instance().selectLanguage("es");}
		else if(Input.GetKeyDown(KeyCode.Alpha5))
		{SelectLanguageScript.Instance().selectLanguage("fr");}
		else if(Input.GetKeyDown(KeyCode.Alpha6))
		{SelectLanguageScript.Instance().selectLanguage("gb");}
		else if(Input.GetKeyDown(KeyCode.Alpha7))
		{SelectLanguageScript.Instance().selectLanguage("id");}
		else if(Input.GetKeyDown(KeyCode.Alpha8))
		{SelectLanguageScript.Instance().selectLanguage("it");}
		else if(Input.GetKeyDown(KeyCode.Alpha9))
		{SelectLanguageScript.Instance().selectLanguage("nl");}
		else if(Input.GetKeyDown(KeyCode.Alpha0))
		{SelectLanguageScript.Instance().selectLanguage("pl");}
		else if(Input.GetKeyDown(KeyCode.Z))
		{SelectLanguageScript.Instance().selectLanguage("pt");}
		else if(Input.GetKeyDown(KeyCode.X))
		{SelectLanguageScript.Instance().selectLanguage("ru");}
		else if(Input.GetKeyDown(KeyCode.C))
		{SelectLanguageScript.Instance().selectLanguage("se");}
		else if(Input.GetKeyDown(KeyCode.V))
		{SelectLanguageScript.Instance().selectLanguage("tr");}
		else if(Input.GetKeyDown(KeyCode.B))
		{SelectLanguageScript.Instance().selectLanguage("us");}
		
		// These run every frame, not only after a key, so a language chosen elsewhere is shown
		// too; the sprite name is the code itself, such as de.
		if(uiSpript != null)
		{
			uiSpript.spriteName = UIDatabaseScript.getCurrentSelectLanguage();
		}
		
		if(uiLabel != null)
		{
			uiLabel.text = UIDatabaseScript.getCurrentSelectLanguage();
		}
		
	}

	
}
