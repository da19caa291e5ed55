/*
 * Runs a melee soldier with a dash. When the player is out of attackRange and no attack is
 * playing, it enters a dash. The dash plays a pre-dash clip, then chases the player at boosted
 * agent speeds until the player is in range or dashTime runs out. It then plays a post-dash clip,
 * makes one attack, clears its dash flags and restores normal agent speeds. curTimeScale carries
 * bullet time into every agent speed the dash writes. Hits skip the flinch clip while dashing.
 */
using UnityEngine;

public class Axeman : CloseSoldier {

    #region Animations
    public float dashRange = 0;
    public AnimationClip preDashAnimation;
    public float preDashAnimationSpeed = 0;
    public AnimationClip dashAnimation;
    public float dashAnimationSpeed = 0;
    public AnimationClip postDashAnimation;
    public float postDashAnimationSpeed = 0;
    #endregion Animations

    protected bool dashing;
    protected bool enterDashRange;
    protected bool enterAttackRange;
    protected bool dashAttack;
    protected bool dashTimeUp;

    protected float orginSpeed;
    protected float orginAngularSpeed;
    protected float orginAcceleration;
    protected float dashSpeed;
    protected float dashAngularSpeed;
    protected float dashAcceleration;

    protected float curTimeScale;

    protected float dashTimer;
    protected float dashTime = 5.0f;

    protected override void Start()
    {
        base.Start();

        // The agent's Inspector speeds, read once, are the base for both normal and dash values.
        // For example, speed 3.5 gives a dashSpeed of 28, and acceleration is multiplied by 10.
        orginSpeed = agent.speed;
        orginAngularSpeed = agent.angularSpeed;
        orginAcceleration = agent.acceleration;
        dashSpeed = orginSpeed * 8;
        dashAngularSpeed = orginAngularSpeed * 5;
        dashAcceleration = orginAcceleration * 10;

        // Zeroed after base.Start, so the first attack in range waits a full attackInterval.
        intervalTimer = 0;

        curTimeScale = 1;
    }

    protected override void SetupAimations()
    {
        base.SetupAimations();
        
        // The dash loops for as long as the chase lasts. The pre- and post-dash clips are Once, so
        // their enabled flag turning false marks each phase's end.
        animation[dashAnimation.name].wrapMode = WrapMode.Loop;
        animation[dashAnimation.name].speed = dashAnimationSpeed;

        animation[preDashAnimation.name].wrapMode = WrapMode.Once;
        animation[preDashAnimation.name].speed = preDashAnimationSpeed;

        animation[postDashAnimation.name].wrapMode = WrapMode.Once;
        animation[postDashAnimation.name].speed = postDashAnimationSpeed;
    }

    protected override bool Update()
    {
        if (!isInVision)
        {
            // Outside vision it simply freezes; unlike Enemy.Update, there is no patrol here.
            agent.updatePosition = false;
            agent.updateRotation = false;
            return false;
        }
        
        //Dead and waiting for destroy
        if (isDead && clearBodyTime != -1)
        {
            agent.updatePosition = false;
            agent.updateRotation = false;
            // The body timer is scaled by timeScaleFactor, so at 0.2 in bullet time a
            // clearBodyTime of 3 s takes 15 s.
            clearBodyTimer += Time.deltaTime * timeScaleFactor;
            if (clearBodyTimer > clearBodyTime)
            {
                MessageCenter.Instance().ClearBody(this);
                Destroy(gameObject);
            }
            return false;
        }
        
        Vector3 disVec = MessageCenter.Instance().GetPlayerPos() - transform.position;
        float dis = disVec.magnitude;
        if (dashing)
        {
            // dashAttack keeps this exit branch active while the post-dash attack plays, even if
            // the player has moved back out of attackRange.
            if (dis < attackRange || dashTimeUp || dashAttack)
            {
                agent.updatePosition = false;
                agent.updateRotation = false;
                
                if (!enterAttackRange)
                {
                    // enterAttackRange latches so the post-dash clip starts only on the first exit
                    // frame.
                    animation.CrossFade(postDashAnimation.name);
                    enterAttackRange = true;
                }
                else if (!animation[postDashAnimation.name].enabled)
                {
                    //post dash attack
                    if (!dashAttack)
                    {
                        // This reuses the current animIndex instead of drawing a new one, and
                        // stores the state so the next frame can watch it finish.
                        attackAS = animation[attackAnimations[animIndex].name];
                        animation.CrossFade(attackAnimations[animIndex].name);
                        dashAttack = true;
                    }
                    else if (!attackAS.enabled)
                    {
                        //not dashing now
                        dashing = false;
                        // All flags and dashTimer are cleared so the next dash starts again from
                        // the pre-dash clip. Speeds are restored times curTimeScale, so ending a
                        // dash during bullet time stays slowed.
                        dashAttack = false;
                        dashTimeUp = false;
                        enterDashRange = false;
                        enterAttackRange = false;
                        dashTimer = 0.0f;
                        //revert physics
                        agent.speed = orginSpeed * curTimeScale;
                        agent.angularSpeed = orginAngularSpeed * curTimeScale;
                        agent.acceleration = orginAcceleration * curTimeScale;
                    }
                }

            }
            else
            {
                if (!enterDashRange)
                {
                    // enterDashRange latches so the pre-dash clip starts only once; the dash
                    // begins after it ends.
                    animation.CrossFade(preDashAnimation.name);
                    enterDashRange = true;
                }
                else if (!animation[preDashAnimation.name].enabled)
                {
                    //dash physics
                    agent.speed = dashSpeed * curTimeScale;
                    agent.angularSpeed = dashAngularSpeed * curTimeScale;
                    agent.acceleration = dashAcceleration * curTimeScale;

                    // This runs every frame of the dash, so the destination keeps following the
                    // player and the boosted speeds are rewritten with the current curTimeScale.
                    animation.CrossFade(dashAnimation.name);
                    agent.updatePosition = true;
                    agent.updateRotation = true;
                    agent.SetDestination(MessageCenter.Instance().GetPlayerPos());
                    //dash time up
                    dashTimer += Time.deltaTime;
                    // dashTimer adds plain Time.deltaTime without curTimeScale, so the 5 s limit
                    // is not stretched by bullet time.
                    if (dashTimer > dashTime)
                    {
                        dashTimeUp = true;
                        dashTimer = 0;
                    }
                }
            }
        }

        // This range check runs every frame, including frames where the dash block above just ran.
        if (dis < attackRange)
        {
            agent.updatePosition = false;
            agent.updateRotation = false;
            
            // Heights are flattened so the 5-degree check compares only horizontal directions.
            Vector3 disVecXZ = disVec;
            disVecXZ.y = 0;
            Vector3 transVec = transform.forward;
            transVec.y = 0;
            float angle = Vector3.Angle(disVecXZ, transVec);

            // The cooldown advances only while the player is in range.
            intervalTimer += Time.deltaTime;
            if (intervalTimer > attackInterval && angle < 5)
            {
                // The index is drawn over attackAnimations and also used on idleAnimations, so
                // that array must be at least as long.
                animIndex = Random.Range(0, attackAnimations.Length);
                attackAS = animation[attackAnimations[animIndex].name];
                animation.CrossFade(attackAnimations[animIndex].name, 0.1f);
                intervalTimer = 0;
            }
            else if (!attackAS.enabled)
            {
                animation.CrossFade(idleAnimations[animIndex].name);
                agent.updateRotation = false;
                // Zeroing y keeps the turn a pure yaw.
                disVec.y = 0;
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(disVec), Time.deltaTime * rotateSpeed);
            }
        }
        else if (!attackAS.enabled)
        {
            // A dash starts whenever the player is out of range and no attack clip is playing.
            dashing = true;
            agent.updatePosition = true;
            agent.updateRotation = true;
        }
        
        return true;
    
    }

    public override void StartBulletTime()
    {
        base.StartBulletTime();
        
        animation[dashAnimation.name].speed = dashAnimationSpeed * bulletTimeScale;
        animation[preDashAnimation.name].speed = preDashAnimationSpeed * bulletTimeScale;
        animation[postDashAnimation.name].speed = postDashAnimationSpeed * bulletTimeScale;
        
        // Stored here so agent speeds written later by the dash logic pick up the slowdown.
        curTimeScale = bulletTimeScale;
    }

    public override void EndBulletTime()
    {
        base.EndBulletTime();
        
        animation[dashAnimation.name].speed = dashAnimationSpeed;
        animation[preDashAnimation.name].speed = preDashAnimationSpeed;
        animation[postDashAnimation.name].speed = postDashAnimationSpeed;
        
        curTimeScale = 1;
    }
    
    public override void Attacked(BulletDamage bd)
    {
        // Hits after death do nothing.
        if (isDead)
        {
            return;
        }

        gunName = bd.gunName;
        // Any hit wakes it, even from outside vision.
        isInVision = true;
        
        curHP -= bd.damage;
        if (curHP <= 0)
        {
            if (bd.headShoot)
            {
                // A headshot is reported only when the hit kills.
                MessageCenter.Instance().HeadShoot();
            }
            
            Dead();
            return;
        }

        isAttacked = true;
        attackedTimer = 0;

        if (ptrBloodEffect != null)
        {
            ptrBloodEffect.Spawn(bd.hitPoint);
        }
        //Sound of hit
        if (ptrSoundController != null)
        {
            ptrSoundController.Attacked();
        }

        isInVision = true;

        // The flinch clip is skipped during a dash so it does not replace the dash animations.
        if (dashing)
        {
            return;
        }
        int index = Random.Range(0, attackedAnimations.Length);
        // Resetting time to 0 restarts the clip even if it is already playing.
        animation[attackedAnimations[index].name].time = 0;
        animation.CrossFade(attackedAnimations[index].name);
    }

    /// <summary>
    /// Same flow as the BulletDamage overload, except there is no headshot check and the blood
    /// spawns at the spine because no hit point is given.
    /// </summary>
    public override void Attacked(float damage, string name = "")
    {
        if (isDead)
        {
            return;
        }

        gunName = name;
        isInVision = true;

        curHP -= damage;
        if (curHP <= 0)
        {
            Dead();
            return;
        }

        isAttacked = true;
        attackedTimer = 0;

        if (ptrBloodEffect != null)
        {
            ptrBloodEffect.Spawn(GetSpine().position);
        }
        //Sound of hit
        if (ptrSoundController != null)
        {
            ptrSoundController.Attacked();
        }

        isInVision = true;

        if (dashing)
        {
            return;
        }
        int index = Random.Range(0, attackedAnimations.Length);
        animation[attackedAnimations[index].name].time = 0;
        animation.CrossFade(attackedAnimations[index].name);
    }
}
