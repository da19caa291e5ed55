using UnityEngine;

public class Play_MoreGameScript : MonoBehaviour {
	
	private ButtonScript button;
	
	private UIImageButton uiImageButton;
	private UISprite uiSprite;
	
	private string normal;
	
	public static bool updateCountry;
	
	// Use this for initialization
	void Start () {
		button = GameObject.Find("ButtonScript").GetComponent<ButtonScript>();
		uiImageButton = gameObject.GetComponent<UIImageButton>();
		uiSprite = gameObject.GetComponentInChildren<UISprite>();
		normal = uiImageButton.normalSprite;
		updateCountry = false;
		
		// The object named Zaldevex keeps its assigned sprites; only other instances follow the
		// language.
		if(gameObject.name != "Zaldevex")
		{
			UpdateIcon();
		}
	}
	
	/// <summary>
	/// "cn" gets its own sprite set, and every other language shares the default set. Clears the
	/// static refresh flag.
	/// </summary>
	public void UpdateIcon()
	{
		if(UIDatabaseScript.getCurrentSelectLanguage() == "cn")
		{
			uiImageButton.normalSprite = "moreGame_cn1";
			uiImageButton.pressedSprite = "moreGame_cn2";
			uiImageButton.hoverSprite = "moreGame_cn2";
			
			uiSprite.spriteName = "moreGame_cn1";
			uiSprite.MakePixelPerfect();
		}
		else
		{
			uiImageButton.normalSprite = "more game1";
			uiImageButton.pressedSprite = "more game_light";
			uiImageButton.hoverSprite = "more game_light";
			
			uiSprite.spriteName = "more game1";
			uiSprite.MakePixelPerfect();
		}
		updateCountry = false;
	}
	
	/// <summary>
	/// Public entry point for callers other than NGUI's click event.
	/// </summary>
	public void enterOnClick()
	{
		OnClick();
	}
	
	
	
	/// <summary>
	/// Asks the hosting web page to run its ZaldeVex function.
	/// </summary>
	void OnClick()
	{
			Application.ExternalCall( "ZaldeVex");
		
		
	}
	
	void LateUpdate () {
		if(updateCountry)
		{
			if(gameObject.name != "Zaldevex")
			{
				UpdateIcon();
			}
		}
	}
}
