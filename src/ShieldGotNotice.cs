/*
 * Restarts a pooled notice with the base Notice movement and fades, and leaves its label text
 * unchanged.
 */
using UnityEngine;

public class ShieldGotNotice : Notice
{
    public override void Init(ShooterGameCamera camera)
    {
        curDis = 0;
        state = State.Start;
        ptrCamera = camera;
    }
}
