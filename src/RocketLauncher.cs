using UnityEngine;

public class RocketLauncher : Weapon {
	public GameObject rocketPrefab;
	public GameObject rocketOnWeapon; // The simple rocket on weapon model	
	public Transform spawnPoint;
	private SoundSource ptrSS;
	private float lastAttackTime; // The time of last attack	

	void Start ()
	{
		ptrSS = gameObject.GetComponent< SoundSource > ();
	}

	public override void SetWeaponType ()
	{
		weaponType = Weapon.WeaponType.Rocket;
	}

	public override void StartAttackEffect ()
	{
		if (rocketOnWeapon != null)
			rocketOnWeapon.active = false;
		// Only restart the firing sound when the object's audio has finished, so rapid attacks do
		// not cut it off.
		if (ptrSS != null && !gameObject.audio.isPlaying) // The audio is over when the last beginning Attack
			ptrSS.Play ();
	}

	public override void EndAttackEffect ()
	{
		if (rocketOnWeapon != null)
			rocketOnWeapon.active = true;
		if (ptrSS != null)
			ptrSS.Stop ();
	}

	// Change bullet when the weapon is equiped without bullets
	public override void Equiped ()
	{
		if (curBulletNum <= 0)
			MessageCenter.Instance ().ChangeBullet (); // 换子弹
	}

	public override void Attack ()
	{
		// 避免一次发射过多的火箭(AnimationListener会反复调用~导致gameObject被销毁之后还有animation调用)

		if (Time.time <= lastAttackTime + attackInterval)
			return;

		InitRocket ();
		lastAttackTime = Time.time;
		
		curBulletNum--;
		MessageCenter.Instance ().UpdateBulletNum (curBulletNum);
		// Reload is requested as soon as the last rocket leaves, not on the next trigger pull.
		if (curBulletNum <= 0)
			MessageCenter.Instance ().ChangeBullet (); // 换子弹
	}

	// Init the Rocket instance
	void InitRocket ()
	{
		GameObject p = Instantiate (rocketPrefab, spawnPoint.position, Quaternion.identity) as GameObject;
		Bullet bullet = p.GetComponent< Bullet > ();
		// The rocket flies toward the shared camera aim target, not along the spawn point's
		// forward axis.
		Vector3 dir = ShooterGameCamera.aimTarget.position - spawnPoint.position;
		bullet.Init (Bullet.Type.Player, attackForce, dir, gameObject.name);
	}

	public override Transform GetSpawnPoint ()
	{
		return spawnPoint;
	}
	
}
