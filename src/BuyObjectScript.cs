/*
 * Holds one pending store purchase: its item name, its price, and the weapon, toolkit or character
 * script it came from. It completes the purchase when the buy window's Buy button is pressed.
 * getBuyObject_prObject records the choice. click_BuyWindwow_Buy checks the price against the
 * cached balance, marks ownership in UIDatabaseScript, deducts the price and closes the window.
 * updateObject is a separate path that charges a database price directly, and Update shows or
 * hides the window from a flag and refreshes the cached balance every frame.
 */
using UnityEngine;

public class BuyObjectScript : MonoBehaviour {
	public Transform buyWindow;
	public UILabel label_money;
	private bool unlock;
	

	
	private bool firstInitBuy;
	private bool turnOffOrTurnOnBuy;
	
	/// <summary>
	/// Cache of UIDatabaseScript's balance; Start and every Update overwrite the starting 1000.
	/// </summary>
	private float currentMoney=1000;
	
	private SelectLevel_Store_Weapon_BuyScript weapon_buy;
	private SelectLevel_Store_Character_BuyScript character_buy;
	private SelectLevel_Store_Toolkit_BuyScript toolkit_buy;
	private Object buyObject;
	private string objectName;
	private float objectMoney;
	
	private ButtonScript button;
	
	
	public bool getUnlockState(){
		return unlock;
	}
	
	
	
	public void setTurnOffOrTurnOnBuyWindow(bool judge){
			turnOffOrTurnOnBuy=judge;
	}
	
	
	/// <summary>
	/// All three script references are cleared first so that at most one is set, because
	/// click_BuyWindwow_Buy acts on the first non-null one. buy_Toolkit forces n to 1. Any n other
	/// than 0, 1 or 2 leaves the references null and keeps the previous name and price. Weapons
	/// take initObjectPrice; the other two take objectMoney.
	/// </summary>
	public void getBuyObject_prObject(Object o , int n , bool buy_Toolkit){
		weapon_buy=null;
		character_buy=null;
		toolkit_buy=null;
		
		if(buy_Toolkit){
			n=1;
		}
		
		if(n==0){//weapon
			weapon_buy=o as SelectLevel_Store_Weapon_BuyScript;
			setBuyObject_prObject(weapon_buy.objectName,weapon_buy.initObjectPrice);
		}
		else if(n==1){//toolkit
			toolkit_buy=o as SelectLevel_Store_Toolkit_BuyScript;
			setBuyObject_prObject(toolkit_buy.objectName,toolkit_buy.objectMoney);
		}
		else if(n==2){//character
			character_buy=o as SelectLevel_Store_Character_BuyScript;
			setBuyObject_prObject(character_buy.objectName,character_buy.objectMoney);
		}
	}
	
	private void addPlayerHp(){
		UIDatabaseScript.setAddPlayerHp(10f);
	}
	
	private void addPlayerAttack(){
		UIDatabaseScript.setAddPlayerAttack(10f);
	}

	private void addPlayerSpeed(){
		UIDatabaseScript.setAddPlayerSpeed(10f);
	}
	
	/// <summary>
	/// Each toolkit name adds 10 to its stat; a name other than Hp, Attack or Speed adds nothing
	/// but is still charged.
	/// </summary>
	private void addPlayerAttribute(){
		if(objectName=="Hp"){
			addPlayerHp();
		}
		else if(objectName=="Attack"){
			addPlayerAttack();
		}
		else if(objectName=="Speed"){
			addPlayerSpeed();
		}
	}
	
	/// <summary>
	/// The balance is re-read just before subtracting, so the deduction starts from the stored
	/// value. Example: stored 1500 and price 1000 leave 500 in both the label and the database.
	/// When the price exceeds the cached balance nothing happens and the window stays open.
	/// </summary>
	public void click_BuyWindwow_Buy(){
		
		if(objectMoney<=currentMoney){
			
			if(weapon_buy!=null){
				weapon_buy.setHave(true);
				UIDatabaseScript.setWeaponselected(objectName,true);
			}
			else if(toolkit_buy!=null){
				addPlayerAttribute();
				UIDatabaseScript.setToolkitSelected(objectName,1);
			}
			else if(character_buy!=null){
				character_buy.setHave(true);
				UIDatabaseScript.setCharacterSelected(objectName,true);
			}
			
			currentMoney=UIDatabaseScript.GetCurrentMoney();
			
			currentMoney-=objectMoney;
			label_money.text=currentMoney.ToString();
			UIDatabaseScript.setCurrentMoney(currentMoney);
			
			button.selectLevel_Store_BuyWindow_Dismiss();		
			turnOffBuyWindow();
		}
		
	}
	
	/// <summary>
	/// The parameter hides the field of the same name. A price above the cached balance returns
	/// false and changes nothing; otherwise the price is subtracted and saved, and the method
	/// returns true.
	/// </summary>
	public bool updateObject(string objectName){
		if(UIDatabaseScript.getObjectPrice(objectName)>currentMoney){
			return false;
		}
		else{
			currentMoney-=UIDatabaseScript.getObjectPrice(objectName);
			label_money.text=currentMoney.ToString();
			UIDatabaseScript.setCurrentMoney(currentMoney);
			
			return true;
		}
		
	}
	
	private void setBuyObject_prObject(string name,float n){
		objectName=name;
		objectMoney=n;
	}
	
	
	
	private void turnOnBuyWindow (){
		buyWindow.gameObject.SetActiveRecursively(true);
	}
	
	private void turnOffBuyWindow (){
		buyWindow.gameObject.SetActiveRecursively(false);
		// Closing also clears the pending name, price and script references.
		objectName=null;
		objectMoney=0;
		weapon_buy=null;
		character_buy=null;
		toolkit_buy=null;
	}
	
	public void init(){
		currentMoney=UIDatabaseScript.GetCurrentMoney();
		label_money.text=currentMoney.ToString();
		
		turnOffOrTurnOnBuy=false;
		firstInitBuy=true;

		// ButtonScript is looked up here because a completed purchase dismisses the window through
		// it.
		button=(ButtonScript)GameObject.Find("ButtonScript").GetComponent("ButtonScript");
		turnOffBuyWindow();

	}
	
	// Use this for initialization
	void Start () {
		
		init();
	}
	
	// Update is called once per frame
	void Update () {
		if(buyWindow!=null){
			// Same pattern as the achievement panel: the window is opened every frame while the
			// flag is set and closed once when the flag clears.
			if(turnOffOrTurnOnBuy){
				turnOnBuyWindow();
				firstInitBuy=false;
			}else if(!firstInitBuy){
				firstInitBuy=true;
				turnOffBuyWindow();
			}
		}
		
		currentMoney=UIDatabaseScript.GetCurrentMoney();
	}
}
