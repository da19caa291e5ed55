/*
 * A destructible object that flashes attackedColor when it takes damage and explodes once when its
 * HP reaches zero. On the lethal hit it spawns the effect, deals area damage through
 * MessageCenter, hides every child renderer and disables its collider. Reset restores it and
 * re-registers it with MessageCenter, and Start calls Reset.
 */
using UnityEngine;

public class Explosive : MonoBehaviour
{
    public float HP;
    public float exploRange = 2.0f;
    public float exploDamage = 10.0f;
    public GameObject explosionPrefab;
    public Color attackedColor;
    public float lastTime = 1.0f;

    protected float curHP;
    protected Color orginColor;
    protected bool isAttacked;
    protected float attackedTime;
    protected bool exploed;

    protected void Start()
    {
        // The color is cached before Reset runs, because Reset writes this value back to the
        // material.
        orginColor = renderer.material.color;
        Reset();
    }

    protected void Update()
    {
        // Restores the color lastTime seconds after the latest hit, and each new hit restarts that
        // wait.
        if (isAttacked && Time.time - attackedTime > lastTime)
        {
            renderer.material.color = orginColor;
            isAttacked = false;
        }
    }

    public virtual void Attacked(float damage)
    {
        isAttacked = true;
        curHP -= damage;
        renderer.material.color = attackedColor;
        attackedTime = Time.time;

        if (curHP <= 0.0f && !exploed)
        {
            MessageCenter.Instance().RemoveExplo(this);
            Instantiate(explosionPrefab, transform.position, Quaternion.identity);
            MessageCenter.Instance().PlayerGrenadeAttack(transform.position, exploRange, exploDamage);

            DrawObj(false);

            collider.enabled = false;
            exploed = true;
			UIDatabaseScript.BarrelExploed();
			
        }
    }

    protected void DrawObj(bool flag)
    {
        Renderer[] rs = gameObject.GetComponentsInChildren<Renderer>();
        foreach (Renderer r in rs)
        {
            r.enabled = flag;
        }
    }

    public virtual void Reset()
    {
        DrawObj(true);
        collider.enabled = true;

        exploed = false;
        isAttacked = false;
        curHP = HP;
        renderer.material.color = orginColor;

        MessageCenter.Instance().AddExplo(this);
    }
}
