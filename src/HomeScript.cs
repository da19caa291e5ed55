/*
 * On click, saves main-menu data, then calls home on the ButtonScript looked up by object name in
 * Awake.
 */
using UnityEngine;

public class HomeScript : MonoBehaviour {
	private ButtonScript button;
	
	public void init()
	{
		button = GameObject.Find("ButtonScript").GetComponent<ButtonScript>();
	}
	
	void Awake()
	{
		init();
	}
	
	void OnClick()
	{
		UIDatabaseScript.SaveMainMenuData();

		button.home();
	}
	
}
