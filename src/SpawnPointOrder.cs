/*
 * Spawns the enemies array in order at the ground point, one per interval once Init starts it,
 * turning each to face the player horizontally. When controlled is set, it waits while the scene
 * is at MessageCenter's enemy cap.
 */
using UnityEngine;

public class SpawnPointOrder : SpawnPoint {
	public bool controlled = false;

	public float spawnInterval;

	public GameObject[] enemies;

	private float spawnTimer;

	private int enemyIndex;
	
	public override void Init () {
		base.Init();

		enemyIndex = 0;
		// The timer starts at the interval, so the first enemy appears on the next frame instead
		// of after a full wait.
		spawnTimer = spawnInterval;
	}

	// Update is called once per frame
	void Update () {
		if (!start)
			return;

		spawnTimer += Time.deltaTime;

		if (spawnTimer > spawnInterval) {
			if (controlled && MessageCenter.Instance().GetCurEnemyNum() >= MessageCenter.Instance().GetMaxEnemyNum())
				return;
			
			SpawnEnemy();
			
			spawnTimer = 0;
		}
		
	}

	void SpawnEnemy () {
		// Completion is flagged one interval after the last enemy, when the index has run past the
		// end.
		if (enemyIndex > enemies.Length - 1) {
			completed = true;
			return;
		}

		GameObject go = Instantiate(enemies[enemyIndex], point, Quaternion.identity) as GameObject;
		Enemy ptrEnemy = go.GetComponent<Enemy>();
		ptrEnemy.EnterVision();

		if (noticeInRadar) {
            MessageCenter.Instance().EnemyBirth(ptrEnemy, true);
		}
		else {
			MessageCenter.Instance().EnemyBirth(ptrEnemy, false);
		}

		Vector3 dir = MessageCenter.Instance().GetPlayerPos() - point;
		dir.y = 0;
		go.transform.forward = dir;

		enemyIndex++;
	}

	void OnDrawGizmos () {
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(transform.position, radius);
	}
}
