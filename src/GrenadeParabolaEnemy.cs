/*
 * An enemy grenade that follows the arc set by Init and explodes on the first surface its
 * per-frame movement segment crosses.
 */
using UnityEngine;

public class GrenadeParabolaEnemy : GrenadeParabola
{
    protected override void Start()
    {
        lastPos = transform.position;

        mask = 1 << LayerMask.NameToLayer("Player");
        mask |= 1 << LayerMask.NameToLayer("Ignore Raycast");
        // The mask is inverted so the raycast hits every layer except Player and Ignore Raycast.
        mask = ~mask;
    }

    protected override void Update()
    {
        base.Update();

        Vector3 dir = transform.position - lastPos;
        float dist = dir.magnitude;

        RaycastHit hitinfo;
        if (Physics.Raycast(lastPos, dir, out hitinfo, dist, mask))
        {
            Instantiate(explosionPrefab, transform.position, Quaternion.identity);
            MessageCenter.Instance().EnemyGrenadeAttack(lastPos, exploRange, exploDamage);
            Destroy(gameObject);
        }
        lastPos = transform.position;
    }

    public void Init(Vector3 dir, Vector3 pos)
    {
        orginDir = dir;
        orginPos = pos;
        c = orginPos.y;
        // With these values the height peaks 11.25 above the start at x = 15 and returns to the
        // start height at x = 30, which takes one second at speed 30.
        a = -0.05f;
        b = 1.5f;
        speed = 30.0f;
    }
}
