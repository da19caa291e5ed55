/*
 * Sets a flag when a Player-tagged collider stays in its trigger and keeps it until Reset. While
 * enabled, its transform is registered with MessageCenter as a notice point.
 */
using UnityEngine;

public class Destination : MonoBehaviour
{
    bool entered = false;
    void OnTriggerStay(Collider other)
    {
        if (other.tag != "Player")
            return;

        entered = true;
    }

    public bool HasEntered()
    {
        return entered;
    }

    public void Reset()
    {
        entered = false;
    }

    void OnEnable()
    {
        MessageCenter.Instance().AddNoticePoint(transform);
    }

    void OnDisable()
    {
        MessageCenter.Instance().RemoveNoticePoint(transform);
    }
}
