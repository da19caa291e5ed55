/*
 * Runs a melee enemy that chases the player with its NavMeshAgent, stops within attackDistance,
 * turns to face the player, and plays a one-shot attack clip when the cooldown and facing allow.
 * Start sets the clip speeds and records the base speeds. The bullet-time overrides scale from
 * those base values and later restore them. Both Attacked overloads end in the BulletDamage one,
 * which calls Dead at zero HP; Dead removes the body and destroys the object.
 */
using UnityEngine;

public class Armor : Enemy {

    #region Animations
    public float attackAnimationSpeed = 1.0f;
    public float runAnimationSpeed = 1.0f;
    public float rotateSpeed;

    public AnimationClip attackAnimation;
    public AnimationClip runAnimation;
    #endregion Animations

    protected AnimationState attackAS;

    /// <summary>
    /// These are the Inspector values captured at startup. Bullet time multiplies these, not the
    /// live speeds, so repeated StartBulletTime calls do not compound.
    /// </summary>
    protected float orginAttackAnimationSpeed;
    protected float orginRunAnimationSpeed;
    protected float orginRotateSpeed;

    protected override void Start()
    {
        base.Start();
        SetupAimations();
        orginRotateSpeed = rotateSpeed;
    }

    protected override void SetupAimations()
    {
        // Loop becomes the default for every clip, then the attack is set to Once. A Once clip
        // disables itself when it finishes, and Update reads attackAS.enabled to know a swing is
        // over.
        animation.wrapMode = WrapMode.Loop;

        attackAS = animation[attackAnimation.name];
        attackAS.wrapMode = WrapMode.Once;
        attackAS.speed = attackAnimationSpeed;
        orginAttackAnimationSpeed = attackAnimationSpeed;

        animation[runAnimation.name].speed = runAnimationSpeed;
        orginRunAnimationSpeed = runAnimationSpeed;

        // Nothing plays until Update chooses a clip.
        animation.Stop();
    }

    protected override bool Update()
    {
        Vector3 disVec = MessageCenter.Instance().GetPlayerPos() - transform.position;
        float dis = disVec.magnitude;

        intervalTimer += Time.deltaTime;

        if (dis < attackDistance)
        {
            // In range, the agent neither moves nor steers, so the Slerp below is the only thing
            // turning the body.
            agent.updatePosition = false;
            agent.updateRotation = false;

            float angle = Vector3.Angle(disVec, transform.forward);
            // Both conditions must hold: cooldown elapsed and player within 5 degrees of forward.
            // With attackInterval 2, a timer at 3 and an angle of 12, it turns instead of
            // attacking.
            if (intervalTimer > attackInterval && angle < 5)
            {
                animation.CrossFade(attackAnimation.name, 0.1f);
                intervalTimer = 0;
            }
            else if (!attackAS.enabled)
            {
                animation.Stop();
                agent.updateRotation = false;
                // The turn step scales with rotateSpeed, which bullet time reduces to a fifth at
                // the default scale.
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(disVec), Time.deltaTime * rotateSpeed);
            }
        }
        else if (!attackAS.enabled)
        {
            // Out of range, the chase resumes only once any started attack clip has finished.
            agent.updatePosition = true;
            agent.updateRotation = true;
            agent.SetDestination(MessageCenter.Instance().GetPlayerPos());
            animation.CrossFade(runAnimation.name);
        }

        return true;
    }

    // Called midway through the attack clip: hurts the player when in reach and still faced.
    protected override void Attack()
    {
        MessageCenter.Instance().EnemyMeleeAttack(this, attackDistance, 5);
    }

    public override void Attacked(BulletDamage bd)
    {
        // HP is not clamped; a kill is any value at or below zero.
        curHP -= bd.damage;

        if (curHP <= 0)
        {
            Dead();
        }
    }

    // Blasts and melee hurt it as bullets do.
    public override void Attacked(float damage, string name = "")
    {
        // With no hit point known, its own position fills both point arguments.
        Attacked(new BulletDamage(name, transform.position, damage, transform.position));
    }

    protected override void Dead()
    {
        base.Dead();
        MessageCenter.Instance().ClearBody(this);
        Destroy(gameObject);
    }

    public override void StartBulletTime()
    {
        base.StartBulletTime();

        // At the default scale of 0.2, an attack speed of 1.0 becomes 0.2.
        animation[attackAnimation.name].speed = orginAttackAnimationSpeed * bulletTimeScale;
        animation[runAnimation.name].speed = orginRunAnimationSpeed * bulletTimeScale;
        rotateSpeed = orginRotateSpeed * bulletTimeScale;
    }

    public override void EndBulletTime()
    {
        base.EndBulletTime();

        animation[attackAnimation.name].speed = orginAttackAnimationSpeed;
        animation[runAnimation.name].speed = orginRunAnimationSpeed;
        rotateSpeed = orginRotateSpeed;
    }
}
