/*
 * A close-range weapon: Attack passes range, angle and force to MessageCenter.PlayerMeleeAttack,
 * and the attack effect starts or stops the SoundSource found on the same object in Start.
 */
using UnityEngine;

public class MeleeWeapon : Weapon {
	public float attackRange;
	public float attackAngle;

	// sound source
	private SoundSource ptrSS;
	
	// Use this for initialization
	void Start () {
		ptrSS = gameObject.GetComponent<SoundSource>();
	}
	
	public override void SetWeaponType () {
		weaponType = WeaponType.Melee;
	}

	public override void Attack () {
		MessageCenter.Instance().PlayerMeleeAttack(attackRange, attackAngle, attackForce);
	}

	public override void StartAttackEffect () {
		if ( ptrSS != null && !audio.isPlaying ) {
			ptrSS.Play();
		}
	}

	public override void EndAttackEffect () {
		if ( ptrSS != null ) {
			ptrSS.Stop();
		}
	}
}
