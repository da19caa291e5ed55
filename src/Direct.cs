using UnityEngine;

/// <summary>
/// Starts the SpawnPoint on the same object directly, without a trigger.
/// </summary>
public class Direct : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	public void Init () {
		SpawnPoint ptrSpawnPoint = gameObject.GetComponent<SpawnPoint>();
		ptrSpawnPoint.Init();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
