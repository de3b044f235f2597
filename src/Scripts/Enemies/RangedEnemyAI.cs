/*
 * Replaces the melee leap with a laser-firing ranged unit that shares EnemyAI's sensor, damage,
 * knockback and state machine. Start sets a 20-unit range and a 1.5-second fire interval, and
 * caches a renderer for overlap tests against the Originator. While Aggroed the unit keeps facing
 * its target and walks toward it until it is in range, has line of sight and is clear of its
 * summoner, then TryAttack spawns a projectile. Dying needs no animation event, because SetDying
 * schedules Die itself after 0.2 seconds.
 */
using UnityEngine;

[System.Serializable]
public partial class RangedEnemyAI : EnemyAI
{
	public RangedEnemyAI()
	{
		_accuracy = 95;
	}
	
	/// <summary>
	/// Unlike the base Start, this sets no death animation speed and makes no collider exemption
	/// with the Originator.
	/// </summary>
	public override void  Start ()
	{
		((UnityEngine.Object)(gameObject)).name = "Aimbot";
		controller = ((CharacterController)(((Component)(((Component)(this)).transform)).GetComponent(typeof(CharacterController))));
		if (!((bool)(Originator)))
		{
			Originator = ((Component)(this)).transform;
		}
		_attackRange = (float)(20);
		_attackSpeed = 1.5f;
		_renderer = ((Renderer)(((Component)(((Component)(this)).transform)).GetComponentInChildren(typeof(Renderer))));
	}
	
	public override void  FixedUpdate ()
	{
		ApplyImpact();
		CheckSensor();
		if (state == EnemyAI.EnemyState.Idle)
		{
			IdleOrFollow();
		}
		else
		{
			if (state == EnemyAI.EnemyState.Aggroed)
			{
				if (!((bool)(target)))
				{
					IdleOrFollow();
				}
				else
				{
					Vector3 desiredForward = target.position;
					desiredForward.y = (float)(0);
					((Component)(this)).transform.LookAt(desiredForward);
					float targDist = Vector3.Distance(target.position, ((Component)(this)).transform.position);
					// While its body overlaps its summoner, the unit keeps moving instead of
					// firing through it.
					if (IntersectsOriginator())
					{
						MoveTo(target);
					}
					else
					{
						if (targDist > _attackRange)
						{
							MoveTo(target);
						}
						else
						{
							if (!(IsInLineOfSight(target)))
							{
								MoveTo(target);
							}
							else
							{
								// Firing sets Aggroed, not Attacking, so the unit stays in this
								// branch between shots.
								if (target != Originator && Time.time >= _nextAttackTime)
								{
									TryAttack();
								}
							}
						}
					}
				}
			}
			else
			{
				if (state == EnemyAI.EnemyState.Attacking)
				{
					if (!((bool)(target)))
					{
						IdleOrFollow();
					}
					else
					{
						Vector3 targetPosition = target.position;
						targetPosition.y = (float)(0);
						((Component)(this)).transform.LookAt(targetPosition);
						// The Attacking state holds the unit in place under gravity while it faces
						// the target.
						moveDirection = ((Component)(this)).transform.TransformDirection(Vector3.zero);
						moveDirection.y -= gravity * Time.fixedDeltaTime;
						controller.Move(moveDirection * Time.fixedDeltaTime);
					}
				}
				else
				{
					if (state == EnemyAI.EnemyState.Following)
					{
						if (!((bool)(Originator)))
						{
							Idle();
						}
						else
						{
							float originDist = Vector3.Distance(Originator.position, ((Component)(this)).transform.position);
							if (originDist > _attackRange)
							{
								if (originDist > (float)(100))
								{
									Vector3 tp = Originator.position + Originator.forward;
									((Component)(this)).transform.position = tp;
								}
								else
								{
									MoveTo(Originator);
								}
							}
							else
							{
								if (Animate)
								{
									animation.Play("idle");
								}
							}
						}
					}
				}
			}
		}
	}
	
	protected override void  SetDying ()
	{
		state = EnemyAI.EnemyState.Dying;
		if (((bool)(controller)))
		{
			controller.enabled = false;
		}
		if (((bool)(whoHitMe)))
		{
			whoHitMe.SendMessage("AddXP", maxHealth, SendMessageOptions.DontRequireReceiver);
			// Unlike the base, the hack time is reduced whatever the Originator's tag is.
			LinkController linkControl = ((LinkController)(whoHitMe.GetComponentInChildren(typeof(LinkController))));
			if (((bool)(linkControl)))
			{
				linkControl.ReduceHackTimeRemaining((float)(1));
			}
		}
		if (((bool)(Originator)))
		{
			Originator.SendMessage("AddRAM", ramConsumed, SendMessageOptions.DontRequireReceiver);
			ramConsumed = 0;
		}
		Component[] affixes = GetComponentsInChildren(typeof(EnemyAffix));
		foreach (EnemyAffix curAffix in affixes)
		{
			curAffix.SendMessage("Die", SendMessageOptions.DontRequireReceiver);
		}
		SoundManager.PlayClipAtPoint(Sounds[4], ((Component)(this)).transform.position);
		// The death effect spawns at the firing height, not at the pivot.
		GameObject effect = ((GameObject)(UnityEngine.Object.Instantiate(deathParticle, GetFiringPosition(), ((Component)(this)).transform.rotation)));
		effect.transform.parent = GameObject.Find("Temporary Objects").transform;
		UnityEngine.Object.Destroy(effect, (float)(0.75));
		// Die, with its RAM refund and possible drop, runs automatically 0.2 seconds later.
		StartCoroutine_Auto(WaitThenDie((float)(0.2)));
	}
	
	public override void  SetupHostileEnemy (Transform orig, Transform targ, int health, Color col)
	{
		Originator = ((Transform)(orig));
		target = ((Transform)(targ));
		// Health is 75% of the given value, at least 1. Damage still comes from the full value: 40
		// gives maxHealth 30 and damage 20.
		SetMaxHealth(((int)(Mathf.Max(((float)(1)), ((float)(health * 0.75f))))));
		damage = (int)(Mathf.Max(((float)(1)), (UnityScript.Lang.UnityBuiltins.parseFloat(health) * 0.50f)));
		SetColor(((Color)(col)));
		SetState(EnemyAI.EnemyState.Aggroed);
	}
	
	public override void  SetMaxHealth (int value)
	{
		maxHealth = ((int)(value));
		currentHealth = ((int)(value));
		float modifier = Mathf.Log10(maxHealth);
		if (modifier < (float)(1))
		{
			modifier = 1.0f;
		}
		// Range stays at 20 whatever the health. Size, speed and mass are not scaled here.
		_attackRange = (float)(20);
		pitchScale = 1 / modifier;
	}
	
	protected virtual void  TryAttack ()
	{
		state = EnemyAI.EnemyState.Aggroed;
		if (!((bool)(target)) || Vector3.Distance(target.position, ((Component)(this)).transform.position) > _attackRange)
		{
			return;
		}
		// The cooldown is set only when a shot is actually fired.
		_nextAttackTime = Time.time + _attackSpeed;
		FireProjectile();
		SoundManager.Play(audio, Sounds[2], pitchVariance());
	}
	
	public virtual void  FireProjectile ()
	{
		GameObject payload = PrefabContainer.instance.getPayload(PayloadIndex.GreenLaser);
		// The spread grows with inaccuracy. At 95 accuracy it is 5 × 0.225 = 1.125 degrees at
		// most, on each of two axes.
		float miss = (100 - _accuracy) * .225f;
		Quaternion shotAngle = Quaternion.Euler(Random.Range(-miss, miss), Random.Range(-miss, miss), (float)(0));
		Vector3 trueAngle = (target.position - GetFiringPosition()).normalized;
		GameObject laserBeam;
		// The shot aims from the firing point straight at the target, then the random offset is
		// applied.
		laserBeam = ((GameObject)(UnityEngine.Object.Instantiate(payload, GetFiringPosition(), Quaternion.LookRotation(trueAngle) * shotAngle)));
		laserBeam.transform.parent = GameObject.Find("Temporary Objects").transform;
		laserBeam.SendMessage("setRange", 30, SendMessageOptions.DontRequireReceiver);
		laserBeam.SendMessage("setSpeed", 40, SendMessageOptions.DontRequireReceiver);
		laserBeam.SendMessage("PlayInFlightSound", SendMessageOptions.DontRequireReceiver);
		laserBeam.SendMessage("setDamage", GetDamage(), SendMessageOptions.DontRequireReceiver);
	}
	
	protected virtual bool IsInLineOfSight (Transform target)
	{
		RaycastHit hit;
		hit = default(RaycastHit);
		Vector3 direction = GetFiringPosition() - target.position;
		// The ray is cast from the target toward the firing point. Sight is clear only if the
		// first thing hit is this unit's own transform.
		return Physics.Raycast(target.position, direction, out hit) && hit.transform == ((Component)(this)).transform;
	}
	
	protected virtual Vector3 GetFiringPosition ()
	{
		// The firing point sits 3.75 units above the pivot.
		return ((Component)(this)).transform.position + new Vector3((float)(0), 3.75f, (float)(0));
	}
	
	protected virtual bool IntersectsOriginator ()
	{
		// This returns false when the unit is its own Originator or has no cached renderer.
		if (((Component)(this)).transform == Originator || !((bool)(_renderer)))
		{
			return false;
		}
		Component[] ren = Originator.GetComponentsInChildren(typeof(Renderer));
		for (int i = (int)(0); i < ren.Length; i++)
		{
			Renderer tmpRen = ((Renderer)(ren[i]));
			// It compares the cached renderer's bounds with each renderer under the Originator.
			if (tmpRen.bounds.Intersects(_renderer.bounds))
			{
				return true;
			}
		}
		return false;
	}
}
