/*
 * Runs waves without end. Each time the counter passes the wave count, LevelUp raises the level
 * and reconfigures and restarts the WaveManager, and the counter goes back to 1. The HUD shows a
 * running total with 0 as the goal.
 */
using UnityEngine;

public class CompleteWaveInfinite : CompleteWave
{
    public int startLevel;

    private int level;

    public override void Init()
    {
        curNum = 1;
        level = startLevel;

        waveManager.UpdateLevel(level, startLevel);
        waveManager.Init();
        waveManager.WaveStart();

        MessageCenter.Instance().UpdateMissionState("Wave", curNum, 0);
    }

    public override void Passed()
    {
        // On the map named Map(11), a combined count of 25 records the achievement; the check runs
        // before curNum is incremented.
        if (Application.loadedLevelName == "Map(11)" && (curNum + level * waveNum == 25))
        {
            UIDatabaseScript.Complete25Wave();
        }

        curNum++;
    }

    private void LevelUp()
    {
        level++;

        waveManager.UpdateLevel(level, startLevel);
        waveManager.Init();
        waveManager.WaveStart();
    }

    public override void NextWave()
    {
        waveManager.NextWave();

        if(curNum > waveNum)
        {
            LevelUp();
            curNum = 1;
        }

        // With 5 waves per level, startLevel 0 and level 2, a curNum of 3 shows as 3 + 2*5 = 13.
        MessageCenter.Instance().UpdateMissionState("Wave", curNum + (level - startLevel) * waveNum, 0);
    }
}
