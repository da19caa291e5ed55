using UnityEngine;

/// <summary>
/// Holds only a money label reference; it has no behaviour.
/// </summary>
public class Test : MonoBehaviour {

	public UILabel label_money;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

}
