/*
 * Tracks progress through a fixed number of waves. Awake finds the WaveManager object, and Start
 * reads its wave count. Init starts wave one and shows 1 of that count on the HUD. Passed moves
 * the counter on when a wave ends. NextWave marks the mission complete once the counter exceeds
 * the count, so for the last wave Passed must run before NextWave.
 */
using UnityEngine;
 
public class CompleteWave : Mission
{
    protected int curNum;
    protected int waveNum;

    protected WaveManager waveManager;

    void Awake()
    {
        GameObject wave = GameObject.Find("WaveManager");

        if (wave != null)
        {
            waveManager = wave.GetComponent<WaveManager>();
        }
    }

    void Start()
    {
        waveNum = waveManager.GetWaveNum();
    }


    public override void Init()
    {
        curNum = 1;
        completed = false;
        waveManager.Init();
        waveManager.WaveStart();
        MessageCenter.Instance().UpdateMissionState("Wave", curNum, waveNum);
    }

    public virtual void Passed()
    {
        if(completed)
        {
            return;
        }

        curNum++;

        // With 3 waves, the third Passed makes curNum 4, so the HUD is not updated; the following
        // NextWave sees 4 > 3 and completes the mission.
        if(curNum <= waveNum)
        {
            MessageCenter.Instance().UpdateMissionState("Wave", curNum, waveNum);
        }
    }

    public virtual void NextWave()
    {
        waveManager.NextWave();

        if(curNum > waveNum)
        {
            completed = true;
        }
    }

    public override void MyReset()
    {
        curNum = 1;
        completed = false;
        waveManager.Retry();
    }
}
