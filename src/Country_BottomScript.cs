/*
 * Drives a language picker: hovering opens the icon list, and leaving closes it unless a raycast
 * shows the pointer moved onto an icon. In that case LateUpdate repeats the leave check each frame
 * until the pointer is off every icon. The static updateCountry flag makes LateUpdate refresh the
 * current flag sprite and name.
 */
using UnityEngine;

public class Country_BottomScript : MonoBehaviour {
	
	public GameObject country_Icon_root;
	public GameObject[] country_Icon;
	public static bool updateCountry = false;
	
	private int country_Icon_Len;
	
	private float gameObject_Collider_x,gameObject_Collider_y;
	
	public UISprite curCountry;
	public UILabel curCountry_Name;
	public Camera UICamera;
	
	private void sort_CountryIcon()
	{
		
		// Stacks the first half of the icons upward, 26 units apart, from icon 0, and puts each
		// second-half icon 75 units right of its first-half partner. With six icons, 1 and 2 sit
		// 26 and 52 above icon 0, and 3, 4, 5 sit right of 0, 1, 2.
		for(int m = 1;m < country_Icon_Len/2; m++)
		{
			country_Icon[m].transform.localPosition = country_Icon[m-1].transform.localPosition + Vector3.up * 26.0f;
		}
		for(int m = country_Icon_Len/2;m < country_Icon_Len; m++)
		{
			country_Icon[m].transform.localPosition = country_Icon[m-country_Icon_Len/2].transform.localPosition + Vector3.right * 75.0f;
		}
		
	}
	
	// Use this for initialization
	void Start () 
	{
		country_Icon_root = country_Icon[0].transform.parent.gameObject;
		country_Icon_root.SetActiveRecursively(true);
		
		country_Icon_Len = country_Icon.Length;
		sort_CountryIcon();
		
		gameObject_Collider_x = base.gameObject.transform.GetComponent<BoxCollider>().size.x;
		gameObject_Collider_y = base.gameObject.transform.GetComponent<BoxCollider>().size.y;
		
		
		country_Icon_root.SetActiveRecursively(false);
		
		updateCountry = true;
		selectLanguageState_judge = false;
		
		UpdateCurCountryIcon();
	}
	
	private bool castRay()
	{
		Ray ray  = UICamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit, 1000.0f))
		{
		     for(int n = 0;n < country_Icon_Len;n++)
			 {
			 	// The hit collider must be on a child of an icon, since the match compares the
			 	// hit's parent name with each icon name; nothing hit within 1000 units returns
			 	// false.
			 	if(hit.transform.parent.gameObject.name == country_Icon[n].transform.name )
				{
					return true;
				}
			 }
		}
		return false;
	}
	
	private void selectLanguageState()
	{
		OnHover(false);
	}
	
	
	bool selectLanguageState_judge;
	void OnHover (bool isOver) 
	{
		if(isOver)
		{
			country_Icon_root.SetActiveRecursively(true);
		}
		else
		{
			if(castRay())
			{
				selectLanguageState_judge = true;
			}
			else
			{
				selectLanguageState_judge = false;	
				country_Icon_root.SetActiveRecursively(false);
			}
		}
		
	}

	void UpdateCurCountryIcon()
	{
		if(curCountry != null)
		{curCountry.spriteName = UIDatabaseScript.getCurrentSelectLanguage();}
		
		if(curCountry_Name != null)
		{
			// gb is shown as UK; other codes are upper-cased, e.g. de becomes DE.
			if(UIDatabaseScript.getCurrentSelectLanguage() == "gb")
			{curCountry_Name.text = "UK";}
			else
			{curCountry_Name.text = UIDatabaseScript.getCurrentSelectLanguage().ToUpper();}
		}
		updateCountry = false;
		
	}
	
	
	void LateUpdate()
	{
		if(updateCountry)
		{
			UpdateCurCountryIcon();
		}
		
		if(selectLanguageState_judge)
		{
			selectLanguageState();
		}
		
	}
	
}
