/*
 * On Init, spawns one enemyPrefab at the ground point with the marker's rotation, announces it to
 * MessageCenter and is completed at once.
 */
using UnityEngine;

public class SpawnPointFixed : SpawnPoint {
	public GameObject enemyPrefab;

	public override void Init () {
		// spawn enemy
		GameObject go = Instantiate(enemyPrefab, point, transform.rotation) as GameObject;
		Enemy ptrEnemy = go.GetComponent<Enemy>();

		// The radar flag is passed only when the spawned object has an Enemy component.
		if (noticeInRadar && ptrEnemy != null) {
			MessageCenter.Instance().EnemyBirth(ptrEnemy, true);
		}
		else {
			MessageCenter.Instance().EnemyBirth(ptrEnemy, false);
		}

		completed = true;
	}

	void OnDrawGizmos () {
		Gizmos.color = Color.yellow;
		Gizmos.DrawSphere(transform.position, radius);
	}

}
