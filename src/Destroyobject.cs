using UnityEngine;

/// <summary>
/// Neither field is serialized or used here.
/// </summary>
public class Destroyobject : MonoBehaviour {
	Mesh DestroyMesh;
	GameObject DestroyEffect;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
