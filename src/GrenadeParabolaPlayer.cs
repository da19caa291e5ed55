/*
 * Flies a player-thrown grenade along the base class's parabola and explodes it on its first hit.
 * Each Update raycasts over the segment moved since the last frame, so a fast grenade cannot pass
 * through thin geometry between frames. Init must supply the throw type, direction and start
 * position before flight.
 */
using System;
using UnityEngine;

public class GrenadeParabolaPlayer : GrenadeParabola {

	protected override void Start ()
    {
        lastPos = transform.position;
        mask = 1 << LayerMask.NameToLayer("Player");
        mask |= 1 << LayerMask.NameToLayer("Ignore Raycast");
        // After the inversion the raycast hits every layer except Player and Ignore Raycast.
        mask = ~mask;
    }
	
	protected override void Update () {
        base.Update();

        Vector3 delta = transform.position - lastPos;
        float dist = delta.magnitude;

        RaycastHit rayHit;
        if (Physics.Raycast(lastPos, delta, out rayHit, dist, mask))
        {
            GameObject.Instantiate(explosionPrefab, transform.position, Quaternion.identity);
            // The blast is centred on lastPos, the start of the swept segment, not on the hit
            // point.
            MessageCenter.Instance().PlayerGrenadeAttack(lastPos, exploRange, exploDamage, String.Empty);
            Destroy(gameObject);
        }

        lastPos = transform.position;
	}

    public void Init(int throwType, Vector3 dir, Vector3 pos)
    {
        orginDir = dir;
        orginPos = pos;
        c = orginPos.y;

        // throwType selects the curve coefficients and speed; any other value leaves them
        // unchanged.
        switch(throwType)
        {
            case 0:
                a = -0.05f;
                b = 1.5f;
                speed = 30;
                break;
            case 1:
                a = -0.01f;
                b = 0.5f;
                speed = 50;
                break;
            case 2:
                a = -0.05f;
                b = 1.5f;
                speed = 25;
                break;
            default:
                break;
        }
    }
}
