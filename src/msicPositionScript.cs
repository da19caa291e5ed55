/*
 * Lays out UI elements once on Awake by chaining local positions, so that each icon, store row or
 * arrow is placed relative to its predecessor or to the first element of its array. A transform's
 * localScale is used as the element's size, and the first element of every array keeps its
 * authored position. The wave and achievement grids collect numbered children under the first
 * container and arrange them row by row. Those positions are then copied onto same-named children
 * of the remaining containers.
 */
using UnityEngine;
public class msicPositionScript : MonoBehaviour {
	public Transform[] topIcon;
	public Transform[] rightIcon;
	public Transform[] storeArrow;
	public Transform[] store_character;
	public Transform[] store_weapon;
	public Transform[] store_toolkit;
	public Transform[] waveArrow;
	
	public int wave_perPageDisplayNum = 6;
	/// <summary>
	/// Buttons per row in the wave grid; a button at index i is placed below the one at index i
	/// minus this value.
	/// </summary>
	public int wave_perRowNum;
	private int wave_column = 10;
	/// <summary>
	/// Used as the vertical gap, added to the height of the button above.
	/// </summary>
	public int waves_betweenColumnDistane = 10;
	/// <summary>
	/// Used as the horizontal gap between neighbours in a row.
	/// </summary>
	public int waves_betweenRowDistane = 10;
	public static int wave_perPageDisplayNums;
	public Transform[] waveButton;
	
	public int achievement_perPageDisplayNum = 6;
	public int achievement_perRowNum;
	private int achievement_column = 10;
	public int achievement_betweenColumnDistane = 10;
	public int achievement_betweenRowDistane = 10;
	public static int achievement_perPageDisplayNums;
	public Transform[] achievementButton;
	
	/// <summary>
	/// Each icon goes right of its predecessor by that icon's x scale plus 10; with icon 0 at x = 0
	/// and scale 50, icon 1 lands at x = 60.
	/// </summary>
	private void initTopIcon(){
		int length = topIcon.Length;
		if(length <= 0){
			return;
		}
		for(int i=1; i<length; i++){
			topIcon[i].localPosition = topIcon[i-1].localPosition;
			topIcon[i].localPosition += new Vector3(topIcon[i-1].localScale.x + 10, 0, 0);
		}	
	}
	
	/// <summary>
	/// Stacks icons downward by each predecessor's y scale plus 10.
	/// </summary>
	private void initRightIcon(){
		int length = rightIcon.Length;
		for(int i=1; i<length; i++){
			rightIcon[i].localPosition = rightIcon[i-1].localPosition;
			rightIcon[i].localPosition -= new Vector3(0, rightIcon[i-1].localScale.y + 10, 0);
		}
	}
	/// <summary>
	/// Element 0 is the reference; arrows whose names contain left or right sit half its width plus
	/// 15 to that side, so a width of 200 gives offsets of 115.
	/// </summary>
	private void initStoreArrow(){
		int length = storeArrow.Length;
		for(int i=1; i < length; i++){
			if(storeArrow[i].name.Contains("left")){
				storeArrow[i].localPosition = storeArrow[0].localPosition;
				storeArrow[i].localPosition -= new Vector3((storeArrow[0].localScale.x / 2) + 15, 0, 0);
			}
			else if(storeArrow[i].name.Contains("right")){				
				storeArrow[i].localPosition = storeArrow[0].localPosition;
				storeArrow[i].localPosition += new Vector3((storeArrow[0].localScale.x / 2) + 15, 0, 0);
			}
		}
	}
	
	/// <summary>
	/// Stacks weapon rows downward with no gap, then gives the toolkit and character rows the same
	/// positions index by index, stopping at the shorter array.
	/// </summary>
	private void initStoreContent(){
		int length = store_weapon.Length;
		for(int i=1; i<length; i++){
			store_weapon[i].localPosition = store_weapon[i-1].localPosition;
			store_weapon[i].localPosition -= new Vector3(0, store_weapon[i-1].localScale.y, 0);
		}
		
		length = store_toolkit.Length;
		for(int i=0; i<length; i++){
			if(i >= store_weapon.Length){
				break;
			}
			store_toolkit[i].localPosition = store_weapon[i].localPosition;
		}
		
		length = store_character.Length;
		for(int i=0; i<length; i++){
			if(i >= store_weapon.Length){
				break;
			}
			store_character[i].localPosition = store_weapon[i].localPosition;
		}
	}
	
	private void initWavesButton(){
		if(waveButton.Length == 0){			
			return;	
		}
		// Activating the container first lets GetComponentsInChildren, which skips inactive
		// objects, find every button.
		if(!waveButton[0].gameObject.active){			
		 	waveButton[0].gameObject.SetActiveRecursively(true);
		}
		// The result includes the container's own transform at index 0, which is why the loops
		// start at 1.
		Transform[] transformChildrenPool = waveButton[0].gameObject.GetComponentsInChildren<Transform>();
		Transform[] transformArray = new Transform[transformChildrenPool.Length];			
		
		int index = 0;
		
		if(waveButton != null){		
			
			// Repeated passes collect wavesButton_0, wavesButton_1 and so on in numeric order
			// whatever the hierarchy order, so index ends as the length of the unbroken run of
			// numbers from 0.
			for(int i=1; i<transformChildrenPool.Length; i++){
				for(int j=1; j<transformChildrenPool.Length; j++){
					if(transformChildrenPool[j].name == "wavesButton_" + index.ToString()){
						transformArray[index] = transformChildrenPool[j];
						index++;
					}
				}
			}
		}
		int count = 0;
		int rows = 0;
		
		if(index == 0){
			return;	
		}

		// With wave_perRowNum = 3, buttons 1 and 2 go right of their predecessor, while button 3
		// goes below button 0 and button 4 below button 1.
		for(int i=1; i<index; i++){
			if((i - wave_perRowNum) >= 0){
				transformArray[i].localPosition = transformArray[i-wave_perRowNum].localPosition;
				transformArray[i].localPosition -= new Vector3(0, transformArray[i-wave_perRowNum].localScale.y + waves_betweenColumnDistane, 0);				
			}
			else{		
				transformArray[i].localPosition = transformArray[i-1].localPosition;			
				transformArray[i].localPosition += new Vector3(transformArray[i-1].localScale.x + waves_betweenRowDistane, 0, 0);				
			}
				
    		count++;
    		if(count > wave_perRowNum){
    			
    			rows++;
    			count=0;//換下一排
    			if(rows > wave_column){
    				
    				break;
    			}
    		}
		}	
			
		
		// Each later container's children are walked in order and matched by exact name against
		// the laid-out buttons in sequence; k advances only on a match, so unmatched children are
		// skipped.
		if(waveButton.Length > 0){
			for(int i=1; i<waveButton.Length; i++){
				if(!waveButton[i].gameObject.active){			
		 			waveButton[i].gameObject.SetActiveRecursively(true);
				}
				transformChildrenPool = waveButton[i].gameObject.GetComponentsInChildren<Transform>();
				
				for(int j= 1, k = 0; k < transformArray.Length && j < transformChildrenPool.Length; j++){
					// transformArray is sized to the child count, so its slots past the last
					// collected button are null and end the walk.
					if(transformChildrenPool[j] == null || transformArray[k] == null){
						break;	
					}
					if(transformChildrenPool[j].gameObject.name == transformArray[k].name
					&& transformChildrenPool[j].gameObject.name.Contains("wavesButton")
						&& transformArray[k].name.Contains("wavesButton")){						
													    
						transformChildrenPool[j].localPosition = transformArray[k].localPosition;			 
						k++;
					}

				}					
			 
			}	
		}
	}
	
	/// <summary>
	/// The z offset reads the just-copied z of element 0, so with waveArrow[0] at z = 0, both side
	/// arrows end at z = -10. The wave buttons are laid out afterwards.
	/// </summary>
	private void initWave(){
		int length = waveArrow.Length;
		
		for(int i=1; i < length; i++){
			if(waveArrow[i].name.Contains("left")){
				waveArrow[i].localPosition = waveArrow[0].localPosition;
				waveArrow[i].localPosition -= new Vector3(((waveArrow[0].localScale.x / 2) - 23), 
						0, waveArrow[i].localPosition.z + 10);
			}
			else if(waveArrow[i].name.Contains("right")){				
				waveArrow[i].localPosition = waveArrow[0].localPosition;
				waveArrow[i].localPosition += new Vector3(((waveArrow[0].localScale.x / 2) - 23), 
						0, waveArrow[i].localPosition.z - 10);
			}
		}
		initWavesButton();
	
	}
	 
	/// <summary>
	/// Same procedure as initWavesButton, but for children named achievement_0, achievement_1 and
	/// so on, using the achievement spacing fields.
	/// </summary>
	private void initAchievementButton(){
		
		if(achievementButton.Length == 0){			
			return;	
		}
		if(!achievementButton[0].gameObject.active){			
		 	achievementButton[0].gameObject.SetActiveRecursively(true);
		}
		Transform[] transformChildrenPool = achievementButton[0].gameObject.GetComponentsInChildren<Transform>();
		Transform[] transformArray = new Transform[transformChildrenPool.Length];			
		
		int index = 0;
		
		if(achievementButton != null){		
			
			for(int i=1; i<transformChildrenPool.Length; i++){
				for(int j=1; j<transformChildrenPool.Length; j++){
					if(transformChildrenPool[j].name == "achievement_" + index.ToString()){
						transformArray[index] = transformChildrenPool[j];
						index++;
					}
				}
			}
		}
		int count = 0;
		int rows = 0;
		
		if(index == 0){
			return;	
		}

		for(int i=1; i<index; i++){
			if((i - achievement_perRowNum) >= 0){
				transformArray[i].localPosition = transformArray[i-achievement_perRowNum].localPosition;
				transformArray[i].localPosition -= new Vector3(0, transformArray[i-achievement_perRowNum].localScale.y + achievement_betweenColumnDistane, 0);				
			}
			else{		
				transformArray[i].localPosition = transformArray[i-1].localPosition;			
				transformArray[i].localPosition += new Vector3(transformArray[i-1].localScale.x + achievement_betweenRowDistane, 0, 0);				
			}
				
    		count++;
    		if(count > achievement_perRowNum){
    			
    			rows++;
    			count=0;//換下一排
    			if(rows > achievement_column){
    				
    				break;
    			}
    		}
		}	
			
		
		if(achievementButton.Length > 0){
			for(int i=1; i<achievementButton.Length; i++){
				if(!achievementButton[i].gameObject.active){			
		 			achievementButton[i].gameObject.SetActiveRecursively(true);
				}
				transformChildrenPool = achievementButton[i].gameObject.GetComponentsInChildren<Transform>();
				
				for(int j= 1, k = 0; k < transformArray.Length && j < transformChildrenPool.Length; j++){
					if(transformChildrenPool[j] == null || transformArray[k] == null){
						break;	
					}
					if(transformChildrenPool[j].gameObject.name == transformArray[k].name
					&& transformChildrenPool[j].gameObject.name.Contains("achievement")
						&& transformArray[k].name.Contains("achievement")){						
													    
						transformChildrenPool[j].localPosition = transformArray[k].localPosition;			 
						k++;
					}

				}					
			 
			}	
		}

	}
	private void init(){
		initTopIcon();
		initRightIcon();
		initStoreArrow();
		initStoreContent();
		initWave();
		initAchievementButton();
	}
	// Use this for initialization
	void Awake () {	
		wave_perPageDisplayNums = wave_perPageDisplayNum;
		init();
	}
	
	
}
