/*
 * Runs a store screen with three paged lists of weapon, toolkit and character buttons, each
 * collected at start from children named weapon_N, toolkit_N and character_N and shown a fixed
 * number per page (4, 3 and 2). Other scripts drive it through the setters: while the store flag
 * is on, Update serves one category per frame, preferring weapon, then toolkit, then character.
 * The first frame of a category hides the other two and requests its first page. When the store
 * flag drops, initStore hides everything once and resets all page positions. displayButton is
 * public and also pages the wave menu in SelectWaveScript.
 */
using UnityEngine;

public class StoreScript : MonoBehaviour {

    public Transform store;
    public Transform storeTitle;
    public Transform weapon, toolkit, character;
    private string militaryRank_id, equip_id;

    public Transform militaryRank;
    public Transform equip;

    /// <summary>
    /// Per-category slot positions, taken from the first page of buttons as laid out in the scene.
    /// </summary>
    private Vector3[] weaponStartPoint, toolkitStartPoint, characterStartPoint;
    private Transform[] weapons, toolkits, characters;
    /// <summary>
    /// Counts of buttons collected by initArray; they must be 0 before it runs because names are
    /// matched against them.
    /// </summary>
    private int weaponsLen, toolkitsLen, charactersLen;

    /// <summary>
    /// Visibility requests set by other scripts; Update reads the category flags only while the
    /// store flag is on.
    /// </summary>
    private bool turnOffOrTurnOnStore, turnOffOrTurnOnWeapon, turnOffOrTurnOnToolkit, turnOffOrTurnOnCharacter;
    private bool upArrow, downArrow;
    /// <summary>
    /// True until a frame passes with the store on; lets Update call initStore just once after the
    /// store is switched off.
    /// </summary>
    private bool firstInitStore;

    /// <summary>
    /// Buttons per page for each category; they size the slot arrays, so a change takes effect only
    /// through init.
    /// </summary>
    private int displayWeaponButtonNum = 4;
    private int displayToolkitButtonNum = 3;
    private int displayCharacterButtonNum = 2;

    /// <summary>
    /// Index one past the last button on screen for each list, as advanced by displayButton; init
    /// and initStore reset them to 0.
    /// </summary>
    private int currentDisplayWeaponButtonNum = 1;
    private int currentDisplayToolkitButtonNum = 1;
    private int currentDisplayCharacterButtonNum = 1;

	/// <summary>
	/// Set again whenever a category is turned off, so its next turn-on hides the others and shows
	/// its first page.
	/// </summary>
	private bool firstTurnOnWeapon = true;
    private bool firstTurnOnToolkit = true;
    private bool firstTurnOnCharacter = true;

    public int getWeaponsLen()
    {
        return weaponsLen;
    }

    public int getToolkitsLen()
    {
        return toolkitsLen;
    }

    public int getCharactersLen()
    {
        return charactersLen;
    }

    public int getDisplayWeaponButtonNum()
    {
        return displayWeaponButtonNum;
    }

    public int getDisplayToolkitButtonNum()
    {
        return displayToolkitButtonNum;
    }

    public int getDisplayCharacterButtonNum()
    {
        return displayCharacterButtonNum;
    }

    public int getCurrentDisplayWeaponButtonNum()
    {
        return currentDisplayWeaponButtonNum;
    }

    public int getCurrentDisplayToolkitButtonNum()
    {
        return currentDisplayToolkitButtonNum;
    }

    public int getCurrentDisplayCharacterButtonNum()
    {
        return currentDisplayCharacterButtonNum;
    }

    public void setTurnOffOrTurnOnStore(bool judge)
    {
        turnOffOrTurnOnStore = judge;
    }

    public void setTurnOffOrTurnOnWeapon(bool judge)
    {
        turnOffOrTurnOnWeapon = judge;
    }

    public void setTurnOffOrTurnOnToolkit(bool judge)
    {
        turnOffOrTurnOnToolkit = judge;
    }

     public void setTurnOffOrTurnOnCharacter(bool judge)
    {
        turnOffOrTurnOnCharacter = judge;
    }

     public void setUpArrow(bool judge)
     {
         upArrow = judge;
     }

     public void setDownArrow(bool judge)
     {
         downArrow = judge;
     }

     public void setMilitaryRank(string id)
     {
     }

     public void setEquip(string id)
     {
     }
   	
	private void initCharacterEquip()
    {
         setMilitaryRank(null);
         setEquip(null);

          storeTitle.gameObject.SetActiveRecursively(true);
    }

    private void initArray()
    {
        // Slot arrays are sized from the per-page counts before any buttons are collected.
        weaponStartPoint = new Vector3[displayWeaponButtonNum];
        toolkitStartPoint = new Vector3[displayToolkitButtonNum];
        characterStartPoint = new Vector3[displayCharacterButtonNum];

        //weapon number
        Transform[] weaponChildren;
        // A missing category leaves its array null and its count 0, so turnOffButton loops zero
        // times and displayButton rejects every request for it.
        if (weapon != null)
        {
           weaponChildren = weapon.GetComponentsInChildren<Transform>();
           weapons = new Transform[weaponChildren.Length];
           // Names are matched in numeric order from 0, here and in the two lists below, so a gap
           // in the numbering stops collection there. Index 0 of the children array is the parent
           // transform itself and is skipped.
           for (int i = 1; i < weaponChildren.Length; i++)
           {
               for (int j = 1; j < weaponChildren.Length; j++)
               {
                   if (weaponChildren[j].name == "weapon" + "_" + weaponsLen)
                   {
                       weapons[weaponsLen] = weaponChildren[j];
                       weaponsLen++;
                   }
               }
           }
        }

        //toolkit number
        Transform[] toolkitChildren;
        if (toolkit != null)
        {
            toolkitChildren = toolkit.GetComponentsInChildren<Transform>();
            toolkits = new Transform[toolkitChildren.Length];
            for (int i = 1; i < toolkitChildren.Length; i++)
            {
                for (int j = 1; j < toolkitChildren.Length; j++)
                {
                    if (toolkitChildren[j].name == "toolkit" + "_" + toolkitsLen)
                    {
                        toolkits[toolkitsLen] = toolkitChildren[j];
                        toolkitsLen++;
                    }
                }
            }
        }

        //character and equipment number
        Transform[] characterChildren;
        if (character != null)
        {
            characterChildren = character.GetComponentsInChildren<Transform>();
            characters = new Transform[characterChildren.Length];
            for (int i = 1; i < characterChildren.Length; i++)
            {
                for (int j = 1; j < characterChildren.Length; j++)
                {
                    if (characterChildren[j].name == "character" + "_" + charactersLen)
                    {
                        characters[charactersLen] = characterChildren[j];
                        charactersLen++;
                    }
                }
            }
        }

        // Records the first-page slots; with 6 weapons and 4 per page, the slots come from
        // weapon_0 to weapon_3. Unfilled slots stay at the zero vector.
        for (int i = 0; i < displayWeaponButtonNum; i++)
        {
            if (i < weaponsLen)
            {
                weaponStartPoint[i] = weapons[i].position;
            }
        }

        for (int i = 0; i < displayToolkitButtonNum; i++)
        {
            if (i < toolkitsLen)
            {
                toolkitStartPoint[i] = toolkits[i].position;
            }
        }

        for (int i = 0; i < displayCharacterButtonNum; i++)
        {
            if (i < charactersLen)
            {
                characterStartPoint[i] = characters[i].position;
            }
        }
    }

    private void initStore()
    {
        initCharacterEquip();
        // Hides the whole store tree, then resets each list to page 0 and rearms its first-turn-on
        // flag.
        store.gameObject.SetActiveRecursively(false);
        currentDisplayWeaponButtonNum = 0;
        currentDisplayToolkitButtonNum = 0;
        currentDisplayCharacterButtonNum = 0;
        turnOffCharacter();
        turnOffToolkit();
        turnOffWeapon();
    }

    public void initTitle()
    {
        storeTitle.gameObject.SetActiveRecursively(true);
    }

    private void initWeapon()
    {
        // Only the weapon list reactivates the title if it was hidden.
        if (!storeTitle.gameObject.active)
        {
            storeTitle.gameObject.SetActiveRecursively(true);
        }
        // Requests the first page and hides the other two lists, so only this category is on
        // screen.
        downArrow = true;
        turnOffCharacter();
        turnOffToolkit();

    }

    private void initToolkit()
    {
        downArrow = true;
        turnOffCharacter();
        turnOffWeapon();
    }

    private void initCharacter()
    {
        downArrow = true;
        turnOffToolkit();
        turnOffWeapon();
    }

	public void init()
	{
        // Resets every flag and counter, recollects the buttons and leaves the store hidden; the
        // counts must be zeroed before initArray.
        turnOffOrTurnOnStore = false;
        turnOffOrTurnOnWeapon = false;
        turnOffOrTurnOnToolkit = false;
        turnOffOrTurnOnCharacter = false;
		
		firstTurnOnWeapon = true;
        firstTurnOnToolkit = true;
        firstTurnOnCharacter = true;

        upArrow = false;
        downArrow = false;
        firstInitStore = true;

        currentDisplayWeaponButtonNum  = 0;
        currentDisplayToolkitButtonNum = 0;
        currentDisplayCharacterButtonNum = 0;


        weaponsLen = 0;
        toolkitsLen = 0;
        charactersLen = 0;

        initArray();
        initStore();
	}

	// Use this for initialization
	void Start () 
    {
        init();
	}

    /// <summary>
    /// Pages a list in steps of displayNum, with currentDisplayNum as the index one past the last
    /// shown entry; up means the previous page and down the next, and the flag is cleared whether
    /// or not a move happens. A down request is dropped once currentDisplayNum reaches targetLen,
    /// and an up request when currentDisplayNum is displayNum or less, so the first page cannot go
    /// back.
    /// </summary>
    public void displayButton(Transform[] target, int targetLen, Vector3[] targetPoint, ref int currentDisplayNum, int displayNum,
        ref bool up, ref bool down)
    {
        if (currentDisplayNum >= targetLen)
        {
            if (down)
            {
                down = false;
                return;
            }
        }
        if (currentDisplayNum - displayNum <= 0)
        {
            if (up)
            {
                up = false;
                return;
            }
        }

        if (up)
        {
            // Previous page: shows the displayNum entries ending displayNum below the current end
            // and hides the current page. With 7 entries, 3 per page and the end at 9, it shows 3
            // to 5 in slots 0 to 2, hides 6 (7 and 8 do not exist), and the end becomes 6.
            int num = currentDisplayNum - 2 * displayNum;          
            for (int i = 0; i < displayNum; i++)
            {
                if (num >= 0)
                {
                    target[num].gameObject.SetActiveRecursively(true);
                    target[num].position = targetPoint[i];
                }

                if (num + displayNum < targetLen)
                {
                    target[num + displayNum].gameObject.SetActiveRecursively(false);
                }

                currentDisplayNum--;
                num++;
            }
            up = false;
        }
        else if (down)
        {
            // Next page: shows entries from the current end in the slots and hides those
            // displayNum earlier. From 0 it shows 0 to 2 and hides nothing. With 7 entries, 3 per
            // page and the end at 6, it shows 6 in slot 0, hides 3 to 5, and the end becomes 9
            // although only one entry is visible.
            int num = currentDisplayNum;

            for (int i = 0; i < displayNum; i++)
            {
                if (num < targetLen)
                {
                    target[num].gameObject.SetActiveRecursively(true);
                    target[num].position = targetPoint[i];
                }

                if (num - displayNum >= 0)
                {
                    target[num - displayNum].gameObject.SetActiveRecursively(false);
                }

                currentDisplayNum++;
                num++;
            }
            down = false;
        }
    }

    /// <summary>
    /// Deactivates the first len entries; with len 0 it does nothing.
    /// </summary>
    private void turnOffButton(Transform[] buttons, int len)
    {      
        for (int i = 0; i < len; i++)
        {
            buttons[i].gameObject.SetActiveRecursively(false);
        }
    }

    private void turnOnWeapon()
    {     
        // The first frame of the weapon list hides the other lists, requests its first page and
        // raises the static startUpdateButtonPosition flags on both SelectLevel scripts.
        if (firstTurnOnWeapon)
        {
            initWeapon();
            firstTurnOnWeapon = false;
			SelectLevel_DownScript.startUpdateButtonPosition = true;
    		SelectLevel_UpScript.startUpdateButtonPosition = true;
        }

        if(upArrow || downArrow)
        {
            // Applies the page change requested this frame; displayButton clears the arrow flag.
            displayButton(weapons, weaponsLen, weaponStartPoint, 
                          ref currentDisplayWeaponButtonNum, displayWeaponButtonNum, ref upArrow, ref downArrow);
        }
    }

    private void turnOffWeapon()
    {
        turnOffButton(weapons, weaponsLen);
        // Back to page 0, so the next turn-on starts from the first button.
        currentDisplayWeaponButtonNum = 0;
        firstTurnOnWeapon = true;
    }

    private void turnOnToolkit()
    {
        if (firstTurnOnToolkit)
        {
            initToolkit();
            firstTurnOnToolkit = false;
			SelectLevel_DownScript.startUpdateButtonPosition = true;
    		SelectLevel_UpScript.startUpdateButtonPosition = true;
        }

        if (upArrow || downArrow)
        {
            displayButton(toolkits, toolkitsLen, toolkitStartPoint,
                ref currentDisplayToolkitButtonNum, displayToolkitButtonNum, ref upArrow, ref downArrow);
        }
    }

    private void turnOffToolkit()
    {
        turnOffButton(toolkits, toolkitsLen);
        currentDisplayToolkitButtonNum = 0;
        firstTurnOnToolkit = true;

    }

    private void turnOnCharacter()
    {
        if (firstTurnOnCharacter)
        {
            initCharacter();
            firstTurnOnCharacter = false;
        }

        if (upArrow || downArrow)
        {
            displayButton(characters, charactersLen, characterStartPoint,
                ref currentDisplayCharacterButtonNum, displayCharacterButtonNum, ref upArrow, ref downArrow);
			// For characters the static flags are raised after each page request, not only on the
			// first turn-on.
			SelectLevel_DownScript.startUpdateButtonPosition = true;
    		SelectLevel_UpScript.startUpdateButtonPosition = true;
        }
    }

    private void turnOffCharacter()
    {
        turnOffButton(characters, charactersLen);
        currentDisplayCharacterButtonNum = 0;
        firstTurnOnCharacter = true;
    }

    private void perFrameOpen()
    {
        // The three list parents are forced active every frame, including while the store is off.
        weapon.gameObject.active = true;
        toolkit.gameObject.active = true;
        character.gameObject.active = true;
    }

    void Update()
    {
        perFrameOpen();
        if (turnOffOrTurnOnStore)
        {
            // Only one category is served per frame, in the order weapon, toolkit, character; if
            // several flags are set, the later ones are not served.
            if (turnOffOrTurnOnWeapon)
            {
                turnOnWeapon();
            }
            else if (turnOffOrTurnOnToolkit)
            {
                turnOnToolkit();
            }
            else if (turnOffOrTurnOnCharacter)
            {
                turnOnCharacter();
            }

            firstInitStore = false;

        }
        else if (!firstInitStore)
        {
            // Runs once after the store flag goes false, then rearms so it does not repeat.
            initStore();
            firstInitStore = true;
        }
    }
}
