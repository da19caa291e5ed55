/*
 * A test harness that fires the selected weapon while Space is held, at most once per
 * attackInterval, and otherwise ends the weapon's attack effect and audio. OnGUI shows a button
 * for each weapon on the left and for each bullet prefab on the right. Pressing one switches the
 * active weapon object or sets that prefab as the current Gun's bulletPrefab. Start hides every
 * weapon except the first and gives any prefab that lacks a Bullet one with speed 200 and lifetime
 * 1.
 */
using UnityEngine;

public class TestBullet : MonoBehaviour {
	public Weapon[] weapons;

	public GameObject[] bulletPrefabs;

	private int curEquip;

	private int lastEquip;

	private float intervalTimer;

	private float attackInterval;

	private int curBulletIndex;

	// Use this for initialization
	void Start () {
		// equip init
		curEquip = 0;
		lastEquip = curEquip;
		attackInterval = weapons[curEquip].attackInterval;
		// The timer starts full, so the first Space press fires on the first frame that adds time.
		intervalTimer = attackInterval;

		for (int i = 0; i < weapons.Length; i++) {
			weapons[i].gameObject.SetActiveRecursively(false);
		}
		weapons[curEquip].gameObject.SetActiveRecursively(true);


		// bullet init
		for (int i = 0; i < bulletPrefabs.Length; i++) {
			if (bulletPrefabs[i].GetComponent<Bullet>() != null)
				continue;

			Bullet bullet = bulletPrefabs[i].AddComponent<Bullet>();
			bullet.speed = 200;
			bullet.lifeTime = 1;
		}
		curBulletIndex = 0;
		if (curBulletIndex < bulletPrefabs.Length && bulletPrefabs[curBulletIndex] != null) {
			weapons[curEquip].GetComponent<Gun>().bulletPrefab = bulletPrefabs[curBulletIndex];
		}
	}
	
	// Update is called once per frame
	void Update () {
		intervalTimer += Time.deltaTime;

		if (Input.GetKey(KeyCode.Space)) {
			if (intervalTimer > attackInterval) {
				weapons[curEquip].Attack();
				intervalTimer = 0;
			}

			// The effect is restarted on every frame the key is held, not only on frames that
			// fire.
			weapons[curEquip].StartAttackEffect();
		}
		else {
			weapons[curEquip].EndAttackAudio();
			weapons[curEquip].EndAttackEffect();
		}
	}

	void OnGUI () {
		for (int i = 0; i < weapons.Length; i++) {
			if (weapons[i] == null)
				continue;

			Rect rect = new Rect(10, 10 + 30*i, 100, 20);
			if (GUI.Button(rect, weapons[i].name)) {
				ChangeWeapon(i);
			}
		}

		for (int i = 0; i < bulletPrefabs.Length; i++) {
			if (bulletPrefabs[i] == null)
				continue;
			
			Rect rect = new Rect(Screen.width - 110, 10 + 30*i, 100, 20);
			if (GUI.Button(rect, "bullet " + (i+1))) {
				ChangeBullet(i);
			}
		}

	}

	void ChangeWeapon (int index) {
		curEquip = index;

		// Deactivating the old weapon before activating the new one keeps it shown when both
		// indices are the same.
		weapons[lastEquip].gameObject.SetActiveRecursively(false);
		weapons[curEquip].gameObject.SetActiveRecursively(true);
		lastEquip = curEquip;

		attackInterval = weapons[curEquip].attackInterval;
		// Refilling the timer lets the newly equipped weapon fire at once.
		intervalTimer = attackInterval;

		if (curBulletIndex < bulletPrefabs.Length && bulletPrefabs[curBulletIndex] != null) {
			weapons[curEquip].GetComponent<Gun>().bulletPrefab = bulletPrefabs[curBulletIndex];
		}
	}

	void ChangeBullet (int index) {
		if (bulletPrefabs[index] == null) {
			return;
		}
		
		curBulletIndex = index;
		
		// The chosen prefab is remembered in curBulletIndex so ChangeWeapon can apply it to the
		// next weapon.
		weapons[curEquip].GetComponent<Gun>().bulletPrefab = bulletPrefabs[curBulletIndex];
	}
}
