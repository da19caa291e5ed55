using UnityEngine;

public class MilitaryRankAndEquipScript : MonoBehaviour {
	
	/****
	 * This script controls onto the character and equipment model manager.
	 * MilitaryRankAndEquipScript script work with the SelectLevel_BuyPromptSecondContinueButton.cs, UIScript.cs, SelectLevel_Store_Weapon_PreviewScript and SelectLevel_Store_Character_PreviewScript script.
	 ****/

	private bool turnOffOrTurnOnStore; // Whether the equipment or the player model turn off or turn on to display.
	
	public Transform militaryRank; // Store game object of the military rank information.
	private string militaryRankId;
	
	public Transform equipFence; // Before the first equipment dress up, onto the character model staff, equipment is destroy. This value is for to store the default equipment fence.
	private Transform[] equipFences; // This value is flaging what fences store equipment ID.
	
	private Transform[] equips; // This value is for to store equipment fences into the move manager.
	
	public Transform[] character; // Store character game object ID.
	private string characterId;
	
	private SelectLevel_Store_Weapon_PreviewScript weapon_buy;
	private SelectLevel_Store_Character_PreviewScript character_buy;
	
	private string equipPosition = "Bip01 R Hand"; // Character wear point of the equipment.
	
	private string equipId = "Gatling"; // Character wear equipment Id, The default is Gatling.
	
	public Transform viceEquipFence;
	private Transform[] viceEquipFences;
	
	
	private bool viceEquipFence_judge;
	
	private string viceEquipId;
	
	private Quaternion characteQuaternion;
	
	private Transform currentCharacterTransfrom;

	private string handEquip;
	
	public bool initEquipjudge = true;
	
	private ButtonScript button;

	/***********
	 * Setters *
	 ***********/
	public void setTurnOffOrTurnOnStore(bool judge){
		turnOffOrTurnOnStore = judge;
	}

	public void setMilitaryRank(bool judge,Transform militaryRank){
		if(judge && militaryRank != null){
			this.militaryRank = militaryRank;
		}
	}
	
	public void setClickEquipBar(string name){
		if(name == string.Empty) name = null;

		UIDatabaseScript.setHandEquip(name);

		handEquip = UIDatabaseScript.getHandEquip();

		replaceEquip(handEquip);
	}
	
	private void setUnEquip(bool judge,string name){
		if(name == UIDatabaseScript.getCurrentViceEquipId()){

			viceEquipId = null;

			if(UIDatabaseScript.getSelectEquipBar() == "vice")
				replaceEquip(viceEquipId);
			
			UIDatabaseScript.setCurrentViceEquipId(viceEquipId);
			
			setViceEquipFence(viceEquipId);

			viceEquipFence_judge = false;
			
			Debug.Log("name = " + name);
		}else if(name == UIDatabaseScript.getCurrectEquipId()){

			equipId = null;

			// Only the hand weapon is replaced when the main bar is selected, so unequipping the
			// other slot leaves the displayed weapon alone.
			if(UIDatabaseScript.getSelectEquipBar() == "main")
				replaceEquip(equipId);
			
			UIDatabaseScript.setCurrectEquipId(equipId);
			
			setEquipFence(equipId);

			viceEquipFence_judge = true;
			
			Debug.Log("name = " + name);
		}

		// An empty main slot forces the vice fence flag on, and an empty vice slot forces it off,
		// whichever branch ran above.
		if(UIDatabaseScript.getCurrectEquipId() == string.Empty)
			viceEquipFence_judge = true;
		else if(UIDatabaseScript.getCurrentViceEquipId() == string.Empty)
			viceEquipFence_judge = false;
	}

	public void setUnEquipAnalysisObject(Object other,int n){
		weapon_buy = null;
		character_buy = null;
		if(n == 0){
			weapon_buy = other as SelectLevel_Store_Weapon_PreviewScript;
			setUnEquip(true,weapon_buy.objectName);
		}else if(n == 2){
			character_buy = other as SelectLevel_Store_Character_PreviewScript;
			// Character unequip reverts to the first entry of character, not to a name taken from
			// the preview object.
			setCharacter(true,character[0].name);
		}
	}
	
	private void setEquip(bool judge,string id){
		if(id == equipId){
			
			handEquip = UIDatabaseScript.getHandEquip();

			replaceEquip(handEquip);
		}


		equipId = UIDatabaseScript.getCurrectEquipId();
		
		viceEquipId = UIDatabaseScript.getCurrentViceEquipId();
		
		// Equipping an id already in one of the two slots swaps the slots instead of duplicating
		// it; for example main "Gatling", vice "RPG" with the main bar selected and id "RPG" gives
		// main "RPG", vice "Gatling".
		if(id == equipId || id == viceEquipId){


			if(UIDatabaseScript.getSelectEquipBar() == "main"){

				viceEquipId = equipId;
				
				equipId = id;


			}else{

				equipId = viceEquipId;
				
				viceEquipId = id;
			}

			
			Debug.Log("equipId = " + equipId);
			Debug.Log("viceEquipId = " + viceEquipId);
			// Both slots would hold the same id, so nothing is saved to UIDatabaseScript and both
			// fields go back to the saved ids.
			if(viceEquipId == equipId){
				equipId = UIDatabaseScript.getCurrectEquipId();
				viceEquipId = UIDatabaseScript.getCurrentViceEquipId();
				return;
			}
			
			
			UIDatabaseScript.setCurrectEquipId(equipId);
			UIDatabaseScript.setCurrentViceEquipId(viceEquipId);
			
		}
		
		// The selected bar decides which slot takes the id; the other slot's fence flag is set so
		// the UI knows which slot is now active.
		if(judge){
			Debug.Log("setEquip");
			if(UIDatabaseScript.getSelectEquipBar() == "main"){
				
				equipId = id;
				

				UIDatabaseScript.setHandEquip(equipId);
				
				handEquip = UIDatabaseScript.getHandEquip();
				
				replaceEquip(handEquip);


				UIDatabaseScript.setCurrectEquipId(equipId);

				
				setEquipFence(equipId);

				viceEquipFence_judge = false;
				

			}else{
				
				viceEquipId = id;

				
				UIDatabaseScript.setHandEquip(viceEquipId);
				
				handEquip = UIDatabaseScript.getHandEquip();
				
				replaceEquip(handEquip);
				

				UIDatabaseScript.setCurrentViceEquipId(viceEquipId);

				setViceEquipFence(viceEquipId);

				viceEquipFence_judge = true;
				
			}

		}
	}

	private void setCharacter(bool judge,string id){
		if(judge){

			characterId = id;

			replaceCharacter(characterId);
			
			UIDatabaseScript.setCurrectCharacterId(characterId);
			
		}
	}

	public void setAnalysisObject(Object other,int n){
		weapon_buy = null;
		character_buy = null;
		if(n == 0){
			weapon_buy = other as SelectLevel_Store_Weapon_PreviewScript;
			setEquip(true,weapon_buy.objectName);
		}else if(n == 2){
			character_buy = other as SelectLevel_Store_Character_PreviewScript;
			setCharacter(true,character_buy.objectName);
		}
	}
	
	//******
	// It work with the SelectLevel_Store_Weapon_PreviewScript and SelectLevel_Store_Character_PreviewScript script and OnMouseOver and OnMouseExit Event Method.
	//******
	public void setPreviewObject(Object other,int n){
		SelectLevel_Store_Weapon_PreviewScript weaponPreview = null;
		SelectLevel_Store_Character_PreviewScript characterPreview = null;
		
		if(n == 0){
			weaponPreview = other as SelectLevel_Store_Weapon_PreviewScript;
			previewEquip(weaponPreview.objectName);
		}else if(n == 2){
			characterPreview = other as SelectLevel_Store_Character_PreviewScript;
			previewCharacter(characterPreview.objectName);
		}
	}


	/***********
	 * Getters *
	 ***********/
	public void previewEquip(string id){
		replaceEquip(id);
	}
	
	public void previewCharacter(string id){
		replaceCharacter(id);
	}
	
	//************
	// Before the first equipment dress up, onto the character model staff, equipment is destroy. 
	// So we flag the fence onto the staff. 
	// While character wear equipment, then we show the fence. It for to look better.
	//************
	private void setEquipFence(string id){
		// The loop stops at the first match, so fences after the matching one keep their current
		// active state.
		for(int i=0;i<equipFences.Length;i++){
			if(equipFences[i].name == id){
				equipFences[i].gameObject.SetActiveRecursively(true);
				break;
			}else{
				equipFences[i].gameObject.SetActiveRecursively(false);
			}
		}
	}
	

	private void setViceEquipFence(string id){
		// A null id hides every vice fence; a plain loop would also hide them all, but the early
		// return makes the intent explicit.
		if(id == null){
			for(int i=0;i<viceEquipFences.Length;i++){
				viceEquipFences[i].gameObject.SetActiveRecursively(false);
			}
			return;
		}
		for(int i=0;i<viceEquipFences.Length;i++){
			if(viceEquipFences[i].name == id){
				viceEquipFences[i].gameObject.SetActiveRecursively(true);
				break;
			}else{
				viceEquipFences[i].gameObject.SetActiveRecursively(false);
			}
		}
	}
	
	private void replaceEquip(string name){
		// equips comes from GetComponentsInChildren, so it includes the hand bone itself; a name
		// matching no child hides every entry, the bone included.
		for(int i=0;i<equips.Length;i++){
			if(equips[i].name != name){
				equips[i].gameObject.SetActiveRecursively(false);

			}else{
				equips[i].gameObject.SetActiveRecursively(true);
				break;
			}
		}

		// Requires currentCharacterTransfrom to be set by replaceCharacter first, and an animation
		// clip named after the equipment id; an empty hand (null, after an unequip) has none.
		if(name != null)
			playWaitAni(name);
	}
	
	private void replaceCharacter(string name){
		for(int i=0;i<character.Length;i++){
			if(character[i].name == name){
				character[i].gameObject.SetActiveRecursively(true);
				
				// Every character shown gets the same rotation stored in init, so a turned preview
				// resets when switched.
				character[i].localRotation = characteQuaternion;
				
				// We need fidn other object onto the character model.
				currentCharacterTransfrom = character[i];
				
				Transform[] stuff = character[i].gameObject.GetComponentsInChildren<Transform>();
				
				for(int j=0;j<stuff.Length;j++){
					
					if(stuff[j].name == equipPosition){
						// equips is rebuilt from the shown character's hand bone, so replaceEquip
						// always acts on the visible model.
						equips = stuff[j].GetComponentsInChildren<Transform>();
						
						handEquip = UIDatabaseScript.getHandEquip();
						
						replaceEquip(handEquip);
						
						break;
					}
				}
			}else{
				character[i].gameObject.SetActiveRecursively(false);
			}
		}
	}
	
	private void replaceAni(string aniName){
		
		// Because equipId and model name is the different entity, we need to defference.
		if(aniName == "HandGun"){
			aniName = "handgun";
		}else if(aniName == "LaserGun"){
			aniName = "lasergun";
		}else if(aniName == "RGP"){
			aniName = "RPG";
		}
		
		AnimationState stateM = currentCharacterTransfrom.animation[aniName];
		stateM.wrapMode = WrapMode.Loop;
		stateM.speed = 0.4f;
		
		currentCharacterTransfrom.animation.CrossFade(aniName,0f);
	}

	private void playWaitAni(string equipId){
		currentCharacterTransfrom.animation.SyncLayer(0);

		replaceAni(equipId);
	}

	/*******************
	 * Object Lifetime *
	 *******************/
	public void init(){
		
		// Story character original information.
		for(int i=0;i<character.Length;i++){
			// Only the last character's rotation is kept; all characters are assumed to start with
			// the same rotation.
			characteQuaternion = character[i].rotation;
			
			character[i].animation.playAutomatically = true;
		}
		
		if(!PlayerPrefs.HasKey("currentCharacter")){
			characterId = character[0].name;
		}else{
			characterId = PlayerPrefs.GetString("currentCharacter");
		}
		
		UIDatabaseScript.setCurrectCharacterId(characterId);


		equipId = UIDatabaseScript.getCurrectEquipId();
		viceEquipId = UIDatabaseScript.getCurrentViceEquipId();

		equipFences = equipFence.GetComponentsInChildren<Transform>();
		viceEquipFences = viceEquipFence.GetComponentsInChildren<Transform>();


		turnOffOrTurnOnStore = false;

		weapon_buy = null;
		character_buy = null;

		setMilitaryRank(true,null);

		initEquipjudge = true;
		
		// && binds tighter than ||, so the flag is true when a vice id exists or the main id is
		// empty.
		if(viceEquipId != null && viceEquipId != string.Empty || equipId == string.Empty)
			viceEquipFence_judge = true;
		else
			viceEquipFence_judge = false;

		handEquip = UIDatabaseScript.getHandEquip();

		// The model and the weapons in its hand are found now, so the equip bars work before the store opens.
		replaceCharacter(characterId);
	}

	void Awake(){
		button = GameObject.Find("ButtonScript").GetComponent<ButtonScript>();
	}

	void Start () {
		init();
	}

	void Update () {
		if(turnOffOrTurnOnStore){

			// The character and fences are rebuilt once each time the store is turned on; turning
			// it off resets the flag so the next opening rebuilds again.
			if(initEquipjudge){


				replaceCharacter(characterId);

				equipFences = equipFence.GetComponentsInChildren<Transform>();
				viceEquipFences = viceEquipFence.GetComponentsInChildren<Transform>();
				
				setEquipFence(equipId);

				setViceEquipFence(viceEquipId);

				initEquipjudge = false;
			}


			
		}else{
			initEquipjudge = true;
		}
	}

}
