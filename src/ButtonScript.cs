/*
 * Gives UI buttons one place to call. Each method forwards to MainMenuUIManagerScript
 * (changeState), to UIDatabaseScript, or to Unity's scene and URL calls. Most select-level methods
 * first ask changeState.getActivateSelectLevelButton and do nothing when it returns false, so
 * clicks are ignored while the manager blocks them. The wave-screen, buy-window and update methods
 * are not gated. The tab methods pick a select-level state by number: Map 0, Store 1, Option 2,
 * Mission 3, Achievement 4.
 */
using UnityEngine;

public class ButtonScript : MonoBehaviour {

	public MainMenuUIManagerScript changeState;
	
	public void home(){
		UIDatabaseScript.setEnterSceneName("StartMenu");
	}
	
	public void play(){
		UIDatabaseScript.setEnterSceneName("MainMenu");
	}
	
	/// <summary>
	/// Passes the wave number n with state 2; the other setCurrentState calls here pass -1.
	/// </summary>
	public void selectLevel_enterWave(int n){
		if(changeState.getActivateSelectLevelButton())
			changeState.setCurrentState (2,n);
	}
	

	
	public void selectLevel_Back(){
		if(changeState.getActivateSelectLevelButton())
			Application.LoadLevel("play");
	}
	
	public void selectLevel_Map(){
		if(changeState.getActivateSelectLevelButton())
			changeState.setCurrentSelectLevelStates(0);
	}
	
	public void selectLevel_Store(){
		if(changeState.getActivateSelectLevelButton())
			changeState.setCurrentSelectLevelStates(1);
	}


	
	public void selectLevel_Option(){
		// The level list is closed first, as the store and achievement tabs do.
		if(changeState.getActivateSelectLevelButton()){
			selectWave_Back();
			changeState.setCurrentSelectLevelStates(2);
		}
	}
	
	public void selectLevel_Mission(){
		// The level list is closed first, as the store and achievement tabs do.
		if(changeState.getActivateSelectLevelButton()){
			selectWave_Back();
			changeState.setCurrentSelectLevelStates(3);
		}
	}
	

	
	/// <summary>
	/// The store methods pass the clicked object through unchanged, and Buy also passes
	/// buy_Toolkit, which defaults to false.
	/// </summary>
	public void selectLevel_Store_UnEquipe(Object other){
		if(changeState.getActivateSelectLevelButton())
			changeState.clickUnEquipButton(other);
	}
	
	public void selectLevel_Store_Equipe(Object other){
		if(changeState.getActivateSelectLevelButton())
			changeState.clickEquipButton(other);
	}
	
	public void selectLevel_Store_Preview(Object other){
		if(changeState.getActivateSelectLevelButton())
			changeState.clickPreviewButton(other);
	}
	
	public void selectLevel_Store_Buy(Object other , bool buy_Toolkit = false){
		if(changeState.getActivateSelectLevelButton())
			changeState.getBuyObject_perObject(other, buy_Toolkit);
	}
	
	/// <summary>
	/// The equip bar click is forwarded first, then the database records which bar was used: main
	/// here, vice in the next method.
	/// </summary>
	public void selectLevel_Store_ClickMainEquipBar(string name){
		if(changeState.getActivateSelectLevelButton()){
			changeState.selectLevel_Store_ClickEquipBar(name);
			UIDatabaseScript.setSelectEquipBar("main");
		}
	}
	
	public void selectLevel_Store_ClickViceEquipBar(string name){
		if(changeState.getActivateSelectLevelButton()){
			changeState.selectLevel_Store_ClickEquipBar(name);
			UIDatabaseScript.setSelectEquipBar("vice");
		}
	}


	
	/// <summary>
	/// Not gated; returns whatever changeState.updateObject reports.
	/// </summary>
	public bool selectLevel_Update(string objectName){
		return changeState.updateObject(objectName);
	}

	
	/// <summary>
	/// The buy-window buttons are not gated. Do Not Buy sets state 3, Dismiss sets state 1, and Buy
	/// defers to makeSureBuy.
	/// </summary>
	public void selectLevel_Store_DoNotBuy(){
			changeState.setCurrentState(3,-1);
	}
	
	public void selectLevel_Store_BuyWindow_Buy(){
			changeState.makeSureBuy();
	}
	
	public void selectLevel_Store_BuyWindow_Dismiss(){
			changeState.setCurrentState(1,-1);
	}
	
	public void selectLevel_Weapon(){
		if(changeState.getActivateSelectLevelButton())
			changeState.setCurrentCharacterAttributeState(0);
	}
	
	public void selectLevel_Toolkit(){
		if(changeState.getActivateSelectLevelButton())
			changeState.setCurrentCharacterAttributeState(1);
	}
	
	public void selectLevel_SelectCharacter(){
		if(changeState.getActivateSelectLevelButton())
			changeState.setCurrentCharacterAttributeState(2);
	}
	
	
	public void selectLevelStore_UpArrow(){
		if(changeState.getActivateSelectLevelButton())
			changeState.setSelectStore_UpArrow(true);
	}
	
	public void selectLevelStore_DownArrow(){
		if(changeState.getActivateSelectLevelButton()	)
			changeState.setSelectStore_downArrow(true);
	}
	
	/// <summary>
	/// The option toggles forward their value unchanged.
	/// </summary>
	public void selectLevelOption_TurnOnTurnOffMusic(bool judge){
		if(changeState.getActivateSelectLevelButton())
			changeState.setSelectLevelOption_TurnOnTurnOffMusic(judge);	
		
	}
	
	public void selectLevelOption_TurnOnTurnOffSound(bool judge){
		if(changeState.getActivateSelectLevelButton())
			changeState.setSelectLevelOption_TurnOnTurnOffSound(judge);	
		
	}
	
	public void selectLevelOption_TurnOnTurnOffAutoAim(bool judge){
		if(changeState.getActivateSelectLevelButton())
			changeState.setSelectLevelOption_TurnOnTurnOffAutoAim(judge);
	}

	
	public void selectLevel_Achievement(){
		if(changeState.getActivateSelectLevelButton())
			changeState.setCurrentSelectLevelStates(4);
	}
	
	public void connectTo(string str){
		if(Application.isWebPlayer){
			string url="http://"+str;
			string s="window.open( '" + url.Replace("\\","\\\\").Replace("'","\\'") + "')";
			Application.ExternalEval(s);
		}
		else{
			string s="http://"+str;			
			Application.OpenURL(s);
		}
	}



	/// <summary>
	/// Same state change as the buy window's Dismiss. The Option and Mission tabs call this before
	/// switching.
	/// </summary>
	public void selectWave_Back(){
		changeState.setCurrentState(1,-1);
	}
	
	public void selectWave_EnterGame(){
		Application.LoadLevel("Play");
	}
	
	public void selectWave_RightArrow(){
		changeState.setSelectWave_RightArrow();
	}
	
	public void selectWave_LeftArrow(){
		changeState.setSelectWave_LeftArrow();
	}
}
