/*
 * Tracks a bullet-time energy meter from 0 to fullValue; EarnEnergy or SetCurAPRatio fill it, and
 * Update drains it while bullet time runs. TriggerBulletTime works only once the meter has reached
 * full, and the overlay objects and camera switch on half a second later through StartScheme.
 * Bullet time ends when the meter empties (EndBulletTime(false), then EndScheme after 0.5 s) or
 * through EndTriggerBulletTime, which shuts everything down at once. Each change is reported to
 * MessageCenter as a 0 to 1 ratio.
 */
using System.Collections;
using UnityEngine;

[System.Reflection.ObfuscationAttribute(Exclude = true)]
public class BulletTimeManager : MonoBehaviour {
    public float fullValue = 200.0f;
    public float lastTime = 5.0f;
    public GameObject timeLine;
    public GameObject timePlane;
    void Start()
    {
        if (timeLine != null)
            timeLine.active = false;
        if (timePlane != null)
            timePlane.active = false;
    }

    float curValue = 0.0f;
    bool isTriggering;
    bool canTrigger;

    void Update()
    {
        if (isTriggering)
        {
            // The meter drains at fullValue / lastTime per second, so a full meter always lasts
            // lastTime seconds: 200 / 5 drains 40 per second for 5 seconds.
            curValue -= Time.deltaTime * (fullValue / lastTime);
            if (curValue <= 0)
            {
                MessageCenter.Instance().EndBulletTime(false);
                curValue = 0;
                isTriggering = false;
                StartCoroutine(EndScheme());
            }

            MessageCenter.Instance().UpdateAP(curValue / fullValue);
        }
    }

    /// <summary>
    /// Sets the meter to a fraction of full (0.5 gives 100 of 200), then re-runs the threshold
    /// checks with zero energy.
    /// </summary>
    public void SetCurAPRatio(float ratio)
    {
        curValue = fullValue;
        curValue *= ratio;
        // Only a full meter, checked again by EarnEnergy, can trigger.
        canTrigger = false;
        EarnEnergy(0);
    }

    public void EarnEnergy(float energy)
    {
        // Energy earned while bullet time runs is discarded, not banked.
        if (isTriggering)
            return;

        curValue += energy;
        if (curValue >= fullValue)
        {
            // Excess energy is clamped away; reaching full is what arms TriggerBulletTime.
            curValue = fullValue;
            canTrigger = true;
            //enable trigger notice
            MessageCenter.Instance().ShowBulletTimeNotice(true);
        }
        else if (curValue < float.Epsilon)
        {
            // Anything below float.Epsilon counts as empty and hides the notice.
            MessageCenter.Instance().ShowBulletTimeNotice(false);
        }
        MessageCenter.Instance().UpdateAP(curValue / fullValue);
    }

    public void TriggerBulletTime()
    {
        if (canTrigger)
        {
            MessageCenter.Instance().StartBulletTime();
            canTrigger = false;
            isTriggering = true;
            //disable trigger notice
            MessageCenter.Instance().ShowBulletTimeNotice(false);
            StartCoroutine("StartScheme");
        }
    }

    public void EndTriggerBulletTime()
    {
        // Passes true where the natural end in Update passes false. The meter is zeroed and the
        // overlay and camera effect switch off immediately rather than after 0.5 s.
        MessageCenter.Instance().EndBulletTime(true);
        // A start still pending would switch overlay and camera on after this end.
        StopCoroutine("StartScheme");
        isTriggering = false;
        curValue = 0;
        if (timeLine != null)
            timeLine.active = false;
        if (timePlane != null)
            timePlane.active = false;
        Camera.main.SendMessage("EndBulletTime");
    }

    IEnumerator StartScheme()
    {
        yield return new WaitForSeconds(0.5f);
        if (timeLine != null)
            timeLine.active = true;
        if (timePlane != null)
            timePlane.active = true;
        Camera.main.SendMessage("StartBulletTime");
    }

    IEnumerator EndScheme()
    {
        yield return new WaitForSeconds(0.5f);
        if (timeLine != null)
            timeLine.active = false;
        if (timePlane != null)
            timePlane.active = false;
        Camera.main.SendMessage("EndBulletTime");
    }



}
