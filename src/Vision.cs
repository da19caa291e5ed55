using UnityEngine;

public class Vision : MonoBehaviour {
	public float range;
	/// <summary>
	/// The check runs only until the first detection; later distance changes are ignored.
	/// </summary>
	private bool triggered = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (!triggered) 
		{
			Vector3 posOfPlayer = MessageCenter.Instance().GetPlayerPos();

			float distance = Vector3.Distance (transform.position, posOfPlayer);
			if (distance < range) {
				// Every component on this object that has an EnterVision method receives the
				// message.
				gameObject.SendMessage("EnterVision");
				triggered = true;
			}
		}
		
	}

	void OnDrawGizmosSelected() {
		// Draw a red sphere at the transform's position
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(transform.position, range);
	}
}
