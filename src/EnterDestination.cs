/*
 * Completes once the player reaches a destination: Init shows the marker, and Update polls
 * HasEntered, hides the marker and latches the result. MyReset clears the latch, resets the
 * destination and hides it.
 */
using UnityEngine;

public class EnterDestination : Mission 
{
    public Destination ptrDest;

    bool entered;

    public override void Init()
    {
        ptrDest.gameObject.SetActiveRecursively(true);
    }

    void Update()
    {
        if(ptrDest.HasEntered() && !entered)
        {
            ptrDest.gameObject.SetActiveRecursively(false);
            completed = true;

            entered = true;
        }
    }

    public override void MyReset()
    {
        entered = false;
        completed = false;
        ptrDest.Reset();

        ptrDest.gameObject.SetActiveRecursively(false);
    }

}
