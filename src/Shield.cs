/*
 * Shield pickup: a Player trigger grants the shield, disables the collider and starts the pickup
 * flying to the player.
 */
using UnityEngine;


public class Shield : Item
{
    protected override bool OnTriggerEnter(Collider other)
    {
        if (!base.OnTriggerEnter(other))
        {
            return false;
        }


        MessageCenter.Instance().GetShield();
        adsorption = true;
        collider.enabled = false;

        return true;
    }
}
