/*
 * Runs a ranged enemy each frame once the base Soldier update succeeds: inside attackDistance it
 * holds the navigation agent, turns toward the player and fires in bursts, and outside it, once
 * any attack animation ends, it runs the agent toward the player. Attack spawns a bullet aimed at
 * the player's spine and counts shots; after bulletNumber shots it resets reloadTimer, which
 * blocks firing until reloadInterval passes again.
 */
using UnityEngine;

public class GunSoldier : Soldier 
{
	public int bulletNumber;
	public float reloadInterval;
	public Transform bulletSpawnPoint;
	public GameObject muzzleFlash;
	public GameObject bulletPrefab;

	private int bulletShooted;
	private float reloadTimer;
	// Use this for initialization
	protected override void Start () 
	{
		base.Start();

		// Starting at the full interval lets the first burst begin as soon as the player comes
		// within range.
		reloadTimer = reloadInterval;

		muzzleFlash.active = false;
	}

	// Update is called once per frame
	protected override bool Update () 
	{
		if (!base.Update())
			return false;

		Vector3 posOfPlayer = MessageCenter.Instance().GetPlayerPos();
		Vector3 vecDir = posOfPlayer - transform.position;
		float distance=vecDir.magnitude;

		if (distance < attackDistance) 
		{
			// Holding the agent still lets this script turn the soldier itself while it stands and
			// shoots.
			agent.updatePosition = false;
			agent.updateRotation = false;
			
			intervalTimer += Time.deltaTime;
			// Both timers advance only while the player is in range, so time spent running does
			// not count toward reloading.
			reloadTimer += Time.deltaTime;

			int i = 0;
			
			if (reloadTimer > reloadInterval)
			{	
				muzzleFlash.active = true;
				
				i = Random.Range(0, attackAnimations.Length);
				attackAS = animation[attackAnimations[i].name];
				animation.CrossFade(attackAnimations[i].name, 0.1f);
				
				// With attackInterval 0.5, shots within a burst come more than half a second
				// apart.
				if (intervalTimer > attackInterval) 
				{
					
					Attack();
					intervalTimer = 0;
				}
				
				agent.updateRotation = false;
				// Zeroing the height difference keeps the turn in the horizontal plane.
				vecDir.y = 0;
				this.transform.rotation = Quaternion.Slerp(transform.rotation,
				                                           Quaternion.LookRotation(vecDir), Time.deltaTime*rotateSpeed);
			}
			else if (!attackAS.enabled)
			{
				muzzleFlash.active = false;
				
				animation.CrossFade(idleAnimations[i].name);
				
				agent.updateRotation = false;
				vecDir.y = 0;
				this.transform.rotation = Quaternion.Slerp(transform.rotation,
				                                           Quaternion.LookRotation(vecDir), Time.deltaTime*rotateSpeed);

				if (ptrSoundController != null)
				{
					ptrSoundController.StopAttack();
				}
			}

			
			
			
		}
		else if (!attackAS.enabled)
		{
			muzzleFlash.active = false;

			agent.updatePosition = true;
			agent.updateRotation = true;
			
			agent.SetDestination(posOfPlayer);
			animation.CrossFade(runAnimation.name);
			
				
			if (ptrSoundController != null)
			{
				ptrSoundController.StopAttack();
			}
		}
		
		return true;
	}
	
	protected override void Attack()
	{
		GameObject go = (GameObject)GameObject.Instantiate(bulletPrefab, bulletSpawnPoint.position, Quaternion.identity);
		Bullet b = go.GetComponent<Bullet>();

		Vector3 posOfPlayer= MessageCenter.Instance().GetPlayerSpinePos();

		Vector3 vecDir = posOfPlayer - bulletSpawnPoint.position;
		b.Init(Bullet.Type.Enemy, attackForce, vecDir, string.Empty);
		MessageCenter.Instance().CreateBullet(b);

		bulletShooted ++;
		// The counter resets once it reaches bulletNumber, so each burst fires bulletNumber
		// bullets before the reload.
		if (bulletShooted >= bulletNumber)
		{
			bulletShooted = 0;
			reloadTimer = 0;
		}
		if (ptrSoundController != null)
		{
			ptrSoundController.Attack();
		}
	}
	
	protected override void Dead()
	{
		base.Dead();

		muzzleFlash.active = false;
	}
}
