/*
 * Runs a suicide enemy that chases the player and explodes once within attackDistance, if the
 * player is alive. Blew calls Enemy.Dead directly, skipping this class's Dead, so a blast plays no
 * death clip or sound and does not call KillBlewMan. When shot to death, Dead plays a death clip
 * that holds its last frame, plays the sound and records the kill; Update then freezes the agent.
 * BlewAfterDeath performs the explosion and removal without the EnemyBlew notice. Bullet time
 * scales both clip speeds from their recorded base values.
 */
using UnityEngine;

public class BlewMan : Enemy {

    #region Animations
    public float runAnimationSpeed = 1.0f;
    public float deadAnimationSpeed = 1.0f;

    public AnimationClip runAnimation;
    public AnimationClip deadAnimation;
    #endregion Animations

    #region Effect
    public GameObject explosionPrefab;
    public Transform explosionPoint;
    #endregion Effect


    private float orginRunAnimationSpeed;
    private float orginDeadAnimationSpeed;

    private BloodEffect ptrBloodEffect;
    private SoundController ptrSoundController;

    protected override void Start()
    {
        base.Start();
        // SetupAimations is called here explicitly.
        SetupAimations();

        ptrBloodEffect = gameObject.GetComponent<BloodEffect>();
        ptrSoundController = gameObject.GetComponent<SoundController>();
    }

    protected override void SetupAimations()
    {
        animation.wrapMode = WrapMode.Loop;

        animation[runAnimation.name].speed = runAnimationSpeed;
        orginRunAnimationSpeed = runAnimationSpeed;

        animation[deadAnimation.name].speed = deadAnimationSpeed;
        // ClampForever holds the final pose of the death clip instead of looping it.
        animation[deadAnimation.name].wrapMode = WrapMode.ClampForever;
        orginDeadAnimationSpeed = deadAnimationSpeed;

        animation.Stop();
    }

    protected override bool Update()
    {
        if (isDead)
        {
            // A dead body freezes its agent and returns false.
            agent.updatePosition = false;
            agent.updateRotation = false;
            return false;
        }

        Vector3 disVec = MessageCenter.Instance().GetPlayerPos() - transform.position;
        float dis = disVec.magnitude;

        // There is no vision check, so it chases from the start. While the player is dead and
        // within attackDistance, it neither explodes nor moves.
        if (dis < attackDistance)
        {
            if(!MessageCenter.Instance().GetPlayer().IsDead())
            {
                Blew();
            }
        }
        else
        {
            // The destination is refreshed every frame to follow the player.
            agent.SetDestination(MessageCenter.Instance().GetPlayerPos());
            animation.CrossFade(runAnimation.name);
        }

        return true;
    }

    void Blew()
    {
        // This is Enemy.Dead: it sets isDead, removes colliders, reports the death, drops any item
        // and updates gun tallies.
        base.Dead();

        Camera.main.SendMessage("Shake");
        // EnemyBlew is sent only for a blast; death by damage does not send it.
        MessageCenter.Instance().EnemyBlew(this);

        // The explosion spawns at explosionPoint with no rotation, then the object is cleared and
        // destroyed.
        Instantiate(explosionPrefab, explosionPoint.position, Quaternion.identity);

        MessageCenter.Instance().ClearBody(this);
        Destroy(gameObject);
    }

    public override void Attacked(BulletDamage bd)
    {
        if (isDead)
        {
            return;
        }

        gunName = bd.gunName;
        isInVision = true;

        curHP -= bd.damage;
        if (curHP <= 0)
        {
            // A headshot is reported only when the hit kills.
            if (bd.headShoot)
            {
                MessageCenter.Instance().HeadShoot();
            }

            Dead();
        }

        if (ptrBloodEffect != null)
        {
            ptrBloodEffect.Spawn(bd.hitPoint);
        }
        //Sound of hit
        if (ptrSoundController != null)
        {
            ptrSoundController.Attacked();
        }

    }

    /// <summary>
    /// Same as the BulletDamage overload, except there is no headshot check and the blood spawns at
    /// the spine.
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
        }

        if (ptrBloodEffect != null)
        {
            ptrBloodEffect.Spawn(GetSpine().position);
        }
        //Sound of hit
        if (ptrSoundController != null)
        {
            ptrSoundController.Attacked();
        }
    }

    protected override void Dead()
    {
        base.Dead();
        animation.CrossFade(deadAnimation.name);
        if (ptrSoundController != null)
        {
            ptrSoundController.Dead();
        }

        UIDatabaseScript.KillBlewMan();
    }

    void BlewAfterDeath()
    {
        Camera.main.SendMessage("Shake");
        // Same camera shake, explosion and removal as Blew, but without calling Dead again or
        // sending EnemyBlew.
        Instantiate(explosionPrefab, explosionPoint.position, Quaternion.identity);

        MessageCenter.Instance().ClearBody(this);
        Destroy(gameObject);
    }

    public override void StartBulletTime()
    {
        base.StartBulletTime();

        animation[runAnimation.name].speed = orginRunAnimationSpeed * bulletTimeScale;
        animation[deadAnimation.name].speed = orginDeadAnimationSpeed * bulletTimeScale;
    }

    public override void EndBulletTime()
    {
        base.EndBulletTime();

        animation[runAnimation.name].speed = orginRunAnimationSpeed;
        animation[deadAnimation.name].speed = orginDeadAnimationSpeed;
    }
}
