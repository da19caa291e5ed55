/*
 * A Gun that cycles its muzzles: each shot leaves from the next spawnPoints entry, while
 * GetSpawnPoint reports spawnPointCenter.
 */
using UnityEngine;

public class HeavyGun : Gun {
	public Transform[] spawnPoints;

	public Transform spawnPointCenter;

	private int pointIndex;

	// Use this for initialization
	protected override void Start () {
		base.Start();
	}

	public override void SetWeaponType () {
		weaponType = WeaponType.Gatling;
	}

	protected override void InitBullet () {
		GameObject go = Instantiate(bulletPrefab, spawnPoints[pointIndex].position, Quaternion.identity) as GameObject;
		Bullet bullet = go.GetComponent<Bullet>();
		
		Vector3 dir = Vector3.zero;
		if (testMode) {
			dir = -spawnPoints[pointIndex].right;
		}
		else {
			dir = ShooterGameCamera.aimTarget.position - spawnPoints[pointIndex].position;
		}

		bullet.Init(Bullet.Type.Player, attackForce, dir, name);

		// With three muzzles the index runs 0, 1, 2, 0, 1 and so on.
		pointIndex++;
		if (pointIndex > spawnPoints.Length-1) 
			pointIndex = 0;
	}

	public override Transform GetSpawnPoint () {
		return spawnPointCenter;
	}
}
