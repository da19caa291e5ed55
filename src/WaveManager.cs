using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs the waves one at a time, spawning in batches on a timer and ending a wave once it is fully
/// spawned and the scene is cleared.
/// </summary>
public class WaveManager : MonoBehaviour {
	public enum WaveState {
		Start,
		End
	};

	public float defaultSpawnInterval;
	public int defaultMaxSpawnNum; // per second
	
	public Wave[] waves;

	private int curWaveIndex;
	
	private int waveNum;

	private int maxSpawnNum;
	private int maxEnemyNumInScene;
	private int curEnemyNumInScene;

	private Wave curWave;

	private WaveState waveState;

	private bool curWaveOver;

	private float spawnInterval;
	private float spawnTimer;

	private List<Vector3> spawnPoints;

	private int curLevel;
	private int startLevel;
	
	public void UpdateLevel (int cur, int start) {
		curLevel = cur;
		startLevel = start;
	}

	public int GetCurWaveNum () {
		// Counts waves across levels, so with 4 waves, a start level of 1 and a current level of
		// 3, index 2 gives wave 10.
		return curWaveIndex + (curLevel - startLevel) * waveNum;
	}
	
	void Awake () {
		waveNum = waves.Length;
	}

	public int GetWaveNum () {
		return waveNum;
	}

	public void Init () {
		curWaveIndex = 0;
	}
	
	public void NextWave () {
		curWaveIndex++;

		WaveStart();
	}

	public void WaveStart () {
		// An index past the last wave does nothing, which leaves the previous wave ended.
		if (curWaveIndex < 0 || curWaveIndex > waves.Length - 1)
			return;

		waveState = WaveState.Start;

		curWave = waves[curWaveIndex];
		curWaveOver = false;
		curEnemyNumInScene = 0;
		curWave.Init(curLevel);
		
		// set spawn parameters for current wave, if there is re-defined ones, use them; otherwise, use the default ones
		if ( Mathf.Abs(curWave.spawnInterval - (-1)) < float.Epsilon ) {
			spawnInterval = defaultSpawnInterval;
		}
		else {
			spawnInterval = curWave.spawnInterval;
		}

		if ( curWave.maxEnemyNumInScene == -1 ) {
			maxEnemyNumInScene = MessageCenter.Instance().GetMaxEnemyNum();
		}
		else {
			maxEnemyNumInScene = curWave.maxEnemyNumInScene;
		}

		if ( curWave.maxSpawnNum == -1 ) {
			maxSpawnNum = defaultMaxSpawnNum;
		}
		else {
			maxSpawnNum = curWave.maxSpawnNum;
		}

		// The timer starts full, so the first batch appears on the next frame.
		spawnTimer = spawnInterval;
	}

	void WaveEnd () {
		waveState = WaveState.End;
		spawnTimer = 0;

		MessageCenter.Instance().WaveEnd();
	}

	// Update is called once per frame
	void Update () {
		if (waveState == WaveState.End || curWave == null)
			return;

		// spawn enemies
		spawnTimer += Time.deltaTime;

		if (spawnTimer > spawnInterval) {
			// pay attention: maxSpawnNum isn't the most important, maxEnemyNumInScene is,
			//				  if maxEnemyNumInScene - curEnemyNumInScene < maxSpawnNum, then maxSpawnNum is not entirely spawned in one second
			int shouldSpawnNum = maxEnemyNumInScene - curEnemyNumInScene;	

			if (shouldSpawnNum > curWave.GetSpawnNum()) {
				shouldSpawnNum = curWave.GetSpawnNum();
			}

			if (shouldSpawnNum > maxSpawnNum) {
				shouldSpawnNum = maxSpawnNum;
			}

			int actualSpawnNum = curWave.SpawnEnemy(shouldSpawnNum);

			// Getting fewer than asked means the wave ran out of enemies; an ask of zero never
			// sets this.
			if (actualSpawnNum < shouldSpawnNum) {
				curWaveOver = true; // if all the enemies are spawned, no spawn behavior
			}

			spawnTimer = 0;
		}

		// condition for the end of current wave: current wave is all spawned && player has killed all enemies in current wave
		curEnemyNumInScene = MessageCenter.Instance().GetCurEnemyNum();
		if (curWaveOver && curEnemyNumInScene == 0) {
			WaveEnd();
		}
	}
	
	public void Retry () {
		waveState = WaveState.End;
	}
}
