/*
 * Controls a mission icon whose introduction panel opens and closes on alternate OnHover messages.
 * Start hides the panel and then deactivates the icon's own object, so it stays hidden until it is
 * activated again.
 */
using UnityEngine;

public class SelectLevel_Mission_missionIconScript : MonoBehaviour 
{
    public Transform missionIntroduce;
    /// <summary>
    /// 0 means closed and 1 means open. An open panel is closed on the next hover even when
    /// completeMission is set.
    /// </summary>
    private int openMissionIntroduce;

    private bool completeMission;

    private int missionId;

    void init()
    {
        openMissionIntroduce = 0;

        // init dereferences missionIntroduce without a check, so the field must be assigned.
        missionIntroduce.gameObject.SetActiveRecursively(false);

        completeMission = false;

        this.gameObject.SetActiveRecursively(false);
    }

    void Start()
    {
        init();
    }


    void setCompleteMission()
    {

    }

    void setUncompletedMission()
    { 
        
    }

    void displayMissionIntroduce(bool judge)
    {
        // The null check lets hover toggling run without a panel assigned.
        if (missionIntroduce != null)
        {
            missionIntroduce.gameObject.SetActiveRecursively(judge);
        }
    }

    void OnHover()
    {
        if (openMissionIntroduce == 0 && completeMission == false)
        {
            displayMissionIntroduce(true);

            openMissionIntroduce = 1;
        }
        else if(openMissionIntroduce == 1)
        {
            displayMissionIntroduce(false);

            openMissionIntroduce = 0;
        }
    }

    void LateUpdate()
    {
        if (this.gameObject.active == true)
        {
            if (completeMission)
            {
                setCompleteMission();
            }
            else
            {
                setUncompletedMission();
            }
        }
    }

}
