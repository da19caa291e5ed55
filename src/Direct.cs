using UnityEngine;

/// <summary>
/// Starts the SpawnPoint on the same object directly, without a trigger.
/// </summary>
public class Direct : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	public void Init () {
		gameObject.GetComponent<SpawnPoint>().Init();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
