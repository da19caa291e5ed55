/*
 * Base for characters, holding max and current HP, the dead flag and a cached spine bone. Its
 * virtual hooks are empty, and subclasses override them for setup, per-frame logic, attacks,
 * damage, death and bullet time. Update returns a bool so an override can stop when its base
 * returns false.
 */
using UnityEngine;

//所有人物--角色类
public class Character : MonoBehaviour {

    public string name;
    public float HP;
    

    public float hpUIHeight = 12.5f;

    protected bool isDead;
    protected float curHP;
    protected Transform spine;

    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
    }

    protected virtual void SetupAimations()
    {
    }

    protected virtual void UpdateAnimation()
    {
    }

    protected virtual bool Update()
    {
        return true;
    }

    protected virtual void Attack()
    {
    }

    public virtual void Attacked(BulletDamage bd)
    {
    }

    public virtual void Attacked(float damage, string name = "")
    {
    }

    protected virtual void Dead()
    {
    }

    public virtual void Clear()
    {
        Destroy(gameObject);
    }


    public bool IsDead()
    {
        return isDead;
    }

    public virtual void StartBulletTime()
    {
    }

    public virtual void EndBulletTime()
    {
    }

    public float GetCurHpRatio()
    {
        // This is float division. With curHP 30 and HP 120 it gives 0.25. It can go negative
        // because damage is not clamped, and HP 0 yields infinity or NaN.
        return curHP / HP;
    }


    //Get chain Bip01 Spine1
    public Transform GetSpine()
    {
        // The bone is cached after the first successful lookup. On failure it logs, returns null,
        // and searches again on the next call.
        if (spine == null)
        {
            spine = transform.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1");

            if (spine == null)
            {
                Debug.LogError(gameObject.name + " find spine error!");
            }
        }

        return spine;
    }
}
