/*
 * Runs a melee soldier. It proceeds only when Soldier's Update returns true. In range, it stops
 * the agent, turns toward the player on the horizontal plane, and plays a random attack clip once
 * the cooldown has elapsed and the player is within 5 degrees. Otherwise it chases. Attack applies
 * the hit using attackRange and attackAngle, then plays a sound.
 */
using UnityEngine;

//近战士兵，角色类
public class CloseSoldier : Soldier {

    #region Animations
    //Melee attack
    public float attackRange = 0;
    public float attackAngle = 0;
    #endregion Animations

    protected override bool Update()
    {
        // A false result from the base means the soldier should not act this frame.
        if (!base.Update())
        {
            return false;
        }

        Vector3 disVec = MessageCenter.Instance().GetPlayerPos() - transform.position;
        float dis = disVec.magnitude;

        if (dis < attackDistance)
        {
            agent.updatePosition = false;
            // Within attackDistance, the agent stops so the manual turn below controls facing.
            agent.updateRotation = false;

            Vector3 disVecXZ = disVec;
            disVecXZ.y = 0;
            Vector3 transVec = transform.forward;
            transVec.y = 0;
            float angle = Vector3.Angle(disVecXZ, transVec);

            intervalTimer += Time.deltaTime;
            // For example, with attackInterval 1.5 and a timer at 2, an attack starts only when
            // the angle is below 5 degrees; otherwise the soldier keeps turning.
            if (intervalTimer > attackInterval && angle < 5)
            {
                // The random index picks from attackAnimations and idleAnimations; idleAnimations
                // must be as long.
                animIndex = Random.Range(0, attackAnimations.Length);
                attackAS = animation[attackAnimations[animIndex].name];
                animation.CrossFade(attackAnimations[animIndex].name, 0.1f);
                intervalTimer = 0;
            }
            else if (!attackAS.enabled)
            {
                animation.CrossFade(idleAnimations[animIndex].name);
                agent.updateRotation = false;
                // This turns toward the flattened direction, so the soldier never pitches up or
                // down.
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

    //break point between attack and move
    protected override void Attack()
    {
        // Reach and arc are attackRange and attackAngle, which are separate from attackDistance,
        // the range that triggers the swing. Both default to 0.
        MessageCenter.Instance().EnemyMeleeAttack(this, attackRange, attackAngle);
        if (ptrSoundController != null)
        {
            ptrSoundController.Attack();
        }
    }
}
