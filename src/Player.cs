/*
 * Drives the player character. Each frame, Update runs UpdateAnimation, which reads GameInput's
 * stick and fire button, picks a clip from the per-weapon-type arrays and fires the equipped
 * weapon; it then turns the stick into a camera-relative velocity, applies gravity and moves the
 * CharacterController. Start loads stats from UIDatabaseScript, finds the hand bone, configures
 * the clip states and builds the weapon list, so the hand bone must be found before weapons are
 * parented to it. Weapons are swapped between two slot indices, and animationType, taken from the
 * equipped weapon's type, indexes every clip array. Health, death, reload and grenade changes
 * reach the UI through MessageCenter.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class Player : Character 
{
	/// <summary>
	/// Empty override, so the base class's Awake body does not run for the player.
	/// </summary>
	protected override void Awake() {}
	//for tuts
	public static bool howTOPlayEvent = false;
	/// <summary>
	/// Name of the child transform searched for in Start; weapons and the in-hand grenade are
	/// parented to it.
	/// </summary>
	const string AttackPoint = "Bip01 R Hand";

	/// <summary>
	/// Default move speed, replaced in Start by a positive move-speed attribute; bullet time and
	/// revive reset it from orginSpeed.
	/// </summary>
	float speed = 30.0f;
	/// <summary>
	/// Seconds of standing still before the idle2 clip plays once.
	/// </summary>
	private const float idleSwitchTime = 5.0f;
	/// <summary>
	/// Multiplier for any movement that is not forward, e.g. speed 30 gives a target of 21.9 when
	/// moving back or sideways.
	/// </summary>
	private const float adjustFactor = 0.73f; 
		
	/// <summary>
	/// Playback speeds applied to clip states in SetupAimations; ChangeBullet later overwrites the
	/// reload clip's speed.
	/// </summary>
	public float attackAnimationSpeed = 1.0f;
	public float attackedAnimationSpeed = 1.0f;
	public float runAnimationSpeed = 1.0f;
	public float runBackAnimationSpeed = 1.0f;
	public float runAttackAnimationSpeed = 1.0f;
	public float runBackAttackAnimationSpeed = 1.0f;
	public float idleAnimationSpeed = 1.0f;
	public float deadAnimationSpeed = 1.0f;
	public float throwAnimationSpeed = 1.0f;
	public float runThrowAnimationSpeed = 1.0f;
	public float runBackThrowAniamtionSpeed = 1.0f;
	public float changeBulletAnimationSpeed = 1.0f;

	Transform attackPoint;
	float defense;

	float hpRatio = 1.0f;

	/// <summary>
	/// Each array is indexed by animationType, so it needs an entry for every weapon type value a
	/// weapon can report.
	/// </summary>
	public AnimationClip[] attackAnimations;
	public AnimationClip[] attackedAnimations;
	public AnimationClip[] runAnimations;
	public AnimationClip[] runBackAnimations;
	public AnimationClip[] runAttackAnimaitons;
	public AnimationClip[] runBackAttackAnimations;
	public AnimationClip[] idle1Animations;
	public AnimationClip[] idle2Aniamtions;
	public AnimationClip[] deadAnimations;
	public AnimationClip throwAnimation;
	public AnimationClip runThrowAnimation;
	public AnimationClip runBackThrowAnimation;
	public AnimationClip[] changeBulletAnimations;

	public SoundSource attackedSource;
	public SoundSource deadSource;
	public SoundSource changeWeaponSource;
	public SoundSource throwGrenadeSource;
	public SoundSource runSource;
	public SoundSource burnSource;

	/// <summary>
	/// Movement category chosen in UpdateAnimation; it is compared with lastMoveState so that the
	/// looping footstep sounds start or stop only on a change.
	/// </summary>
	MoveState moveState = MoveState.Idle;
	MoveState lastMoveState = MoveState.Idle;

	/// <summary>
	/// Integer value of the equipped weapon's type; it selects the clip from every animation array
	/// and the firing rules in UpdateAnimation.
	/// </summary>
	int animationType = 0;

	int bulletMaxNum = 0;
	int bulletCurNum = 0;

	bool isControllable = true;	

	float idleTimer = 0.0f;
	/// <summary>
	/// Minimum seconds between shots, taken from the weapon on equip; intervalTimer counts the time
	/// since the last shot.
	/// </summary>
	float attackInterval = 0.0f;
	float intervalTimer = 0.0f;
	
	WeaponManager ptrWeaponManager;
	/// <summary>
	/// Speed after Start's attribute load, used to restore speed on revive and after bullet time.
	/// </summary>
	float orginSpeed;
	/// <summary>
	/// Static attack bonus, loaded from the attack attribute in Start and raised by 20 during
	/// bullet time.
	/// </summary>
	public static float baseAttack = 0;

	/// <summary>
	/// True from ChangeBullet until the reload clip stops playing, when UpdateAnimation refills the
	/// weapon.
	/// </summary>
	public bool changeBullet = false;

	/// <summary>
	/// Optional component; when present and its shield is up, incoming damage is ignored.
	/// </summary>
	Buff ptrBuff = null;

	protected override void Start ()
	{
		// Each attribute replaces the field default only when positive, so a zero or negative
		// value keeps the default.
		if(UIDatabaseScript.getHpAttribute() > 0)
			HP = UIDatabaseScript.getHpAttribute();
		if(UIDatabaseScript.getATKAttribute() > 0){
			baseAttack = UIDatabaseScript.getATKAttribute();
			}
		if(UIDatabaseScript.getMoveSpeedAttribute() > 0)
			speed = UIDatabaseScript.getMoveSpeedAttribute();
		if(UIDatabaseScript.getCurrentCharacterDefence()>0)
			defense=UIDatabaseScript.getCurrentCharacterDefence();
		// Full health at spawn, so the UI receives the ratio curHP/HP as 1.
		curHP = HP;
		orginSpeed = speed;
				
		controller = gameObject.GetComponent<CharacterController>();//used to move
		moveDirection = transform.TransformDirection(Vector3.forward);//moveDirection is a public var, used to record current movedirection
		// The search stops at the first child whose name matches; if none matches, attackPoint
		// stays null.
		Transform[] transforms = transform.GetComponentsInChildren<Transform>();
		foreach(Transform tr in transforms)
		{
			if(tr.name == AttackPoint)
			{
				attackPoint = tr;
				break;
			}
		}

		SetupAimations();
		// SetupWeapons runs after the hand bone search because it parents every weapon to
		// attackPoint.
		SetupWeapons();
		
		ptrBuff = gameObject.GetComponent<Buff>();

		MessageCenter.Instance().UpdateHP(curHP/HP);

		howTOPlayEvent=false;
	}
	
	/// <summary>
	/// Gives each clip group its wrap mode, layer and speed, so one-shot clips stop by themselves
	/// and UpdateAnimation can test their enabled flag to know when they have ended.
	/// </summary>
	protected override void SetupAimations()
	{
		// Loop is the default for every state; run and idle1 clips keep it, while the groups below
		// switch to Once or ClampForever.
		animation.wrapMode = WrapMode.Loop;
		animation.SyncLayer(0);
		
		foreach(AnimationClip clip in attackedAnimations)
		{	
			var state = animation[clip.name];
			state.wrapMode = WrapMode.Once;
			// Hit reactions sit on layer 1 and blend over the layer-0 movement clip instead of
			// replacing it.
			state.layer = 1;
			state.blendMode = AnimationBlendMode.Blend;
			state.speed = attackedAnimationSpeed;
		}
		
		foreach(AnimationClip clip in deadAnimations)
		{
			var state = animation[clip.name];
			// ClampForever holds the last frame, so the body stays in its final pose after dying.
			state.wrapMode = WrapMode.ClampForever;
			state.speed = deadAnimationSpeed;
		}
		
		//set the animation to be loop, or once
		foreach(AnimationClip clip in runAnimations)
		{
			var state = animation[clip.name];
			state.speed = runAnimationSpeed;
		}
		foreach(AnimationClip clip in runBackAnimations)
		{
			var state = animation[clip.name];
			state.speed = runBackAnimationSpeed;
		}
		
		foreach(AnimationClip clip in attackAnimations)
		{
			var state = animation[clip.name];
			state.wrapMode = WrapMode.Once;
			state.speed = attackAnimationSpeed;
		}

		foreach(AnimationClip clip in runAttackAnimaitons)
		{
			var state = animation[clip.name];
			state.wrapMode = WrapMode.Once;
			state.speed = runAttackAnimationSpeed;
		}
		
		foreach(AnimationClip clip in idle1Animations)
		{
			var state = animation[clip.name];
			state.speed = idleAnimationSpeed;
		}
		
		foreach(AnimationClip clip in idle2Aniamtions)
		{
			var state = animation[clip.name];
			state.wrapMode = WrapMode.Once;
			state.speed = idleAnimationSpeed;
		}

		foreach(AnimationClip clip in runBackAttackAnimations)
		{
			var state = animation[clip.name];
			state.wrapMode = WrapMode.Once;
			state.speed = runBackAttackAnimationSpeed;
		}

		foreach(AnimationClip clip in runBackAnimations)
		{
			var state = animation[clip.name];
			state.speed = runBackAnimationSpeed;
		}
		
		animation[throwAnimation.name].wrapMode = WrapMode.Once;
		animation[throwAnimation.name].speed = throwAnimationSpeed;
		
		animation[runThrowAnimation.name].wrapMode = WrapMode.Once;
		animation[runThrowAnimation.name].speed = runThrowAnimationSpeed;
		
		animation[runBackThrowAnimation.name].wrapMode = WrapMode.Once;
		animation[runBackThrowAnimation.name].speed = runBackThrowAniamtionSpeed;

		foreach(AnimationClip clip in changeBulletAnimations)
		{
			var state = animation[clip.name];
			// Reload clips use layer 2 and a mixing transform from GetSpine, so only that
			// transform and its children animate while the layer-0 run or idle clip keeps driving
			// the rest.
			state.layer = 2;
			state.wrapMode = WrapMode.Once;
			state.speed = changeBulletAnimationSpeed;
			state.AddMixingTransform(GetSpine());
		}

		// Stops everything so that no clip plays until UpdateAnimation picks one.
		animation.Stop();
	}
	
	/// <summary>
	/// Runs once per frame from Update and decides the clip, the move state and whether the weapon
	/// fires. Throw clips take priority: while any of them plays, the method returns before reading
	/// input.
	/// </summary>
	protected override void UpdateAnimation ()
	{
		if(animation[throwAnimation.name].enabled || animation[runThrowAnimation.name].enabled || animation[runBackThrowAnimation.name].enabled )
			return;
		// Set by EndThrowGrenade; the weapon is re-equipped only once no throw clip is playing,
		// because the early return above blocks this step until then.
		if(endThrowGrenade)
		{
			EquipWeapon();
			endThrowGrenade = false;
		}
					
		// for changing bullets
		if((changeBullet==true) && (animation[changeBulletAnimations[animationType].name].enabled == false))
		{
			// for tutorial
			howTOPlayEvent = true;
			
			// The reload is done when its one-shot clip is no longer enabled; the weapon is then
			// refilled and told that the reload ended.
			changeBullet = false;
			weapons[curEquipWeaponIndex].ResetBullet();
			weapons[curEquipWeaponIndex].EndReloadBullet();
		}

		// The stick's x is the forward/back axis and y the sideways axis, matching
		// UpdateMovementDirection.
		Vector2 maxis = GameInput.Instance().GetAxis();
		float x = maxis.x;
		float y = maxis.y;
		intervalTimer += Time.deltaTime;
		if (animationType == 2)//animationType == 2,gun special case, jsut like machine gun animation
		{
			if(GameInput.Instance().Fire() == true && animation[changeBulletAnimations[animationType].name].enabled == false)//if press mouse down, fire
			{				
				
				// For this weapon type the attack clip restarts only when a shot is due; between
				// shots, a running attack clip is left to finish.
				if (intervalTimer > attackInterval) //animation for attacking
				{
					// Because && binds tighter than ||, this is true for x above 0.1 or for a
					// sideways push with x near zero; e.g. x = 0.05, y = 0.5 fails both tests and
					// falls to the standing attack.
					if (x > 0.1f || Mathf.Abs(y) > 0.1f && Mathf.Abs(x) < float.Epsilon)// if moves right, forwark, play run attack animation
					{
						animation.CrossFade(runAttackAnimaitons[animationType].name,0.0f);
	                	moveState = MoveState.Run;
					}
					else if (x < -0.1f)// moves left,if moves left, play run back animation
					{
						animation.CrossFade(runBackAttackAnimations[animationType].name,0.0f);
						// Backward movement uses MoveState.Burn, which selects burnSource in the
						// sound switch below.
						moveState = MoveState.Burn;
					}
					else //don't move, just stop on the spot and attack
					{
						animation.CrossFade(attackAnimations[animationType].name,0.0f);
						moveState = MoveState.Idle;
					}

					weapons[curEquipWeaponIndex].StartAttackEffect();  //attack! 
					Attack();
					startAttackEffect = true;
					// Resetting here gates the next shot. EquipWeapon primes intervalTimer to
					// attackInterval and the timer grows before this check, so the first shot
					// after equipping fires on the first frame.
					intervalTimer = 0.0f;
					idleTimer = 0.0f;
				}
				else if(animation[runAttackAnimaitons[animationType].name].enabled == false && 
						animation[runBackAttackAnimations[animationType].name].enabled == false && 
						animation[attackAnimations[animationType].name].enabled == false)
				{
					if (x > 0.1f || Mathf.Abs(y) > 0.1f && Mathf.Abs(x) < float.Epsilon)
					{
						animation.CrossFade(runAnimations[animationType].name);						
						moveState = MoveState.Run;
					}
					else if (x < -0.1f)
					{
						animation.CrossFade(runBackAnimations[animationType].name);
						moveState = MoveState.Burn;
					}
					else
					{
						animation.CrossFade(idle1Animations[animationType].name);
						moveState = MoveState.Idle;
					}
				}
			}
			else if(animation[runAttackAnimaitons[animationType].name].enabled == false && 
					animation[runBackAttackAnimations[animationType].name].enabled == false && 
					animation[attackAnimations[animationType].name].enabled == false)
			{
				if (x > 0.1f || Mathf.Abs(y) > 0.1f && Mathf.Abs(x) < float.Epsilon)
				{
					idleTimer = 0.0f;					
					animation.CrossFade(runAnimations[animationType].name);
					moveState = MoveState.Run;
				}
				else if (x < -0.1f)
				{
					idleTimer = 0.0f;
					animation.CrossFade(runBackAnimations[animationType].name);
					moveState = MoveState.Burn;
				}
				else
				{
					// idleTimer grows only in this no-fire standing branch; movement, a shot or a
					// hit resets it.
					idleTimer += Time.deltaTime;
					if (idleTimer > idleSwitchTime)
					{
						// Once idleSwitchTime is passed, the one-shot idle2 clip plays and the
						// timer restarts; idle1 resumes only after idle2 is no longer enabled.
						animation.CrossFade(idle2Aniamtions[animationType].name,0.0f);
						idleTimer = 0.0f;
					}
					else if (animation[idle2Aniamtions[animationType].name].enabled == false)
					{
						animation.CrossFade(idle1Animations[animationType].name);
					}
					moveState = MoveState.Idle;
				}
			}
		}
		else //the following codes are same as the above codes, except that it is not for animationType == 2
		{
			// For other weapon types the attack clip restarts on every frame the fire button is
			// held, while Attack itself is still gated by attackInterval.
			if(GameInput.Instance().Fire() == true && animation[changeBulletAnimations[animationType].name].enabled == false)
			{
				if (x > 0.1f || Mathf.Abs(y) > 0.1f && Mathf.Abs(x) < float.Epsilon)
				{
					animation.CrossFade(runAttackAnimaitons[animationType].name,0.0f);
					moveState = MoveState.Run;
				}
				else if (x < -0.1f)
				{
					animation.CrossFade(runBackAttackAnimations[animationType].name,0.0f);
					moveState = MoveState.Burn;
				}
				else
				{
					animation.CrossFade(attackAnimations[animationType].name,0.0f);
					moveState = MoveState.Idle;
				}
				idleTimer = 0.0f;
				if (intervalTimer > attackInterval)
				{					
					weapons[curEquipWeaponIndex].StartAttackEffect();
					Attack();
					intervalTimer = 0.0f;
					startAttackEffect = true;
				}
			}
			else if (animation[runAttackAnimaitons[animationType].name].enabled == false && 
					animation[runBackAttackAnimations[animationType].name].enabled == false && 
					animation[attackAnimations[animationType].name].enabled == false)
			{
				if (x > 0.1f || Mathf.Abs(y) > 0.1f && Mathf.Abs(x) < float.Epsilon)
				{
					idleTimer = 0.0f;
					animation.CrossFade(runAnimations[animationType].name,0.0f);
					moveState = MoveState.Run;
				}
				else if (x < -0.1f)
				{
					idleTimer = 0.0f;
					animation.CrossFade(runBackAnimations[animationType].name,0.0f);
					moveState = MoveState.Burn;
				}
				else
				{
					idleTimer += Time.deltaTime;
					if (idleTimer > idleSwitchTime)
					{
						animation.CrossFade(idle2Aniamtions[animationType].name,0.0f);
						idleTimer = 0;
					}
					else if (animation[idle2Aniamtions[animationType].name].enabled == false)
					{
						animation.CrossFade(idle1Animations[animationType].name);
					}
					moveState = MoveState.Idle;
				}
			}
			else if ((Mathf.Abs(x) < float.Epsilon && Mathf.Abs(y) < float.Epsilon && (animation[runAttackAnimaitons[animationType].name].enabled == true || 
				animation[runBackAttackAnimations[animationType].name].enabled == true))||((Mathf.Abs(x)>float.Epsilon||Mathf.Abs(y)>float.Epsilon)&&animation[attackAnimations[animationType].name].enabled==true))
			{
				// Reached when an attack clip is still playing but the stick no longer matches it:
				// a run-attack clip with the stick released, or the standing attack clip with the
				// stick moved. It cuts straight to the run or idle clip.
				if (x > 0.1f || Mathf.Abs(y) > 0.1f && Mathf.Abs(x) < float.Epsilon)
				{
					idleTimer = 0.0f;
					animation.CrossFade(runAnimations[animationType].name,0.0f);
					moveState = MoveState.Run;
				}
				else if (x < -0.1f)
				{
					idleTimer = 0.0f;
					animation.CrossFade(runBackAnimations[animationType].name,0.0f);
					moveState = MoveState.Burn;
				}
				else
				{
					idleTimer += Time.deltaTime;
					if (idleTimer > idleSwitchTime)
					{
						animation.CrossFade(idle2Aniamtions[animationType].name,0.0f);
						idleTimer = 0.0f;
					}
					else if (animation[idle2Aniamtions[animationType].name].enabled == false)
					{
						animation.CrossFade(idle1Animations[animationType].name);
					}
					moveState = MoveState.Idle;
				}
			}
		}
					
			//sounds		
			if(moveState != lastMoveState)
			{
				// Footstep sources change only when the state differs from last frame, so the
				// looping sounds are not restarted on every frame.
				switch(moveState)
				{
					case MoveState.Run:
						if(runSource != null)
							runSource.Play();
						if(burnSource != null)
							burnSource.Stop();
						break;
					case MoveState.Burn:
						if(burnSource != null)
							burnSource.Play();
						if(runSource != null)
							runSource.Stop();
						break;
					case MoveState.Idle:
						if(runSource != null)
							runSource.Stop();
						if(burnSource != null)
							burnSource.Stop();
						break;
				}
			}
			
			lastMoveState = moveState;
						
			// The remaining checks matter only after a shot has started the weapon's effect.
			if(startAttackEffect == false)
				return;
			
			// While reloading, the effect is ended on every frame, and the attack audio is ended
			// once the interval has passed, which also clears startAttackEffect.
			if(changeBullet == true)
			{
				if (intervalTimer > attackInterval)
				{
					weapons[curEquipWeaponIndex].EndAttackAudio(); //end useful one...
					startAttackEffect = false;					
				}
				weapons[curEquipWeaponIndex].EndAttackEffect(); //useless, just for the empty bullet
			}
			else if(animationType == 0 || animationType == 3)
			{
				//attack show
				if(!GameInput.Instance().Fire() && !changeBullet && intervalTimer > attackInterval)
				{
					// For weapon types 0 and 3, the effect and audio stop once fire is released
					// and the interval has run out; for other types, startAttackEffect is not
					// cleared outside a reload.
					weapons[curEquipWeaponIndex].EndAttackAudio();	
					weapons[curEquipWeaponIndex].EndAttackEffect();
					startAttackEffect = false;
				}
			}
	}

	void UpdateAnimationType(int weaponIndex)
	{
		// Casts the weapon type enum to its int value, which then indexes every clip array.
		animationType = (int)weapons[weaponIndex].GetWeaponType();
	}
			
	/// <summary>
	/// Indexed by position in the UIDatabaseScript selection; slots whose selection is -1 stay
	/// null.
	/// </summary>
	Weapon[] weapons;
			
	void SetupWeapons()
	{
		// Weapon and grenade objects to clone come from the first WeaponManager found in the
		// scene.
		ptrWeaponManager = FindObjectOfType(typeof(WeaponManager)) as WeaponManager;
		
		int number = UIDatabaseScript.getCurrentSelectWeaponNum().Length;
		
		weapons = new Weapon[number];
		
		for(int i = 0; i < number; ++i)
		{
			int weaponNum = UIDatabaseScript.getCurrentSelectWeaponNum()[i];
			if(weaponNum == -1)
				continue;
			
			// Each weapon is cloned, given the attack force from the matching equip-attack entry,
			// snapped to the hand bone with an identity local transform and hidden until equipped.
			GameObject weapon = Instantiate(ptrWeaponManager.weapons[weaponNum], new Vector3(0,0,0), Quaternion.identity) as GameObject;
			weapons[i] = weapon.GetComponent<Weapon>();
			weapons[i].SetWeaponType();
			float attack=UIDatabaseScript.getCurrentEquipAttack()[i];
			weapons[i].SetAttackForce(attack);
			weapons[i].transform.parent = attackPoint;
			weapons[i].transform.localPosition = new Vector3(0,0,0);
			weapons[i].transform.localRotation = Quaternion.identity;
			weapons[i].transform.localScale = new Vector3(1,1,1);
			weapons[i].gameObject.SetActiveRecursively(false);
		} //put those weapons in his hand
		
		//setup grenade
		grenade = Instantiate(ptrWeaponManager.grenadeInHand, new Vector3(0,0,0), Quaternion.identity) as GameObject;
		grenade.transform.parent = attackPoint;
		grenade.transform.localPosition = new Vector3(0,0,0);
		grenade.transform.localRotation = Quaternion.identity;
		grenade.transform.localScale = new Vector3(1,1,1);
		// Hidden until StartThrowGrenade calls EquipGrenade.
		grenade.active = false;
	
		
		//equip first one
		curEquipWeaponIndex = 0;
		// Slot 1 acts as the previous weapon, so the selection array needs at least two entries;
		// EquipWeapon then hides slot 1 and shows slot 0.
		lastEquipWeaponIndex = 1;
		EquipWeapon();
	}
	
	/// <summary>
	/// Two slot indices that SwitchWeapon swaps. Both are -1 before SetupWeapons, which
	/// GetCurrentWeaponName checks.
	/// </summary>
	int lastEquipWeaponIndex = -1;
	int curEquipWeaponIndex = -1;

	/// <summary>
	/// Hides the weapon in lastEquipWeaponIndex and shows the one in curEquipWeaponIndex, skipping
	/// activation for -1 selections. Equipping loads the weapon's attack interval, primes
	/// intervalTimer so the first shot is immediate, updates animationType and sends the equip,
	/// unequip and bullet updates to the UI.
	/// </summary>
	void EquipWeapon()
	{
		int lastWp = UIDatabaseScript.getCurrentSelectWeaponNum()[lastEquipWeaponIndex];
		if(lastWp != -1)
		{
			weapons[lastEquipWeaponIndex].gameObject.SetActiveRecursively(false);		
		}

		// The unequip message is sent even when the previous slot is empty, with -1 as its
		// argument.
		MessageCenter.Instance().UpdateUnequipWeaponUI(lastWp);

		int curWp = UIDatabaseScript.getCurrentSelectWeaponNum()[curEquipWeaponIndex];
		if(curWp != -1)
		{
			weapons[curEquipWeaponIndex].gameObject.SetActiveRecursively(true);		
			attackInterval = weapons[curEquipWeaponIndex].GetAttackInterval();
			intervalTimer = attackInterval;
			UpdateAnimationType(curEquipWeaponIndex);
			weapons[curEquipWeaponIndex].Equiped();
			
			weapons[curEquipWeaponIndex].EndAttackEffect();
		}
		
		MessageCenter.Instance().UpdateEquipWeaponUI(curWp);
		MessageCenter.Instance().UpdateBulletNum(weapons[curEquipWeaponIndex].GetBulletNum());
	}
	
	public void SwitchWeapon()
	{
		// Switching needs both slots filled; otherwise nothing changes.
		if(UIDatabaseScript.getCurrentSelectWeaponNum()[curEquipWeaponIndex] == -1 || 
			UIDatabaseScript.getCurrentSelectWeaponNum()[lastEquipWeaponIndex] == -1 )
			return;
		
		// An in-progress reload is cancelled before the swap, so UpdateAnimation will not refill
		// the weapon.
		animation.Stop(changeBulletAnimations[animationType].name);
		changeBullet = false;
		if(audio != null)
			audio.Stop();
		
		int tweenIndex = curEquipWeaponIndex;
		curEquipWeaponIndex = lastEquipWeaponIndex;
		lastEquipWeaponIndex = tweenIndex;
		
		EquipWeapon();
		if(changeWeaponSource != null)
			changeWeaponSource.Play();
	}
	
	public string GetCurrentWeaponName()
	{
		if (curEquipWeaponIndex < 0)
			return string.Empty;
		
		return weapons[curEquipWeaponIndex].gameObject.name;
	}

	/// <summary>
	/// When time is frozen (deltaTime 0), weapon and footstep audio are stopped first. A dead,
	/// uncontrollable or paused player then skips all per-frame work and returns false. Otherwise
	/// animation runs before movement, since Move checks which attack and throw clips are enabled.
	/// </summary>
	protected override bool Update()
	{
		if(Time.deltaTime == 0f)
		{
			weapons[curEquipWeaponIndex].EndAttackAudio();
			if(runSource != null)
				runSource.Stop();
			if(burnSource != null)
				burnSource.Stop();
		}
		
		if (!isControllable || isDead||Time.timeScale==0)	
			return false;
		
		UpdateAnimation();
		
		UpdateMovementDirection();		
		
		ApplyGravity();
		
		Move();
		
		return true;
	}

	/// <summary>
	/// Run is forward or sideways movement, Burn is backward movement and Idle is standing; each
	/// picks a footstep sound setup.
	/// </summary>
	private enum MoveState
	{
		Run,
		Burn,
		Idle
	}

	Transform cameraTransform;
	private Vector3 moveDirection = Vector3.zero;
	/// <summary>
	/// Downward acceleration, in units per second squared, while airborne.
	/// </summary>
	private float gravity = 200;
	/// <summary>
	/// Rate for the Lerp toward the target speed, multiplied by deltaTime; e.g. 10 × 0.02 s closes
	/// 20% of the gap each frame.
	/// </summary>
	private float speedSmoothing = 10.0f;
	CharacterController controller;
	float verticalSpeed = 0.0f;
	float moveSpeed = 0.0f;
	/// <summary>
	/// Result of the last controller.Move. IsGrounded reads its Below flag, so grounding lags one
	/// frame behind.
	/// </summary>
	private CollisionFlags collisionFlags;
	
	bool startAttackEffect = false; //true while attacking, false after the attack effect ends
		
	/// <summary>
	/// Builds a horizontal frame from the main camera: forward is flattened and normalized, and
	/// right = (z, 0, -x) turns it 90 degrees clockwise seen from above, e.g. forward (0,0,1) gives
	/// right (1,0,0).
	/// </summary>
	void UpdateMovementDirection()
	{
		cameraTransform = Camera.main.transform;
		Vector3 forward = cameraTransform.TransformDirection(Vector3.forward);
		forward.y = 0;
		forward = forward.normalized;
		Vector3 right = new Vector3(forward.z, 0, -forward.x);
		Vector2 mAxis = GameInput.Instance().GetAxis();
		float x = mAxis.x;
		float y = mAxis.y;
		Vector3 direction = y * right + x * forward;
		
		
		// With no input, the last direction is kept while moveSpeed eases toward zero.
		if (direction != Vector3.zero)
		{
			moveDirection = direction.normalized;
		}
		
		float curSmoothing = speedSmoothing * Time.deltaTime;
		// Target speed scales with stick magnitude capped at 1, with full speed only when pushing
		// forward; e.g. speed 30 and x = -1 give 30 × 0.73 = 21.9.
		float tweenSpeed = Mathf.Min(direction.magnitude, 1.0f);
		if (x > 0.1f)//if forwards
			tweenSpeed *= speed;
		else
			tweenSpeed *= speed * adjustFactor;
		
		moveSpeed = Mathf.Lerp(moveSpeed, tweenSpeed, curSmoothing);
	}
		
	void ApplyGravity()
	{	
		if (isControllable)
		{
			if (IsGrounded())
			{
				// Reset on the ground so falling speed does not build up while standing.
				verticalSpeed = 0.0f;
			}
			else
			{
				verticalSpeed -= gravity * Time.deltaTime;
			}
		}
	}
	
	void Move()
	{
		// Motion stops while the standing throw or attackAnimations[2] plays, so attackAnimations
		// needs at least three entries.
		if(animation[throwAnimation.name].enabled || animation[attackAnimations[2].name].enabled == true)//when attack or throw, dont move
			return;
	
		// moveDirection is unit length, so horizontal speed equals moveSpeed; vertical speed is
		// added before scaling by deltaTime.
		Vector3 direction = moveDirection * moveSpeed + new Vector3 (0, verticalSpeed, 0);
		direction *= Time.deltaTime;
		collisionFlags = controller.Move(direction);
	}
		
	protected override void Attack()//Player can attack
	{		
		weapons[curEquipWeaponIndex].Attack();
	}
	
	/// <summary>
	/// Applies the damage first; then, unless the player is dead or shielded, shows screen blood.
	/// The hit direction is the flattened vector from the player to the bullet's birthPoint. Hits
	/// within 30 degrees of facing show only the general overlay; other hits add a right overlay
	/// when within 90 degrees of transform.right, and a left one otherwise.
	/// </summary>
	public override void Attacked(BulletDamage bd) 
	{
		Attacked(bd.damage);
		
		if(isDead || ptrBuff != null && ptrBuff.GetShield() == true)
			return;
		
		MessageCenter.Instance().ScreenBloodBG();

		Vector3 hitPoint = bd.birthPoint - transform.position;
		hitPoint = hitPoint.normalized;
		hitPoint.y = 0;
		
		Vector3 forward = transform.forward;
		forward.y = 0;
		
		Vector3 right = transform.right;
		right.y = 0;
		
		float angleOfHit = Vector3.Angle(hitPoint, forward);
		float angleOfRight = Vector3.Angle(hitPoint, right);
		
		if(angleOfHit < 30)
			return;
		
		if(angleOfRight < 90)
			MessageCenter.Instance().ScreenBloodRight();
		else
			MessageCenter.Instance().ScreenBloodLeft();
	}
	
	/// <summary>
	/// Defense is subtracted and the result floored at zero, e.g. 50 damage against 20 defense
	/// removes 30 HP, and 10 damage removes none.
	/// </summary>
	public override void Attacked(float damage, string name = "")
	{
		if(isDead || ptrBuff != null && ptrBuff.GetShield() == true)
			return;	
		
		damage-=defense;
		if(damage<0)
			damage=0;
		
		idleTimer = 0;
		
		curHP -= damage;
		MessageCenter.Instance().UpdateHP(curHP/HP);
		// At zero or below, the player dies instead of playing a hit reaction.
		if(curHP <= 0)
		{
			MessageCenter.Instance().StopRemoveTimeBomb();
			Dead();
			return;
		}
		
		animation.CrossFade(attackedAnimations[animationType].name);
		
		if(attackedSource != null)
			attackedSource.Play();
		
		// A hit that does not kill calls InterruptRemoveTimeBomb; a killing hit calls
		// StopRemoveTimeBomb above instead.
		MessageCenter.Instance().InterruptRemoveTimeBomb();
	}
	
	/// <summary>
	/// Marks the player dead, which makes Update return early, ends the weapon's attack audio and
	/// effect and plays the clamped death clip.
	/// </summary>
	protected override void Dead()
	{
		isDead = true;
		//stop weapon audio or effect
		weapons[curEquipWeaponIndex].EndAttackAudio();
		weapons[curEquipWeaponIndex].EndAttackEffect();
		
		//play dead sound effect and animation
		animation.CrossFade(deadAnimations[animationType].name, 0.0f);
		
		MessageCenter.Instance().PlayerDeath();
		
		if(deadSource != null)
			deadSource.Play();
	}

	/// <summary>
	/// Restores full health and the original speed, refills every weapon, re-equips the current
	/// slot and calls EndThrowGrenade, so an interrupted throw ends with the weapon back in hand.
	/// </summary>
	public void Revive()
	{
		isDead = false;
		curHP = HP;
		speed = orginSpeed;
		MessageCenter.Instance().UpdateHP(curHP/HP);
		animation.CrossFade(idle1Animations[animationType].name, 0.0f);
		foreach(Weapon wp in weapons)
			if(wp != null)
				wp.ResetBullet();
		EquipWeapon();
		EndThrowGrenade();
	}

	public void Heal()
	{
		// Adds a fixed 200 HP, capped at HP; e.g. HP 1000 and curHP 900 end at 1000.
		curHP += 200;
		if(curHP > HP)
			curHP = HP;
		MessageCenter.Instance().UpdateHP(curHP/HP);

		if(ptrBuff != null)
			ptrBuff.GetBloodBag();
	}

	public void ReduceDamage()
	{
		if(ptrBuff == null)
			return;
		
		ptrBuff.ReduceDamage();
	}
	
	public void ChangeBullet()
	{
		// Weapon type 1, and weapons reporting a max bullet count of -2, never start a reload.
		if( animationType == 1 || weapons[curEquipWeaponIndex].GetMaxBulletNum() == -2 )
			return; //cannot change bullet as no bullet.
		
		changeBullet = true;
		weapons[curEquipWeaponIndex].StartReloadBullet();
		float timer = weapons[curEquipWeaponIndex].changeBulletTime;
		var state = animation[changeBulletAnimations[animationType].name];
		// Scales the clip so it lasts exactly changeBulletTime, e.g. a 2 s clip with a 1 s reload
		// time plays at speed 2; this overrides changeBulletAnimationSpeed.
		state.speed = state.length / timer;
		animation.CrossFade(state.name, 0.0f);
	}

	public Transform GetBulletSpawn()
	{
		return weapons[curEquipWeaponIndex].GetSpawnPoint();
	}
	
	public void SetCurHPRatio(float ratio)
	{
		// Clamped to 0..1, so e.g. 1.5 becomes full health.
		hpRatio = Mathf.Clamp01(ratio);
		curHP = HP * hpRatio;
		MessageCenter.Instance().UpdateHP(curHP/HP);
	}
	
	bool IsGrounded ()
	{
		// True when the last controller.Move touched something beneath.
		return (collisionFlags & CollisionFlags.Below) != 0;
	}
	
	/// <summary>
	/// Hides the held weapon and shows the grenade model in the hand.
	/// </summary>
	void EquipGrenade()
	{
		weapons[curEquipWeaponIndex].gameObject.SetActiveRecursively(false);
		grenade.active = true;
	}
	
	/// <summary>
	/// Swaps the hand model for a thrown grenade cloned at the hand position. Its direction is the
	/// camera's forward with height removed, and it receives throwType from StartThrowGrenade (0
	/// standing, 1 forward, 2 backward).
	/// </summary>
	void ThrowGrenade()
	{
		grenade.active = false;
		GameObject obj = Instantiate(ptrWeaponManager.grenade, grenade.transform.position, grenade.transform.rotation) as GameObject;
		GrenadeParabolaPlayer gp = obj.GetComponent<GrenadeParabolaPlayer>();
		
		Vector3 dir = Camera.main.transform.forward;
		dir.y = 0;
		gp.Init(throwType, dir, grenade.transform.position);
		
		MessageCenter.Instance().UpdateGrenade();
	}
	/// <summary>
	/// Marks the throw done; UpdateAnimation re-equips the weapon on the first frame that no throw
	/// clip is playing.
	/// </summary>
	void EndThrowGrenade()
	{
		endThrowGrenade = true;
		grenadeEquipped = false;
	}
	
	int throwType = 0;
	
	bool endThrowGrenade = false;
	
	/// <summary>
	/// Ignored during a reload. Picks the standing, forward or backward throw clip with the same
	/// stick test as UpdateAnimation and equips the grenade model only when it is not already held.
	/// It clears endThrowGrenade so that a pending re-equip does not undo the throw.
	/// </summary>
	public void StartThrowGrenade()
	{
		if(animation[changeBulletAnimations[animationType].name].enabled == true)
			return;
				
		Vector2 maxis = GameInput.Instance().GetAxis();
		float x = maxis.x;
		float y = maxis.y;
		if(x > 0.1f || Mathf.Abs(y) > 0.1f && Mathf.Abs(x) < float.Epsilon)//fvorward
		{
			throwType = 1;
			animation.CrossFade(runThrowAnimation.name,0.0f);
		}
		else if(x < -0.1f)//backward
		{
			throwType = 2;
			animation.CrossFade(runBackThrowAnimation.name,0.0f);
		}
		else//idle throw
		{
			throwType = 0;
			animation.CrossFade(throwAnimation.name,0.0f);
		}

		if(grenadeEquipped == false)
		{
			EquipGrenade();
			grenadeEquipped = true;
			if(throwGrenadeSource != null)
				throwGrenadeSource.Play();
		}
		
		endThrowGrenade = false;
	}
	
	GameObject grenade;
	bool grenadeEquipped = false;
		
	public void StartBulletTime()
	{
		// E.g. an original speed of 30 becomes 18. The attack bonus is rebuilt from the attribute
		// rather than added to, so repeated calls do not stack.
		speed = orginSpeed * 0.6f;
		baseAttack= UIDatabaseScript.getATKAttribute()+20;
		MessageCenter.Instance().AtkUp();
	}
	
	public void EndBulletTime()
	{
		speed = orginSpeed;
		// Restores both values from orginSpeed and the attack attribute.
		baseAttack= UIDatabaseScript.getATKAttribute();
	}
}
