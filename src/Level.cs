/*
 * Runs a level as a sequence of steps; each step is a set of missions that must all report
 * completion before the next step starts. When every mission is done, Update advances the step,
 * refreshes the HUD and initializes the next set. After the last step it plays the win sound and
 * runs the win camera and screen after a delay. LevelManager relays game events here, and they are
 * routed to mission components on this GameObject.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// One stage of a level: a hint key, localized for the HUD, and the missions that must all
/// complete.
/// </summary>
[Serializable]
public class Step
{
    public string hint;
    public Mission[] missions;
}

public class Level : MonoBehaviour
{
    public float lag;
    public Step[] steps;
    public SoundSource winSource;
    public SoundSource loseSource;

    List<Mission> listMissions;
    int stepIndex;
    bool levelComplete;

    public UILocalize localization;
    ShooterGameCamera camera;

    void Start()
    {
        camera = Camera.main.GetComponent<ShooterGameCamera>();

        stepIndex = 0;
        levelComplete = false;
        listMissions = new List<Mission>();

        UpdateMissionList();
    }

    /// <summary>
    /// Missions are initialized here only when OrginStart is false; otherwise MissionStart calls
    /// Init on them later.
    /// </summary>
    void UpdateMissionList()
    {
        listMissions.Clear();

        // stepIndex must be a valid index; an empty steps array throws here.
        Mission[] missions = steps[stepIndex].missions;

        for (int i = 0; i < missions.Length; i++)
        {
            if (!MessageCenter.Instance().OrginStart)
			{
				missions[i].Init();
			}
            listMissions.Add(missions[i]);
        }

        MessageCenter.Instance().ShowHint( localization.getValue( steps[stepIndex].hint));
    }

    public string GetHint()
    {
        return localization.getValue(steps[stepIndex].hint);
    }

    void Update()
    {
        if (levelComplete)
        {
            return;
        }

        for (int i = 0; i < listMissions.Count; i++)
        {
            if (listMissions[i].IsCompleted() == false)
            {
                return;
            }
        }

        //暂时步骤全部完成立马开启下一个步骤
        stepIndex++;
        // With three steps, finishing the third raises stepIndex to 3, which exceeds 2 and ends
        // the level.
        if (stepIndex > steps.Length - 1)
        {
            LevelComplete();
            levelComplete = true;
        }
        else
        {
            // 相应的UI界面刷新
            MessageCenter.Instance().ResetMissionState();
            UpdateMissionList();
        }
    }

    public void MyReset()
    {
        stepIndex = 0;
        levelComplete = false;

        // Resets every Mission component on this GameObject, not only those of the current step,
        // then rebuilds step one.
        Mission[] missions = gameObject.GetComponents<Mission>();

        for (int i = 0; i < missions.Length; i++)
        {
            missions[i].MyReset();
        }

        MessageCenter.Instance().ResetMissionState();
        UpdateMissionList();

        if (loseSource != null)
        {
            loseSource.Stop();
        }


    }


    protected void LevelComplete()
    {
        if (winSource != null)
        {
            winSource.Play();
        }

        MessageCenter.Instance().MissionComplete();
        StartCoroutine(GameComplete());

    }

    IEnumerator GameComplete()
    {
        // Waits lag seconds, switches the camera to win mode, then waits three more seconds before
        // the completion screen.
        yield return new WaitForSeconds(lag);
        camera.StartWinModeCamera();
        yield return new WaitForSeconds(3);
        MessageCenter.Instance().GameComplete();


    }

    public void LevelFailed()
    {
        // The level fails once: after a time-up "death" (KillEnemyInTime) the enemies can still
        // kill the player, which must not start the loss camera and screen over again.
        if (levelComplete)
        {
            return;
        }
        // Set before the sound and coroutine start, so this also stops Update from advancing
        // steps.
        levelComplete = true;

        if (loseSource != null)
        {
            loseSource.Play();
        }

        MessageCenter.Instance().MissionFailed();
        StartCoroutine(GameFailed());
    }

    IEnumerator GameFailed()
    {
        yield return new WaitForSeconds(lag);
        camera.StartLossModeCamera();
        yield return new WaitForSeconds(3);
        MessageCenter.Instance().GameFailed();
    }

    public virtual void TimeUp()
    {
        // Sends to every component on this GameObject; with Unity's default options an error is
        // logged if none has a MissionTimeUp method.
        gameObject.SendMessage("MissionTimeUp");
    }


    // Callback
    public void MissionStart()
    {
        for (int i = 0; i < listMissions.Count; i++)
        {
            listMissions[i].Init();
        }
    }

    public void RemoveTimeBomb()
    {
        RemoveTimeBomb missionRemoveBomb = gameObject.GetComponent<RemoveTimeBomb>();
        if (missionRemoveBomb != null)
        {
            missionRemoveBomb.Removed();
        }
    }

    public void EnemyKilled(Enemy emy)
    {
        // Every KillEnemyInTime on this object receives each kill and filters it by its own
        // target.
        KillEnemyInTime[] emyInTime = gameObject.GetComponents<KillEnemyInTime>();
        if (emyInTime != null)
        {
            foreach (KillEnemyInTime kEmy in emyInTime)
            {
                kEmy.Killed(emy);
            }
        }
    }

    public void WaveEnd()
    {
        // Only the first CompleteWave component, or subclass, on this object is notified.
        CompleteWave missionWave = gameObject.GetComponent<CompleteWave>();
        if (missionWave != null)
        {
            missionWave.Passed();
        }
    }

    public void NextWave()
    {
        CompleteWave missionWave = gameObject.GetComponent<CompleteWave>();
        if (missionWave != null)
        {
            missionWave.NextWave();
        }
    }
}
