using UnityEngine;

/// <summary>
/// Takes the ground below the marker once at Awake and keeps a point one unit above it for the
/// player.
/// </summary>
public class PlayerSpawnPoint : MonoBehaviour {

	private Vector3 point;

    public Vector3 Point
    {
        get { return point; }
    }

	// Use this for initialization
	void Awake () {
		renderer.enabled = false;

		RaycastHit hit;
		// The ray reaches 100 units down; with no ground hit, Point stays at the zero vector.
		if (Physics.Raycast(transform.position, -Vector3.up, out hit, 100)) {
			point = hit.point;
			point.y++;
		}
		else {
			Debug.LogError("Spawn Point Error!");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
