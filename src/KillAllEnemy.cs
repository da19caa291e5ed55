/*
 * Completes when every spawn point in the scene reports completion and no enemies remain. The
 * spawn points are gathered once in Start and checked every frame.
 */
using UnityEngine;

// 清除所有敌人的任务
public class KillAllEnemy : Mission
{
    SpawnPoint[] ptrSpawnPoints;

    void Start()
    {
        ptrSpawnPoints = FindObjectsOfType(typeof(SpawnPoint)) as SpawnPoint[];
    }

    void Update()
    {
        foreach (SpawnPoint spw in ptrSpawnPoints)
        {
            if (!spw.IsCompleted())
            {
                return;
            }
        }

        if (MessageCenter.Instance().GetCurEnemyNum() == 0)
        {
            completed = true;
        }
    }

    public override void MyReset()
    {
        completed = false;
    }
}
