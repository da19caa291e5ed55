using UnityEngine;

/// <summary>
/// Waypoint child of a patrol point; it spawns nothing and counts as completed from Start.
/// </summary>
public class SpawnPointPartolSub : SpawnPoint {

	// Use this for initialization
	void Start () {
		completed = true;
	}

	// A route point stays completed when the level stops or retries.
	public override void Stop () {
	}
	
	void OnDrawGizmos () {
		Gizmos.color = Color.cyan;
		Gizmos.DrawSphere(transform.position, radius - 1);
	}
}
