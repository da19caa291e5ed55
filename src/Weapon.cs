/*
 * Base weapon component that holds the magazine size, attack force, attack interval and reload
 * time set in the inspector, and tracks the current bullet count. Subclasses override the empty
 * virtual hooks for attacking, effects, reloading and equipping. ResetBullet refills the magazine
 * and reports the new count through MessageCenter.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{
	public enum WeaponType {
		Gun, Melee, Rocket, Gatling
	}

	public int bulletMaxNum = 30;
	public float attackForce;
	public float attackInterval;
	public float changeBulletTime;
    
	protected WeaponType weaponType;
	protected int curBulletNum;

	void Awake ()
	{
		// The weapon starts with a full magazine.
		curBulletNum = bulletMaxNum;
	}

	// Use this for initialization
	protected virtual void Start ()
	{
	}

	public void SetAttackForce (float attack)
	{
		// Zero, negative or tiny values are ignored, so the previous force stays.
		if (attack < float.Epsilon)
			return;
		attackForce = attack;
	}

	public WeaponType GetWeaponType ()
	{
		return weaponType;
	}

	public float GetAttackInterval ()
	{
		return attackInterval;
	}

	// Use for Player to Change bullet
	public void ResetBullet ()
	{
		curBulletNum = bulletMaxNum;
		MessageCenter.Instance ().UpdateBulletNum (curBulletNum);
	}

	public int GetBulletNum ()
	{
		return curBulletNum;
	}

	public int GetMaxBulletNum ()
	{
		return bulletMaxNum;
	}

	public virtual void SetWeaponType ()
	{
	}

	public virtual void StartAttackEffect ()
	{
	}

	public virtual void EndAttackEffect ()
	{
	}

	public virtual void EndAttackAudio ()
	{
	}

	public virtual void StartReloadBullet ()
	{
	}

	public virtual void EndReloadBullet ()
	{
	}

	public virtual void Attack ()
	{
	}

	public virtual void Equiped ()
	{
		// weapon is watched by player
	}

	public virtual Transform GetSpawnPoint ()
	{
		return null;
	}

	protected void Update ()
	{
		// While the time scale is zero, this object's audio is stopped every frame.
		if (Time.timeScale == 0 && audio != null)
			audio.Stop ();
	}
}
