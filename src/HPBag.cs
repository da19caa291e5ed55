/*
 * Health pickup: a Player trigger grants health, then disables the collider so it fires only once
 * while the pickup flies to the player.
 */
using UnityEngine;


public class HPBag : Item
{
    protected override bool OnTriggerEnter(Collider other)
    {
        if (!base.OnTriggerEnter(other))
        {
            return false;
        }

        MessageCenter.Instance().GetHPBag();
        adsorption = true;
        collider.enabled = false;

        return true;
    }
}
