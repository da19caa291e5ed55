/*
 * Base spawn marker: Awake casts a ray up to 100 units straight down and keeps the hit as Point,
 * logging an error if nothing is below. Subclasses act on start and completed, which Init and Stop
 * reset.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour {

	protected const float radius = 3;

    public bool noticeInRadar;

	protected Vector3 point;

	protected bool start = false;

	protected bool completed = false;

	// Use this for initialization
	void Awake () {
		RaycastHit hit;
		if (Physics.Raycast(transform.position, -Vector3.up, out hit, 100)) {
			point = hit.point;
		}
		else {
			Debug.LogError("Spawn Point Error!");
		}
	}
	
	public virtual void Init () {
		start = true;
		completed = false;
	}

	void OnDrawGizmos () {
		Gizmos.color = Color.green;
		Gizmos.DrawSphere(transform.position, radius);
	}

	public virtual void Stop () {
		start = false;
		completed = false;
	}

	public Vector3 Point {
		get { return point; }
	}

	public bool IsCompleted () {
		return completed;
	}

}
