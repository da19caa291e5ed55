/*
 * Holds one wave's enemy list and spawn markers and spawns batches on request. Init builds pairs
 * of entry index and remaining count, adding two enemies per level. SpawnEnemy shuffles the cached
 * ground points, places one random enemy on each of the first num points, strengthens it by level
 * and returns how many it created. With ExecuteInEditMode, Update renames the object after number
 * while editing.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One enemy prefab and how many of it to spawn. A number of 0 leaves the entry out.
/// </summary>
[System.Serializable]
public class WaveEnemy {
	public GameObject enermyPrefab;
	public int number;
}

[ExecuteInEditMode]
public class Wave : MonoBehaviour {
	public int number;
	public WaveEnemy[] waveEnemy;

	public SpawnPoint[] points;

	public float spawnInterval = -1;
	public int maxEnemyNumInScene = -1;
	public int maxSpawnNum = -1; // per time

	private Pair<int,int>[] enemyToSpawn;

	private List<Vector3> spawnPoints;

	private int curLevel;

	// Use this for initialization
	void Start () {
		spawnPoints = new List<Vector3>();
		for (int i = 0; i < points.Length; i++) {
			spawnPoints.Add(points[i].Point);
		}
	}

	public void Init (int level) {
		curLevel = level;

		enemyToSpawn = new Pair<int,int>[waveEnemy.Length];
		int nonEmptyTemp = 0;
		for (int i = 0; i < waveEnemy.Length; i++) {
			if (waveEnemy[i].number == 0) { // can't let zero into the pair
				continue;
			}

			// Number 3 at level 2 gives 3 + 4 = 7 enemies of this type.
			enemyToSpawn[nonEmptyTemp] = new Pair<int, int>(i, waveEnemy[i].number + 2*curLevel);
			nonEmptyTemp++;
		}
		System.Array.Resize(ref enemyToSpawn, nonEmptyTemp);
	}

	public int GetSpawnNum () {
		return points.Length;
	}

	public int SpawnEnemy (int num) {
		int spawnNum = 0;

		ShuffleSpawnPoints();

		// Point i is indexed directly, so num must not exceed the point count. WaveManager caps it
		// with GetSpawnNum.
		for (int i = 0; i < num; i++) {
			// to avoid the difference between the number need to spawn and the number we actually spawned
			if(enemyToSpawn.Length == 0) {
				return spawnNum;
			}
			
			int randomTemp = Random.Range(0, enemyToSpawn.Length);
			int enemyIndex = enemyToSpawn[randomTemp].First;
			
			GameObject go = Instantiate(waveEnemy[enemyIndex].enermyPrefab, spawnPoints[i], Quaternion.identity) as GameObject;
			Enemy ptrEnemy = go.GetComponent<Enemy>();
			ptrEnemy.EnterVision();
			
			MessageCenter.Instance().EnemyBirth(ptrEnemy, false);
			
			Vector3 dir = MessageCenter.Instance().GetPlayerPos() - spawnPoints[i];
			dir.y = 0;
			go.transform.forward = dir;
			
			// relative parameters for enemy
			ptrEnemy.attackForce += 10 * curLevel;
			ptrEnemy.HP += 150 * curLevel;
			NavMeshAgent ptrNavMeshAgent = go.GetComponent<NavMeshAgent>();
			if ( ptrNavMeshAgent != null ) {
				ptrNavMeshAgent.speed += 2 * Mathf.Clamp(curLevel, 0, 5);
			}
			
			enemyToSpawn[randomTemp].Second--;
			if (enemyToSpawn[randomTemp].Second == 0) {
				RemoveFromArray(ref enemyToSpawn, randomTemp);
			}
			
			spawnNum++;
		}
		
		return spawnNum;
	}
	
	// Update is called once per frame
	void Update () {
		if (Application.isEditor) {
			name = "Wave" + number;
		}
	}

	void ShuffleSpawnPoints () {
		List<Vector3> tempPoints = new List<Vector3>();
		while (spawnPoints.Count > 0) {
			int randomNum = Random.Range(0, spawnPoints.Count);
			tempPoints.Add(spawnPoints[randomNum]);
			// Remove deletes the first equal vector, so duplicate ground points still leave the
			// list with the same contents.
			spawnPoints.Remove(spawnPoints[randomNum]);
		}

		spawnPoints = tempPoints;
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
}
