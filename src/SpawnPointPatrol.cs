/*
 * A fixed spawn whose enemy patrols. Init spawns enemyPrefab, hands this point to it through
 * SetPatrol and reports it to MessageCenter. GetNextPoint returns the ground points of the child
 * markers in turn, looping or going back and forth. In the editor, selecting the object adds or
 * destroys SpawnPointPartolSub children until there are num of them, and the gizmo draws the route
 * between them.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnPointPatrol : SpawnPointFixed {
    public float waitTime;

	public bool circle;
	
	protected List<GameObject> points;
	protected int curIndex;
	protected bool back = false;

	// Use this for initialization
	void Start () {
	
	}

	public int num = 1;

	public override void Init () {
		// spawn enemy
		GameObject go = Instantiate(enemyPrefab, point, transform.rotation) as GameObject;
		Enemy ptrEnemy = go.GetComponent<Enemy>();
		ptrEnemy.SetPatrol(this);
	
		if (noticeInRadar) {
            MessageCenter.Instance().EnemyBirth(ptrEnemy, true);
		}
		else {
			MessageCenter.Instance().EnemyBirth(ptrEnemy, false);
		}

		completed = true;
	}

	public virtual Vector3 GetNextPoint () {

		if (points == null || points.Count == 0) {
			points = new List<GameObject>();
			// GetComponentsInChildren includes this object's own Transform first, so element 0 is
			// the patrol point itself.
			Transform[] children = GetComponentsInChildren<Transform>();
			for (int i = 0; i < children.Length; i++) {
				points.Add(children[i].gameObject);
			}
		}

		if (circle) {
			curIndex++;
			if (curIndex > points.Count -1) {
				curIndex = 0;
			}
		}
		else {
			// Back and forth: with four points the index goes 1, 2, 3, 2, 1, 0, 1, because
			// stepping past either end moves back two and flips the direction.
			if (!back) {
				curIndex++;
				if (curIndex > points.Count -1) {
					curIndex-=2;
					back = true;
				}
			}
			else {
				curIndex--;
				if (curIndex < 0) {
					curIndex+=2;
					back = false;
				}
			}
		}

		GameObject go = points[curIndex];
		SpawnPoint sp = go.GetComponent<SpawnPoint>();
		
		return sp.Point;
	}

	public float GetWaitTime () {
        return waitTime;
	}

	void OnDrawGizmos () {
		Gizmos.color = Color.blue;
		Gizmos.DrawSphere(transform.position, radius);

		if (points == null || points.Count == 0)
			return;

		Gizmos.color = Color.yellow;
		for (int i = 0; i < points.Count - 1; i++) {
			GameObject first = points[i];
			GameObject second = points[i + 1];

			Gizmos.DrawLine(first.transform.position, second.transform.position);
		}

		if (circle) {
			Gizmos.DrawLine(points[0].transform.position, points[points.Count-1].transform.position);
		}
	}

	void OnDrawGizmosSelected () {
		if (points == null || points.Count == 0) {
			points = new List<GameObject>();
			Transform[] children = GetComponentsInChildren<Transform>();
			for (int i = 0; i < children.Length; i++) {
				points.Add(children[i].gameObject);
			}
		}

		if (num < 1) {
			num = 1;
			return;
		}

		// The count leaves out the parent entry, so num counts only the child markers.
		int curNum = points.Count - 1;
		if (num > curNum) {
			for (int i = 0; i < num - curNum; i++) {
				GameObject newPoint = new GameObject("" + (curNum + 1 + i));
				newPoint.AddComponent<SpawnPointPartolSub>();
				newPoint.transform.parent = transform;
				newPoint.transform.localPosition = Vector3.zero;
				points.Add(newPoint);
			}
			
		}
		else if (num < curNum) {
			for (int i = 0; i < curNum - num; i++) {
				// Removal works from the end so that each index stays valid as the list shrinks.
				// With 5 children and num 3, indices 5 and then 4 are destroyed.
				int lastIndex = curNum - i;
				DestroyImmediate(points[lastIndex]);
				points.RemoveAt(lastIndex);
			}
		}
	}
}
