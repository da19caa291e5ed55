/*
 * Completes when the level timer runs out. Init and MyReset restart the timer, and the
 * MissionTimeUp message from Level marks success and stops it.
 */
using UnityEngine;

public class SurviveInTime : Mission
{
    public int seconds;

    public override void Init()
    {
        MyReset();
    }

    public override void MyReset()
    {
        completed = false;
        MessageCenter.Instance().InitTimer(seconds);

    }

    void MissionTimeUp()
    {
        completed = true;       //任务计时结束了则玩家任务完成
        MessageCenter.Instance().StopTimer();
    }

}
