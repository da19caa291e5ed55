/*
 * Restarts a pooled notice that shows the number as plain text, using the base Notice movement and
 * fades.
 */
using UnityEngine;

public class HPGotNotice : Notice
{
    public override void Init(int num, ShooterGameCamera camera)
    {
        curDis = 0;
        state = State.Start;
        label.text = string.Empty + num;
        ptrCamera = camera;
    }
}
