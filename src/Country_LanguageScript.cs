/*
 * A click selects this object's country code through SelectLanguageScript, then raises the static
 * updateCountry flag of five scripts.
 */
using UnityEngine;

public class Country_LanguageScript : MonoBehaviour {
	public 	string	country;
	
	void OnClick()
	{
		SelectLanguageScript.Instance().selectLanguage(country);
		Country_BottomScript.updateCountry = true;
		StartMenu_Button_CountryScript.updateCountry = true;
		Play_continueButtonScript.updateCountry = true;
		Play_PlayButtonScript.updateCountry = true;
		Play_MoreGameScript.updateCountry = true;
	}
}
