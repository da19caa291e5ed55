/*
 * Runs a grenade-throwing soldier. It proceeds only when Soldier's Update returns true. In range,
 * it stops and turns toward the player, then plays a random attack clip once the cooldown has
 * elapsed and the player is within 5 degrees; out of range, it chases. Attack spawns an enemy
 * grenade at the hand and gives it a horizontal direction toward the player. Dead adds a
 * grenade-soldier kill count after the shared death handling.
 */
using UnityEngine;

//随身带有手雷的士兵，角色类
public class GrenadeSoldier : Soldier {


    public GameObject enemyGrenadePrefab;

    public GameObject grenadeInHand;

    protected override bool Update()
    {
        if (!base.Update())
        {
            return false;
        }

        Vector3 disVec = MessageCenter.Instance().GetPlayerPos() - transform.position;
        float dis = disVec.magnitude;

        if (dis < attackDistance)
        {
            // Within attackDistance, the agent stops so the manual turn below controls facing.
            agent.updatePosition = false;
            agent.updateRotation = false;

            Vector3 disVecXZ = disVec;
            disVecXZ.y = 0;
            Vector3 transVec = transform.forward;
            transVec.y = 0;
            float angle = Vector3.Angle(disVecXZ, transVec);

            intervalTimer += Time.deltaTime;
            if (intervalTimer > attackInterval && angle < 5)
            {
                // The drawn index also selects the idle clip below, so idleAnimations needs at
                // least as many entries.
                animIndex = Random.Range(0, attackAnimations.Length);
                attackAS = animation[attackAnimations[animIndex].name];
                animation.CrossFade(attackAnimations[animIndex].name, 0.1f);
                intervalTimer = 0;
            }
            else if (!attackAS.enabled)
            {
                animation.CrossFade(idleAnimations[animIndex].name);
                agent.updateRotation = false;
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(disVecXZ), Time.deltaTime * rotateSpeed);
            }
        }
        else if (!attackAS.enabled)
        {
            // The chase resumes only once any started attack clip has finished.
            agent.updatePosition = true;
            agent.updateRotation = true;
            agent.SetDestination(MessageCenter.Instance().GetPlayerPos());
            animation.CrossFade(runAnimation.name);
        }

        return true;
    }

    protected override void Attack()
    {
        GameObject go = Instantiate(enemyGrenadePrefab, grenadeInHand.transform.position, grenadeInHand.transform.rotation) as GameObject;
        //初始化手雷的方向
        GrenadeParabolaEnemy grenadePar = go.GetComponent<GrenadeParabolaEnemy>();

        Vector3 dir = MessageCenter.Instance().GetPlayerPos() - transform.position;
        // y is zeroed after normalizing, so the direction is shorter than 1 when heights differ.
        // For example, (0.6, 0.8, 0) becomes (0.6, 0, 0), with length 0.6.
        dir = dir.normalized;
        dir.y = 0;
        grenadePar.Init(dir, grenadeInHand.transform.position);
    } 

    protected override void Dead()
    {
        base.Dead();
        // Runs after base.Dead, so colliders are already removed and drops already spawned.
        UIDatabaseScript.KillGrenadeSoldier();
    }
}
