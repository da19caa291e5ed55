/*
 * Spawns a random mix from waveEnemy at the ground point, one per interval, until every entry's
 * number is used up. Init builds pairs of entry index and remaining count. SpawnEnemy picks a pair
 * at random, spawns that prefab facing the player horizontally, decrements the count and drops
 * pairs that reach zero. controlled makes Update wait while MessageCenter reports the enemy cap.
 */
using UnityEngine;

public class SpawnPointRandom : SpawnPoint {
	public bool controlled = false;

	public float spawnInterval;

	public WaveEnemy[] waveEnemy;

	private float spawnTimer;

	private Pair<int,int>[] enemyToSpawn;

	public override void Init () {
		base.Init();

		spawnTimer = spawnInterval;

		enemyToSpawn = new Pair<int,int>[waveEnemy.Length];
		int nonEmptyTemp = 0;
		for (int i = 0; i < waveEnemy.Length; i++) {
			if (waveEnemy[i].number == 0) { // can't let zero into the pair
				continue;
			}

			enemyToSpawn[nonEmptyTemp] = new Pair<int, int>(i, waveEnemy[i].number);
			nonEmptyTemp++;
		}
		// This trims the tail left by skipped entries: numbers {2, 0, 1} give the pairs (0,2) and
		// (2,1).
		System.Array.Resize(ref enemyToSpawn, nonEmptyTemp);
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
		if( enemyToSpawn.Length == 0 ) {
			completed = true;
			return;
		}

		// The pick is among pairs, not among single enemies, so each remaining type is equally
		// likely whatever its count.
		int randomTemp = Random.Range(0, enemyToSpawn.Length);
		int enemyIndex = enemyToSpawn[randomTemp].First;
			
		GameObject go = Instantiate(waveEnemy[enemyIndex].enermyPrefab, point, Quaternion.identity) as GameObject;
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

		enemyToSpawn[randomTemp].Second--;
		if (enemyToSpawn[randomTemp].Second == 0) {
			RemoveFromArray(ref enemyToSpawn, randomTemp);
		}
	}

	void RemoveFromArray ( ref Pair<int,int>[] points, int index) {
		Pair<int,int>[] tempPoints = new Pair<int,int>[points.Length - 1];
		int tempIndex = 0;
		for (int i = 0; i < points.Length; i++) {
			if (i == index)
				continue;

			tempPoints[tempIndex++] = points[i];
		}
		
		points = tempPoints;
	}

	void OnDrawGizmos () {
		Gizmos.color = Color.magenta;
		Gizmos.DrawSphere(transform.position, radius);
	}
}
