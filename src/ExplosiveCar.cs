/*
 * A car variant of Explosive that stays visible and solid after exploding, switching to the
 * explosived material instead of hiding. It keeps the spawned effect so that Reset can destroy it.
 */
using UnityEngine;

public class ExplosiveCar : Explosive
{
    public Material explosived;
    GameObject explo;
    Material orginMat;
    void Start()
    {
        // Captured before base.Start, whose Reset call assigns renderer.material from this field.
        orginMat = renderer.material;
        base.Start();
    }

    public override void Attacked(float damage)
    {
        if (!exploed)
        {
            isAttacked = true;
            renderer.material.color = attackedColor;
        }

        // Damage still lands after the explosion, but the exploed check below stops a second
        // explosion.
        curHP -= damage;
        attackedTime = Time.time;

        if (curHP <= 0.0f && !exploed)
        {
            MessageCenter.Instance().RemoveExplo(this);
            explo = Instantiate(explosionPrefab, transform.position, Quaternion.identity) as GameObject;
            MessageCenter.Instance().PlayerGrenadeAttack(transform.position, exploRange, exploDamage);
            renderer.material = explosived;

            exploed = true;
			UIDatabaseScript.CarDestroyed();
        }
    }

    public override void Reset()
    {
        exploed = false;
        isAttacked = false;
        curHP = HP;
        renderer.material = orginMat;
        renderer.material.color = orginColor;
        Destroy(explo);

        MessageCenter.Instance().AddExplo(this);

    }
}
