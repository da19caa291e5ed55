/*
 * Shows a message panel. Init hides the head, sets the text and recentres the panel. AppearAnimEnd
 * shows the head and pauses time. DisAppearAnimEnd turns game input back on without the mouse,
 * asks the main camera to show its aim circle and deactivates the panel.
 */
using UnityEngine;

public class Prompt : MonoBehaviour
{
	public GameObject head;
	
	public UILabel label;
	
	private string content;
	
	// Use this for initialization
	void Awake ()
	{
	
	}
	
	public void Init(string str, bool orginStart)
	{
		head.active = false;
		label.text = str;
		transform.localPosition = Vector3.zero;
	}
	
	void AppearAnimEnd ()
	{
		head.active = true;
		// A time scale of 0 also makes each Notice hide itself and end on its next Update.
		Time.timeScale = 0;
	}
	
	void DisAppearAnimEnd ()
	{
		GameInput.Instance().Enable = true;
		GameInput.Instance().EnableMouse= false;
		Camera.main.SendMessage("ShowAimCircle");
		gameObject.SetActiveRecursively(false);
	}
}
