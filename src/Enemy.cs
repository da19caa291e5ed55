/*
 * Shared enemy base. Awake caches the NavMeshAgent and its speeds, and Start fills HP, the attack
 * timer and the drop component. Update keeps the enemy idle until EnterVision or something else
 * sets isInVision: it patrols if SetPatrol gave a route, otherwise it freezes the agent. It
 * returns false so subclass logic stops. Dead removes colliders, notifies MessageCenter, drops an
 * item and records kills by gun. Bullet time scales agent speeds and timeScaleFactor by a shared
 * static factor.
 */
using UnityEngine;

//所有敌人角色基类
public class Enemy : Character
{

    #region AttackSetting
    public float attackForce;
    public float attackInterval;
    public float attackDistance;

    /// <summary>
    /// Static, so one value applies to every enemy.
    /// </summary>
    public static float bulletTimeScale = 0.2f;

    public float energy = 20;

    #endregion AttackSetting

    protected float intervalTimer;
    protected NavMeshAgent agent;
    protected float orginAgentSpeed;
    protected float orginAgentAngularSpeed;
    //for other state except idle
    protected bool isAttacked;
    protected bool isInVision;
    //Should drop item when dead
    protected DropItem ptrDropItem;

    //time scale factor
    protected float timeScaleFactor;

    //cached gun name
    protected string gunName;

    //patrol
    protected bool isPartoling;
    protected SpawnPointPatrol ptrPartol;
    protected Vector3 partolDest;
    protected float partolWaitTimer;
    protected float partolWaitInterval;

    //cache components
    protected override void Awake()
    {
        agent = gameObject.GetComponent<NavMeshAgent>();
        orginAgentSpeed = agent.speed;
        orginAgentAngularSpeed = agent.angularSpeed;

        // 1 means normal speed; bullet time sets it to bulletTimeScale.
        timeScaleFactor = 1;
    }

    protected override void Start()
    {
        curHP = HP;
        // Starting at attackInterval lets the first attack happen as soon as the facing check
        // passes.
        intervalTimer = attackInterval;
        //Should drop item when dead
        ptrDropItem = gameObject.GetComponent<DropItem>();
    }

    protected override void SetupAimations()
    {
    }

    protected override void UpdateAnimation()
    {
    }

    protected override bool Update()
    {
        //在视线内或遭遇攻击前不行动
        if (!isInVision)
        {
            if (ptrPartol != null && isPartoling)
            {
                // Patrol is empty here, so a patrol route has no effect unless a subclass
                // overrides it.
                Patrol();
            }
            else
            {
                agent.updatePosition = false;
                agent.updateRotation = false;
            }
            return false;
        }

        return true;
    }

    protected virtual void Patrol()
    {
    }


    protected override void Dead()
    {
        isDead = true;

        //Remove all colliders
        Collider[] colliders = gameObject.GetComponentsInChildren<Collider>();
        // Only the Collider components are destroyed, not their objects, so the body stays visible
        // but no longer blocks or receives hits. Unity applies Destroy after the current update.
        foreach (Collider other in colliders)
        {
            Destroy(other);
        }

        //Stratagem mode
        MessageCenter.Instance().EnemyDeath(this);

        if (ptrDropItem != null)
        {
            ptrDropItem.Drop();
        }

        // The names match spawned gun objects, including the Clone suffix. Any other gun name
        // records no kill.
        if (gunName == "HandGun(Clone)")
        {
            UIDatabaseScript.MarkVIIKillEnemy();
        }
        if (gunName == "Gatling(Clone)")
        {
            UIDatabaseScript.M134KillEnemy();
        }
        if (gunName == "RGP(Clone)")
        {
            UIDatabaseScript.RPGKillEnemy();
        }
    }

    //子弹时间
    public override void StartBulletTime()
    {
        // At the default 0.2, an agent speed of 3.5 becomes 0.7.
        agent.speed = orginAgentSpeed * bulletTimeScale;
        agent.angularSpeed = orginAgentAngularSpeed * bulletTimeScale;

        timeScaleFactor = bulletTimeScale;
    }

    public override void EndBulletTime()
    {
        agent.speed = orginAgentSpeed;
        agent.angularSpeed = orginAgentAngularSpeed;

        timeScaleFactor = 1;
    }

    //进入Player视野，单位开始行动
    public void EnterVision()
    {
        isInVision = true;
    }

    public void SetPatrol(SpawnPointPatrol ptr)
    {
        isPartoling = true;
        ptrPartol = ptr;
        // The first destination and wait time are fetched from the route at once.
        partolDest = ptrPartol.GetNextPoint();
        partolWaitInterval = ptrPartol.GetWaitTime();
    }
}
