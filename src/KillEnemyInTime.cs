using UnityEngine;

public class KillEnemyInTime : Mission
{
    public Enemy target;
    public int num;
    public int seconds;

    int curNum;

    public override void Init()
    {
        MyReset();
    }

    public void Killed(Enemy emy)
    {
        // A null target accepts any enemy. Enemies are matched by object name, so clone names must
        // match the target's name.
        if (target != null && emy.name != target.name || completed)
        {
            return;
        }
            
        curNum++;

        string targetName;
        if (target == null)
        {
            targetName = "None";
        }
        else
        {
            targetName = target.name;
        }
        
        MessageCenter.Instance().UpdateMissionState( targetName, curNum, num);

        // Equality is exact; kills after completion return early above, so the count stops at num.
        if (curNum == num)
        {
            // seconds set to 0 means the mission has no time limit and no timer is started or
            // stopped.
            if(seconds != 0)
            {
                MessageCenter.Instance().StopTimer();
            }
            completed = true;
        }
    }

    public override void MyReset()
    {
        curNum = 0;
        string targetName;
        if (target == null)
        {
            targetName = "None";
        }
        else
        {
            targetName = target.name;
        }

        MessageCenter.Instance().UpdateMissionState(targetName, curNum, num);
        completed = false;

        if(seconds != 0)
        {
            MessageCenter.Instance().InitTimer(seconds);
        } 
    }

    /// <summary>
    /// Running out of time counts as the player's death rather than a direct failure. The level's
    /// time-up reaches every mission on it, so only a timed mission still open dies of it.
    /// </summary>
    void MissionTimeUp()
    {
        if (seconds != 0 && !completed)
        {
            MessageCenter.Instance().PlayerDeath();
        }
    }
}
