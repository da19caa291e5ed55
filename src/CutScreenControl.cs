using UnityEngine;

public class CutScreenControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ReturnToMainMenu()
	{
		UIDatabaseScript.setEnterSceneName("MainMenu");
	}
	
	/// <summary>
	/// The scene name sent does not match the method name.
	/// </summary>
	public void GoToHowtoplay()
	{
		UIDatabaseScript.setEnterSceneName("Map(2)");
	}
	
	void OnClick()
	{
		GoToHowtoplay();
	}
}
