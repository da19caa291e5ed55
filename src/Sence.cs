using UnityEngine;

[RequireComponent(typeof(SphereCollider))]

public class Sence : MonoBehaviour {

	private bool entered = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Init () {
		entered = false;
	}

	public void Stop () {
		entered = true;
	}

	/// <summary>
	/// Starts this object's SpawnPoint the first time the Player-tagged object enters; Stop and
	/// later entries are ignored until Init.
	/// </summary>
	void OnTriggerEnter (Collider other) {
		if (other.tag != "Player" || entered)
			return;

		gameObject.GetComponent<SpawnPoint>().Init();

		entered = true;
	}
}
