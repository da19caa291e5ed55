/*
 * Moves projectiles forward each frame and checks what they crossed between the previous and
 * current position with a ray or sphere cast, then turns each hit into damage, sparks and decals.
 * Init must run after spawning to set the owner type, damage, direction and layer mask. Update
 * then steps UpdateTrajectory, casts over the stepped segment, and ends the projectile through
 * MessageCenter.DestroyBullet plus Destroy. StartBulletTime and EndBulletTime rescale the step
 * from the speed saved in Awake. BulletDamage carries a hit to Character.Attacked; Rocket replaces
 * the direct hit with area damage and a lifetime limit.
 */
using UnityEngine;

[System.Reflection.ObfuscationAttribute(Exclude = true)]
public class BulletDamage
{
    public string gunName;
    public Vector3 birthPoint;
    public float damage;
    public Vector3 hitPoint;
    public bool headShoot;
    /// <summary>
    /// head marks a head hit; Bullet sets it together with doubled damage.
    /// </summary>
    public BulletDamage(string gun, Vector3 birth, float amount,Vector3 point,bool head=false)
    {
        gunName = gun;
        birthPoint = birth;
        damage = amount;
        hitPoint = point;
        headShoot = head;
    }
}

[System.Reflection.ObfuscationAttribute(Exclude = true)]
public class Bullet : MonoBehaviour
{
    public enum Type
    {
        Player,
        Enemy
    }

	/// <summary>
	/// Distances in world units along the flight path: renderers turn on after 20, and a Bullet is
	/// removed after 1000.
	/// </summary>
	private const float DestroyDis = 1000f;
	private const float AppearDis = 20f;
    public float speed;
    
	public float lifeTime = 3f;

	public GameObject sparkPrefab;

    public GameObject bulletMark;

	protected Type bulletType;
	
    protected Vector3 birthPos;
	
    protected Vector3 lastPos;
	
    protected float birthTime;
	
    protected float damage;

    protected float orginSpeed;

    protected float timeScaleFactor;

    protected LayerMask mask;

	protected float flyDis;

	protected bool isRender;

	protected string gunName;

	/// <summary>
	/// Awake records the spawn position and time, and orginSpeed keeps the inspector speed. Bullet
	/// time therefore always scales from the original value, never from an already scaled one.
	/// </summary>
	void Awake()
	{
		lastPos = transform.position;
		birthPos = transform.position;
        birthTime = Time.time;
        orginSpeed = speed;
		flyDis = 0;
        timeScaleFactor = 1;
	}

	/// <summary>
	/// Renderers start hidden so the projectile isn't drawn at the muzzle; Update turns them on
	/// once flyDis passes AppearDis.
	/// </summary>
	void Start()
	{
		Renderer[] rens = GetComponentsInChildren<Renderer>();
		foreach(Renderer r in rens)
		{
			r.enabled = false;
		}
	}
	
    public virtual void Init(Type type, float attackForce, Vector3 dir, string name = "")
    {
        bulletType = type;
        damage = attackForce;
        transform.forward = dir;
		gunName = name;
		// A steep upward shot (forward.y above 0.5) leaves isRender false, so Update never reveals
		// its renderers.
		if(transform.forward.y > 0.5f)
		{
			isRender = false;
		}
		else
		{
			isRender = true;
		}

        // When the camera reports the crosshair on an Enemy-layer object, a player bullet's mask
        // is only the Enemy layer, so it passes through everything else. Otherwise the mask is
        // inverted: it hits every layer except the shooter's own, Ignore Raycast and Fence.
        // Camera.main must exist here.
        ShooterGameCamera cam = Camera.main.GetComponent<ShooterGameCamera>();
        bool isLockTarget = false;
        if (cam != null)
            isLockTarget = cam.IsLockTarget();
        if (isLockTarget && type == Type.Player)
        {
            damage += Player.baseAttack;
            mask = 1 << LayerMask.NameToLayer("Enemy");
        }
        else
        {
            if (type == Type.Player)
            {
                mask = 1 << LayerMask.NameToLayer("Player");
                damage += Player.baseAttack;
            }
            else
                mask = 1 << LayerMask.NameToLayer("Enemy");

            mask = mask | 1 << LayerMask.NameToLayer("Ignore Raycast");
            mask = mask | 1 << LayerMask.NameToLayer("Fence");
            mask = ~mask;
        }
    }

    protected virtual void UpdateTrajectory()
    {
        // Bullet time lowers both speed and timeScaleFactor, so the step shrinks by the square of
        // the scale: with a bulletTimeScale of 0.5 the bullet moves a quarter of its normal
        // distance per frame.
        Vector3 delta = Time.deltaTime * speed * transform.forward * timeScaleFactor;
        flyDis += delta.magnitude;
        transform.position += delta;
    }

    void Update()
    {
        UpdateTrajectory();
        //ray check
        Vector3 dir = transform.position - lastPos;
        float localDis = dir.magnitude;
        RaycastHit hit;
        if (Physics.Raycast(lastPos, dir, out hit, localDis, mask))
        {
            Character c = hit.transform.GetComponent<Character>();
            if (c != null)
            {
                c.Attacked(new BulletDamage(gunName, birthPos, damage, hit.point));
            }
            else
            {
                // A collider tagged Head that has no Character of its own damages the Character on
                // its hierarchy root at double damage (30 becomes 60) with headShoot set.
                if (hit.collider.tag == "Head")
                {
                    c = hit.transform.root.GetComponent<Character>();
                    if (c != null)
                    {
                        c.Attacked(new BulletDamage(gunName, birthPos, damage*2f, hit.point,true));
                    }
                }
                else
                {
                    // Any other surface gets a spark and, if a mark prefab is set, a decal turned
                    // against the surface normal and projected onto the struck object. Player
                    // bullets also send Attacked with the raw damage to receivers on that
                    // collider.
                    Instantiate(sparkPrefab, hit.point, Quaternion.identity);
                    if (bulletMark != null)
                    {
                        GameObject bm = Instantiate(bulletMark,
                            hit.point,
                            Quaternion.FromToRotation(Vector3.forward, -hit.normal)
                        )as GameObject;

                        BulletMarks bms = bm.GetComponent<BulletMarks>();
                        bms.GenerateDecal(hit.collider.gameObject);
                    }
                    if (bulletType == Type.Player)
                        hit.collider.SendMessage("Attacked", damage, SendMessageOptions.DontRequireReceiver);
                }
            }
            // Any hit unregisters and destroys the bullet, whatever was struck.
            MessageCenter.Instance().DestroyBullet(this);
            Destroy(gameObject);
        }
        // Updated after the cast so the next frame's segment starts where this one ended.
        lastPos = transform.position;

		if(flyDis > AppearDis && isRender)
		{
			Renderer[] rens = GetComponentsInChildren<Renderer>();
			foreach(Renderer r in rens)
			{
				r.enabled = true;
			}
			isRender = false;
		}

        //destroy distance
        if (flyDis > DestroyDis)
        {
            MessageCenter.Instance().DestroyBullet(this);
            Destroy(gameObject);
        }
    }

    public virtual void StartBulletTime()
    {
        // Derived from orginSpeed, so calling this twice does not compound the slowdown.
        speed = orginSpeed * Enemy.bulletTimeScale;
        timeScaleFactor = Enemy.bulletTimeScale;
    }

    public virtual void EndBulletTime()
    {
        speed = orginSpeed;
        timeScaleFactor = 1;
    }

    public virtual void Clear()
    {
        Destroy(gameObject);
    }
}

[System.Reflection.ObfuscationAttribute(Exclude = true)]
public class Rocket : Bullet
{
    /// <summary>
    /// Radius passed to PlayerGrenadeAttack when the rocket hits.
    /// </summary>
    public float range;

    void Start()
    {
    }

    /// <summary>
    /// Same setup as Bullet.Init, but with no lock-target branch and no Fence bit. Rockets always
    /// use the inverted mask, so they can hit Fence colliders.
    /// </summary>
    public override void Init(Type type, float attackForce, Vector3 dir,string name="")
    {
        bulletType = type;
        damage = attackForce;
        transform.forward = dir;
		gunName = name;
	
		if(transform.forward.y > 0.5f)
		{
			isRender = false;
		}
		else
		{
			isRender = true;
		}
	
        if (type == Type.Player)
        {
            mask = 1 << LayerMask.NameToLayer("Player");
            damage += Player.baseAttack;
        }
        else
            mask = 1 << LayerMask.NameToLayer("Enemy");

        mask = mask | 1 << LayerMask.NameToLayer("Ignore Raycast");
        mask = ~mask;
    }

    void Update()
    {
        UpdateTrajectory();
        //ray check
        Vector3 dir = transform.position - lastPos;
        float localDis = dir.magnitude;
        RaycastHit hit;
        // A sphere of radius 2 swept over this frame's segment lets a rocket hit near misses that
        // a thin ray would pass.
        if (Physics.SphereCast(lastPos, 2, dir, out hit, localDis, mask))
        {
            

			// Damage is an area attack centred on lastPos, the position before this frame's step,
			// rather than a hit on the struck collider.
			MessageCenter.Instance().PlayerGrenadeAttack(lastPos, range, damage,gunName);
			Instantiate(sparkPrefab, hit.point, Quaternion.identity);
			if (bulletMark != null)
			{
			    GameObject bm = Instantiate(bulletMark,
			                                hit.point,
			                                Quaternion.FromToRotation(Vector3.forward, -hit.normal)
			                                )as GameObject;
			    BulletMarks bms = bm.GetComponent<BulletMarks>();
			    bms.GenerateDecal(hit.collider.gameObject);
			}

			MessageCenter.Instance().DestroyBullet(this);
			Destroy(gameObject);
		}
	
		lastPos = transform.position;
		//destroy after lifetime
		if (Time.time * timeScaleFactor - birthTime * timeScaleFactor > lifeTime * timeScaleFactor)
		{
		    MessageCenter.Instance().DestroyBullet(this);
		    Destroy(gameObject);
		}
    }
}
