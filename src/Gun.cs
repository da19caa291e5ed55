/*
 * A firearm: Attack fires one Bullet from the spawn point toward the camera's aim target, lowers
 * curBulletNum, reports the new count to MessageCenter and asks for a bullet change once it
 * reaches zero. The Start/End effect and audio overrides toggle the muzzle flash, shell emission
 * and sound sources, and skip any source left unassigned. testMode fires along the spawn point's
 * negative right axis and spends no ammo.
 */
using UnityEngine;

public class Gun : Weapon {
	public float bulletShellRate = 0;

	public GameObject bulletPrefab;
	public GameObject muzzleFlash;

	public Transform spawnPoint;

	public Transform plane;

	public ParticleSystem bulletShell;

	public bool testMode = false;

	public SoundSource fireSource;

	public SoundSource startReloadBulletSource;

	public SoundSource endReloadBulletSource;

	/// <summary>
	/// Static, so every Gun shares it: only the first Gun that starts with a plane assigned
	/// reparents that plane to its root.
	/// </summary>
	private static bool attachPlane = false;

	// Use this for initialization
	protected override void Start () {
		muzzleFlash.active = false;

		if (bulletShell != null) {
			bulletShell.emissionRate = bulletShellRate;
		}

		if (!attachPlane && plane != null) {
			plane.parent = transform.root;
			plane.localPosition = new Vector3(0, 0, 0);
			plane.localRotation = Quaternion.identity;

			attachPlane = true;
		}
	}

	public override void SetWeaponType () {
		weaponType = WeaponType.Gun;
	}

	public override void StartAttackEffect () {
		muzzleFlash.active = true;

		if (bulletShell != null) {
			bulletShell.enableEmission = true;
		}

		if (fireSource != null) {
			fireSource.Play();
		}
	}

	public override void EndAttackEffect () {
		muzzleFlash.active = false;

		if (bulletShell != null) {
			bulletShell.enableEmission = false;
		}
	}

	public override void EndAttackAudio () {
		if (fireSource != null) {
			fireSource.Stop();
		}
	}

	public override void StartReloadBullet () {
		if (startReloadBulletSource != null) {
			startReloadBulletSource.Play();
		}
	}

	public override void EndReloadBullet () {
		if (endReloadBulletSource != null) {
			endReloadBulletSource.Play();
		}
	}

	public override void Equiped () {
		muzzleFlash.active = false;

		if (curBulletNum <= 0)
			MessageCenter.Instance().ChangeBullet();
	}

	public override void Attack () {
		InitBullet();

		// In testMode the bullet has already been fired, but the count and HUD stay unchanged.
		if (testMode)
			return;
	
		curBulletNum--;
		MessageCenter.Instance().UpdateBulletNum(curBulletNum);

		if (curBulletNum <= 0)
			MessageCenter.Instance().ChangeBullet();
	}

	protected virtual void InitBullet () {
		GameObject go = Instantiate(bulletPrefab, spawnPoint.position, Quaternion.identity) as GameObject;
		Bullet bullet = go.GetComponent<Bullet>();

		Vector3 dir = Vector3.zero;
		if (testMode) {
			dir = -spawnPoint.right;
		}
		else {
			// The direction runs from the muzzle to the aim target, so shots converge where the
			// camera aims.
			dir = ShooterGameCamera.aimTarget.position - spawnPoint.position;
		}

		bullet.Init(Bullet.Type.Player, attackForce, dir, name);
	}

	public override Transform GetSpawnPoint () {
		return spawnPoint;
	}
}
