/*
 * An Enemy type that drives legacy Animation clips for idle, run, attack, hit and death, and adds
 * death cleanup, hit stagger, patrol movement and bullet time scaling. Update returns true only
 * when the base Update allows it and the soldier is alive and not frozen in a stagger; otherwise
 * it returns false. Both Attacked overloads reduce HP and play a random hit reaction, blood and
 * sound, or call Dead on a lethal hit. Inspector clip speeds are copied into the orgin fields at
 * setup, so bullet time can scale them and restore them exactly.
 */
using UnityEngine;

public class Soldier : Enemy
{
    public float rotateSpeed;
    public AnimationClip[] attackAnimations;
    public AnimationClip[] attackedAnimations;
    public AnimationClip[] idleAnimations;
    public AnimationClip runAnimation;
    public AnimationClip[] deadAnimations;

    public bool standWhenAttacked;

    public float clearBodyTime = 5.0f;			//尸体清除时间

    public float attackAnimationSpeed = 1.0f;
    public float attackedAnimationSpeed = 1.0f;
    public float idleAnimationSpeed = 1.0f;
    public float runAnimationSpeed = 1.0f;
    public float deadAnimationSpeed = 1.0f;

    protected BloodEffect ptrBloodEffect;
    protected AnimationState attackAS;

    /// <summary>
    /// Speeds as they were at setup. Bullet time multiplies these rather than the current speeds,
    /// so repeated starts do not compound.
    /// </summary>
    protected float orginAttackAnimationSpeed;
    protected float orginAttackedAnimationSpeed;
    protected float orginIdleAnimationSpeed;
    protected float orginRunAnimationSpeed;
    protected float orginDeadAnimationSpeed;
    protected float orginRotateSpeed;

    protected float attackedTimer;
    protected int animIndex;
    protected float clearBodyTimer;

    protected SoundController ptrSoundController;

    protected override void Awake()
    {
        base.Awake();

        SetupAimations();

        orginRotateSpeed = rotateSpeed;
    }

    protected override void Start()
    {
        base.Start();

        ptrBloodEffect = gameObject.GetComponent<BloodEffect>();

        ptrSoundController = gameObject.GetComponent<SoundController>();
    }

    protected override bool Update()
    {
        if (!base.Update())
        {
            return false;
        }

        if (isDead)
        {
            // Stops the nav agent from moving or turning the body while the death clip holds its
            // last frame.
            agent.updatePosition = false;
            agent.updateRotation = false;

            // Scaled by timeScaleFactor, so bullet time also slows body removal. ClearBody is sent
            // before Destroy, while the object still exists.
            clearBodyTimer += Time.deltaTime * timeScaleFactor;
            if (clearBodyTimer > clearBodyTime)
            {
                MessageCenter.Instance().ClearBody(this);
                Destroy(gameObject);
            }

            return false;
        }
        else
        {
            // Soldiers set to stand freeze their agent and play idle for 0.5 seconds after each
            // hit, returning false on those frames. This timer is not scaled by timeScaleFactor.
            if (isAttacked && standWhenAttacked)
            {
                agent.updatePosition = false;
                agent.updateRotation = false;
                
                attackedTimer += Time.deltaTime;
                if (attackedTimer >= 0.5f)
                {
                    isAttacked = false;
                    attackedTimer = 0;
                }

                animation.CrossFade(idleAnimations[animIndex].name);

                return false;
            }
        }

        return true;
    }

    protected override void SetupAimations()
    {
        // Every clip loops unless it is overridden below.
        animation.wrapMode = WrapMode.Loop;

        foreach (AnimationClip c in attackedAnimations)
        {
            AnimationState state = animation[c.name];
            state.wrapMode = WrapMode.Once;
            // Hit reactions run additively on layer 1, limited to the spine's hierarchy, so they
            // play on top of the base idle or run clip instead of replacing it.
            state.layer = 1;
            state.AddMixingTransform(GetSpine());
            state.speed = attackedAnimationSpeed;
            state.blendMode = AnimationBlendMode.Additive;
        }

        orginAttackedAnimationSpeed = attackedAnimationSpeed;

        foreach (AnimationClip c in attackAnimations)
        {
            AnimationState state = animation[c.name];
            state.wrapMode = WrapMode.Once;
            state.speed = attackAnimationSpeed;
        }

        // At least one attack clip is required here, and idleAnimations[0] must exist below.
        attackAS = animation[attackAnimations[0].name];

        orginAttackAnimationSpeed = attackAnimationSpeed;

        foreach (AnimationClip c in idleAnimations)
        {
            AnimationState state = animation[c.name];
            state.speed = idleAnimationSpeed;
        }

        orginIdleAnimationSpeed = idleAnimationSpeed;

        animation[runAnimation.name].speed = runAnimationSpeed;

        orginRunAnimationSpeed = runAnimationSpeed;

        foreach (AnimationClip c in deadAnimations)
        {
            AnimationState state = animation[c.name];
            // ClampForever holds the last frame, so the body keeps its death pose until it is
            // removed.
            state.wrapMode = WrapMode.ClampForever;
            state.speed = deadAnimationSpeed;
        }

        orginDeadAnimationSpeed = deadAnimationSpeed;

        animation.Stop();

        animation.CrossFade(idleAnimations[0].name);
    }

    protected override void Patrol()
    {
        float dist = Vector3.Distance(transform.position, partolDest);
        // Within 1 unit of the patrol point the soldier idles for partolWaitInterval seconds, then
        // takes the next point and lets the agent move again.
        if (dist < 1.0f)
        {
            agent.updatePosition = false;
            agent.updateRotation = false;
            animation.CrossFade(idleAnimations[animIndex].name);
            
            partolWaitTimer += Time.deltaTime;
            if (partolWaitTimer > partolWaitInterval)
            {
                partolDest = ptrPartol.GetNextPoint();

                partolWaitTimer = 0;

                agent.updatePosition = true;
                agent.updateRotation = true;
            }
        }
        else
        {
            // SetDestination is sent on every frame while the soldier is travelling.
            agent.SetDestination(partolDest);
            animation.CrossFade(runAnimation.name);
        }
    }

    protected override void Attack()
    {
    }

    public override void Attacked(BulletDamage bd)
    {
        if (isDead)
        {
            return;
        }

        // Records the weapon name and sets isInVision, even for hits that turn out to be lethal.
        gunName = bd.gunName;
        isInVision = true;

        curHP -= bd.damage;
        if (curHP <= 0.0f)
        {
            // The head shot notice is sent only for a lethal hit, and before Dead runs.
            if (bd.headShoot)
            {
                MessageCenter.Instance().HeadShoot();
            }

            Dead();
            return;
        }
        
        // Integer Random.Range excludes the upper bound, so any hit clip can be picked. An empty
        // array would make the lookup below throw.
        int ii = Random.Range(0, attackedAnimations.Length);

        // 解决攻击动画瞬间完成的问题，设置时间轴为0从而播放完整的Attack动画
        animation[attackedAnimations[ii].name].time = 0.0f;
        animation.CrossFade(attackedAnimations[ii].name);

        isAttacked = true;

        attackedTimer = 0;

        if (ptrBloodEffect != null)
        {
            ptrBloodEffect.Spawn(bd.hitPoint);
        }

        // Plays the hit sound, then stops any attack sound.
        if (ptrSoundController != null)
        {
            ptrSoundController.Attacked();
        }

        if (ptrSoundController != null)
        {
            ptrSoundController.StopAttack();
        }
    }

    public override void Attacked(float damage, string name = "")
    {
        if (isDead)
        {
            return;
        }

        // Unlike the BulletDamage overload, there is no head shot check, and blood spawns at the
        // spine because no hit point is given.
        gunName = name;
        isInVision = true;

        curHP -= damage;
        if (curHP <= 0.0f)
        {
            Dead();
            return;
        }

        int ii = Random.Range(0, attackedAnimations.Length);

        // 解决攻击动画瞬间完成的问题，设置时间轴为0从而播放完整的Attack动画
        animation[attackedAnimations[ii].name].time = 0.0f;
        animation.CrossFade(attackedAnimations[ii].name);

        isAttacked = true;

        attackedTimer = 0;

        if (ptrBloodEffect != null)
        {
            ptrBloodEffect.Spawn(GetSpine().position);
        }

        if (ptrSoundController != null)
        {
            ptrSoundController.Attacked();
        }

        if (ptrSoundController != null)
        {
            ptrSoundController.StopAttack();
        }
    }

    protected override void Dead()
    {
        base.Dead();

        // One random death clip is chosen for each death.
        int ii = Random.Range(0, deadAnimations.Length);
        animation.CrossFade(deadAnimations[ii].name);

        if (ptrBloodEffect != null)
        {
            ptrBloodEffect.Dead(GetSpine().position);
        }

        if (ptrSoundController != null)
        {
            ptrSoundController.Dead();
        }
    }

    public override void StartBulletTime()
    {
        base.StartBulletTime();

        foreach (AnimationClip c in attackAnimations)
        {
            AnimationState state = animation[c.name];
            // For example, an original speed of 1.2 with a bulletTimeScale of 0.5 plays at 0.6.
            // rotateSpeed is scaled the same way below.
            state.speed = orginAttackAnimationSpeed * bulletTimeScale;
        }

        foreach (AnimationClip c in attackedAnimations)
        {
            AnimationState state = animation[c.name];
            state.speed = orginAttackedAnimationSpeed * bulletTimeScale;
        }

        animation[runAnimation.name].speed = orginRunAnimationSpeed * bulletTimeScale;

        foreach (AnimationClip c in idleAnimations)
        {
            AnimationState state = animation[c.name];
            state.speed = orginIdleAnimationSpeed * bulletTimeScale;
        }

        foreach (AnimationClip c in deadAnimations)
        {
            AnimationState state = animation[c.name];
            state.speed = orginDeadAnimationSpeed * bulletTimeScale;
        }

        rotateSpeed = orginRotateSpeed * bulletTimeScale;
    }

    public override void EndBulletTime()
    {
        // Restores the stored originals directly, so the result does not depend on the
        // bulletTimeScale that was used at the start.
        base.EndBulletTime();

        foreach (AnimationClip c in attackAnimations)
        {
            AnimationState state = animation[c.name];
            state.speed = orginAttackAnimationSpeed;
        }

        foreach (AnimationClip c in attackedAnimations)
        {
            AnimationState state = animation[c.name];
            state.speed = orginAttackedAnimationSpeed;
        }

        animation[runAnimation.name].speed = orginRunAnimationSpeed;

        foreach (AnimationClip c in idleAnimations)
        {
            AnimationState state = animation[c.name];
            state.speed = orginIdleAnimationSpeed;
        }

        foreach (AnimationClip c in deadAnimations)
        {
            AnimationState state = animation[c.name];
            state.speed = orginDeadAnimationSpeed;
        }

        rotateSpeed = orginRotateSpeed;
    }
}
