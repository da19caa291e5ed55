using UnityEngine;

public class RotateCharacterScript : MonoBehaviour {
	
	//************
	//In MainMenuScene, There is player model. In show when over the player, that player will rotate.
	//This Script using the MainMenuManagerScript script
	//************
	
	public static bool startRoatation = false;
	
	private bool mouseEventJudge; // Control Register Event method Allow and Non-Allow.
	
	private bool rotateJudge; //Control rotate player model Allow or Non-Allow
	
	public Transform target; // Store Player model entity.

	public Transform JudgeRotateCharacter;

	RaycastHit hit;
	

	
	/***********
	 * Setters *
	 ***********/
	public void setTarget(Transform t){
		if(t != null ) {
			
			
			
			target = t;
			
			
		}else
			Debug.Log(" target = null ");
	}
	
	public void setMouseEventJudge(bool judge){
		mouseEventJudge = judge;
	}
	
	/*******************
	 * Object Lifetime *
	 *******************/
	public void init(){
		
		if(target == null)
		{
			Debug.Log("target = null");
			return;
		}

		mouseEventJudge = true;
		
		AnimationState stateM = animation["DJ"];
		stateM.wrapMode = WrapMode.Loop;
		
		
		
	}


	
	
	void Start () {
		init();

		startRoatation = false;

		left = false;
		
		right = false;

		dragRotateJudge = false;
	}
	
	/*
	 * Rotate Character.
	 */
	public void rotateCharacter(float speed = 0){

		// Positive speed turns the model the opposite way because of the -20 factor; for example
		// 0.2 gives -4 degrees per call.
		target.Rotate(transform.up.normalized,speed * -20);
	}

	bool dragRotateJudge;
	private void dragRotateCharacter(){

		if(Input.GetMouseButtonDown(0)){

			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			
			if (Physics.Raycast(ray, out hit)) {
				
				// Dragging starts only when the press hits the collider named like
				// JudgeRotateCharacter, and stops on release anywhere.
				if(hit.transform.name == JudgeRotateCharacter.name){
					
					
					dragRotateJudge = true;
				}
			}

		}

		if(Input.GetMouseButtonUp(0)){
			dragRotateJudge = false;
		}

		if(dragRotateJudge){

			// Rotation follows horizontal mouse movement scaled by -20 each frame while held.
			target.Rotate(transform.up.normalized,Input.GetAxis("Mouse X") * -20);
		
		}
	}

	/*
	 * Onto mouse Enter and Out event.
	 */
	private void mouseEvent(){
		
		rotateJudge = true;
		
	
		if(rotateJudge){

			if(left){

				rotateCharacter(-0.2f);


			}else if(right){

				rotateCharacter(0.2f);

			}
			
		}
		
		
		
	}
	
	static public  bool left;
	static public  bool right;


	

	void Update () {

		// Drag rotation is allowed only after the tutorial-complete key exists in PlayerPrefs.
		if(PlayerPrefs.HasKey("completeHowToPlay")){
			dragRotateCharacter();
		}


		if(mouseEventJudge && startRoatation){
			
			mouseEvent();
			
		}

		
	}

	void OnEnable(){

		// The model is turned back to 212.7862 degrees about y.
		gameObject.transform.localRotation = Quaternion.Euler(0,212.7862f,0);
	}

}
