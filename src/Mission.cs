/*
 * Base class for level goals; Level polls IsCompleted and calls Init and MyReset.
 */
using UnityEngine;

public class Mission : MonoBehaviour
{
    protected bool completed;
    public bool IsCompleted()
    {
        return completed;
    }

    public virtual void Init()
    {

    }

    public virtual void MyReset()
    {

    }
}
