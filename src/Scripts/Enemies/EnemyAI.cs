/*
 * Drives a melee enemy or summoned minion each physics step through a small state machine of Idle,
 * Aggroed, Attacking, Following and Dying. FixedUpdate first applies knockback, then runs a
 * periodic sphere sensor that may pick a target through TryTarget, then acts on the current state.
 * TakeDamage, AddImpact and SetDying are the entry points for outside harm. Originator ties a
 * minion to its summoner: it shares collision exemptions, friendly fire rules, RAM refunds and XP
 * forwarding. The Setup methods must run after spawning, because SetMaxHealth rescales stats built
 * here.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent (typeof(CharacterController))]
public partial class EnemyAI : MonoBehaviour
{
	public EnemyAI()
	{
		maxHealth = 50;
		currentHealth = maxHealth;
		// 50 * 0.25 = 12.5, truncated to 12.
		damage = (int)(((float)(maxHealth)) * (0.25f));
		pitchScale = (float)(1);
		moveSpeed = 4.5f;
		moveDirection = Vector3.zero;
		lastPosition = Vector3.zero;
		jumpSpeed = (float)(8);
		_attackRange = 1.5f;
		state = EnemyAI.EnemyState.Idle;
		_attackSpeed = 2.5f;
		gravity = (float)(300);
		mass = 1.0f;
		impact = Vector3.zero;
		_sensorUpdateRate = 0.25f;
		Animate = true;
		color = Color.red;
	}
	
	public virtual void  Start ()
	{
		((UnityEngine.Object)(gameObject)).name = "Cyberweb Crawler";
		if (Animate)
		{
			animation["death"].speed = 0.5f;
		}
		controller = ((CharacterController)(((Component)(((Component)(this)).transform)).GetComponent(typeof(CharacterController))));
		// An enemy with no summoner becomes its own Originator, so later Originator checks are
		// never null for it.
		if (!((bool)(Originator)))
		{
			Originator = ((Component)(this)).transform;
		}
		// This runs after Originator is settled, so a spawner must assign it before Start for the
		// exemption to apply.
		IgnoreCollisionWithParent();
	}
	
	public virtual void  OnDrawGizmos ()
	{
		Gizmos.DrawWireSphere(((Component)(this)).transform.position, _attackRange);
	}
	
	public virtual void  FixedUpdate ()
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
					float targDist = Vector3.Distance(target.position, ((Component)(this)).transform.position);
					// When the target is less than 3 units above this enemy, reach grows by 1. For
					// example, a level target 2.4 away counts as 1.4, which is within the base
					// range of 1.5.
					if (target.position.y - ((Component)(this)).transform.position.y < (float)(3))
					{
						targDist -= (float)(1);
					}
					if (targDist > _attackRange)
					{
						MoveTo(target);
					}
					else
					{
						// A unit never attacks its own Originator. _nextAttackTime throttles leaps
						// to one per _attackSpeed seconds.
						if (target != Originator && Time.time >= _nextAttackTime)
						{
							_nextAttackTime = Time.time + _attackSpeed;
							// The state stays Attacking, chasing the target, until Attack sets it
							// back to Aggroed.
							state = EnemyAI.EnemyState.Attacking;
							if (Animate)
							{
								animation.Play("attack_leap");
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
						MoveTo(target);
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
								// Past 100 units the minion skips walking and jumps to one unit in
								// front of its summoner.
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
	
	protected virtual void  IdleOrFollow ()
	{
		if (((bool)(Originator)))
		{
			state = EnemyAI.EnemyState.Following;
			return;
		}
		else
		{
			if (!(friendly))
			{
				// Hostile units with no summoner fall back to the object named "Player" as their
				// target, then still play the idle step.
				target = ((Transform)(GameObject.Find("Player").transform));
			}
			Idle();
		}
	}
	
	protected virtual void  MoveTo (Transform moveTarget)
	{
		if (!((bool)(moveTarget)))
		{
			return;
		}
		Vector3 targetPosition = moveTarget.position;
		// Flattening y means LookAt aims at a ground-level point rather than tilting toward a
		// raised target.
		targetPosition.y = (float)(0);
		((Component)(this)).transform.LookAt(targetPosition);
		// Horizontal velocity is only set while grounded, so a unit in the air keeps its earlier
		// heading and gravity keeps building on y.
		if (controller.isGrounded)
		{
			moveDirection = ((Component)(this)).transform.TransformDirection(Vector3.forward);
			moveDirection *= moveSpeed;
			moveDirection.y = (float)(0);
		}
		moveDirection.y -= gravity * Time.fixedDeltaTime;
		controller.Move(moveDirection * Time.fixedDeltaTime);
		// Walk is not played while Attacking, so it doesn't cut off the leap animation.
		if (Animate && state != EnemyAI.EnemyState.Attacking)
		{
			animation.Play("walk");
		}
	}
	
	protected virtual void  DetectStuck ()
	{
		// An exactly unchanged position since the previous call is treated as stuck and causes a
		// jump.
		if (((Component)(this)).transform.position == lastPosition)
		{
			moveDirection.y = jumpSpeed;
		}
		lastPosition = ((Component)(this)).transform.position;
	}
	
	protected virtual bool TryTarget (Collider other)
	{
		if (state == EnemyAI.EnemyState.Attacking || state == EnemyAI.EnemyState.Dying)
		{
			return false;
		}
		float otherDist = Vector3.Distance(other.transform.position, ((Component)(this)).transform.position);
		// With no current target, distance is infinity, so any matching collider is accepted.
		float targDist = (float.PositiveInfinity);
		if (((bool)(target)))
		{
			targDist = Vector3.Distance(target.position, ((Component)(this)).transform.position);
		}
		// An existing target is only replaced by a candidate that is at least as close.
		if (targDist < otherDist)
		{
			return false;
		}
		// Only hostile units aggro on the Player tag. Friendly units can still target Enemy-tagged
		// colliders that isFriendly rejects.
		if (!(friendly) && other.CompareTag("Player"))
		{
			target = ((Transform)(other.transform));
			state = EnemyAI.EnemyState.Aggroed;
			return true;
		}
		else
		{
			if (other.CompareTag("Enemy"))
			{
				if (!(isFriendly(other.transform)))
				{
					target = ((Transform)(other.transform));
					state = EnemyAI.EnemyState.Aggroed;
					return true;
				}
			}
		}
		return false;
	}
	
	protected virtual void  Idle ()
	{
		state = EnemyAI.EnemyState.Idle;
		((Component)(this)).transform.LookAt(Vector3.zero);
		moveDirection = ((Component)(this)).transform.TransformDirection(Vector3.zero);
		moveDirection.y -= gravity * Time.fixedDeltaTime;
		controller.Move(moveDirection * Time.fixedDeltaTime);
		if (Animate)
		{
			animation.Play("idle");
		}
	}
	
	public virtual void  TakeDamage (DamagePacket packet)
	{
		if (currentHealth <= (float)(0) || state == EnemyAI.EnemyState.Dying)
		{
			return;
		}
		// Hits sent on behalf of this unit's own Originator are ignored.
		if (((bool)(Originator)) && packet.Originator == Originator)
		{
			return;
		}
		// This is captured before the shield reduces the packet, so the floating text shows the
		// incoming amount, while the hit sound checks the damage left after the shield.
		int accruedDamage = packet.Damage;
		ShieldManager shieldControl = ((ShieldManager)(((Component)(this)).GetComponent(typeof(ShieldManager))));
		if (((bool)(shieldControl)))
		{
			packet = shieldControl.DamageShield(packet);
		}
		currentHealth -= packet.Damage;
		if (((bool)(packet.Originator)))
		{
			// Any hit with a source retargets onto the attacker and records it as the XP
			// recipient. A unit in the middle of an attack keeps its Attacking state.
			target = ((Transform)(packet.Originator));
			whoHitMe = ((Transform)(packet.Originator));
			if (state != EnemyAI.EnemyState.Attacking)
			{
				state = EnemyAI.EnemyState.Aggroed;
			}
		}
		// Negative damage heals, capped at maxHealth.
		if (currentHealth > (float)(maxHealth))
		{
			currentHealth = maxHealth;
		}
		else
		{
			if (currentHealth <= (((int)(0))))
			{
				SetDying();
			}
		}
		if (!(packet.Crit))
		{
			FloatingTextManager.instance.spawnFloatingText((float)(accruedDamage), ((Component)(this)).transform.position);
		}
		else
		{
			FloatingTextManager.instance.spawnCritText((float)(accruedDamage), ((Component)(this)).transform.position);
		}
		if (packet.Damage > (int)(0))
		{
			SoundManager.Play(audio, Sounds[3], pitchVariance());
		}
	}
	
	public virtual void  DieNoXP ()
	{
		// Clearing whoHitMe before dying skips the XP award and the hack-time reduction.
		whoHitMe = null;
		SetDying();
	}
	
	protected virtual void  SetDying ()
	{
		state = EnemyAI.EnemyState.Dying;
		if (Animate)
		{
			animation.Play("death");
		}
		if (((bool)(controller)))
		{
			controller.enabled = false;
		}
		if (((bool)(whoHitMe)))
		{
			// The XP award equals maxHealth.
			whoHitMe.SendMessage("AddXP", maxHealth, SendMessageOptions.DontRequireReceiver);
			// The hack-time reduction applies unless the dying unit's Originator is tagged Player.
			if (!((bool)(Originator)) || !(Originator.CompareTag("Player")))
			{
				LinkController linkControl = ((LinkController)(whoHitMe.GetComponentInChildren(typeof(LinkController))));
				if (((bool)(linkControl)))
				{
					linkControl.ReduceHackTimeRemaining((float)(1));
				}
			}
		}
		if (((bool)(Originator)))
		{
			Originator.SendMessage("AddRAM", ramConsumed, SendMessageOptions.DontRequireReceiver);
			// RAM is zeroed after the refund, so a later Die sends 0 instead of refunding twice.
			ramConsumed = 0;
		}
		Component[] affixes = GetComponentsInChildren(typeof(EnemyAffix));
		foreach (EnemyAffix curAffix in affixes)
		{
			curAffix.SendMessage("Die", SendMessageOptions.DontRequireReceiver);
		}
		SoundManager.PlayClipAtPoint(Sounds[4], ((Component)(this)).transform.position);
		GameObject effect = ((GameObject)(UnityEngine.Object.Instantiate(deathParticle, ((Component)(this)).transform.position, ((Component)(this)).transform.rotation)));
		effect.transform.parent = GameObject.Find("Temporary Objects").transform;
		UnityEngine.Object.Destroy(effect, (float)(0.75));
	}
	
	public virtual void  Die ()
	{
		if (((bool)(Originator)))
		{
			Originator.SendMessage("AddRAM", ramConsumed, SendMessageOptions.DontRequireReceiver);
		}
		if (!((bool)(Originator)) || !(Originator.CompareTag("Player")))
		{
			DropPowerup();
		}
		// Originator is cleared before destruction.
		Originator = ((Transform)(null));
		UnityEngine.Object.Destroy(((Component)(this)).gameObject);
	}
	
	protected virtual void  DropPowerup ()
	{
		// The integer Range excludes 15, so the result is 0 to 14 and the drop chance is 1 in 15.
		int dropChance = ((int)(Random.Range(((int)(0)), ((int)(15)))));
		if (dropChance == 0)
		{
			GameObject powerUp = SpawnManager.instance.Spawn(PrefabContainer.instance.getPowerup(((int)(1))), ((Component)(this)).transform.position, ((int)(0)), (float)(0));
			HealthPowerup powCS = ((HealthPowerup)(powerUp.GetComponent(typeof(HealthPowerup))));
			// The health powerup restores as much as this enemy's maxHealth.
			powCS.SetHealth(maxHealth);
			powerUp.transform.parent = (GameObject.Find("Temporary Objects").transform);
		}
	}
	
	public virtual void  AddXP (int value)
	{
		// XP earned by a minion is passed up to its summoner.
		if (((bool)(Originator)))
		{
			Originator.SendMessage("AddXP", value, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public virtual Transform GetOriginator ()
	{
		return Originator;
	}
	
	public virtual Transform GetTarget ()
	{
		return target;
	}
	
	public virtual void  SetTarget (Transform value)
	{
		target = ((Transform)(value));
	}
	
	public virtual void  SetState (EnemyAI.EnemyState value)
	{
		state = ((EnemyAI.EnemyState)(value));
	}
	
	public virtual DamagePacket GetDamage ()
	{
		return new DamagePacket(damage, Originator);
	}
	
	public virtual void  SetDamage (int value)
	{
		damage = ((int)(value));
	}
	
	public virtual string GetName ()
	{
		return ((Component)(this)).gameObject.name;
	}
	
	public virtual void  SetName (string value)
	{
		((UnityEngine.Object)(((Component)(this)).gameObject)).name = value;
	}
	
	public virtual int GetCurrentHealth ()
	{
		return currentHealth;
	}
	
	public virtual bool GetFriendly ()
	{
		return friendly;
	}
	
	public virtual void  SetFriendly (bool value)
	{
		friendly = ((bool)(value));
	}
	
	public virtual int GetMaxHealth ()
	{
		return maxHealth;
	}
	
	public virtual void  SetMaxHealth (int value)
	{
		maxHealth = ((int)(value));
		currentHealth = ((int)(value));
		// The log10 of health becomes a size factor, floored at 1. For example, 1000 health gives
		// 3: scale ×3, range 1.5 × clamp(2.4, 1, 10) = 3.6, moveSpeed 4.5 + 3 = 7.5, pitch 1/3,
		// mass ×3. 5 health gives 0.7, which is raised to 1.
		float modifier = Mathf.Log10(maxHealth);
		if (modifier < (float)(1))
		{
			modifier = 1.0f;
		}
		((Component)(this)).transform.localScale = ((Component)(this)).transform.localScale * modifier;
		_attackRange *= Mathf.Clamp(modifier * 0.8f, (float)(1), (float)(10));
		moveSpeed += modifier;
		pitchScale = 1 / modifier;
		mass *= modifier;
	}
	
	public virtual Color GetColor ()
	{
		return color;
	}
	
	public virtual void  SetColor (Color BuildingColor)
	{
		color = ((Color)(BuildingColor));
		Component[] meshRen = GetComponentsInChildren(typeof(Renderer));
		foreach (Renderer curRen in meshRen)
		{
			curRen.material.color = ((Color)(BuildingColor));
		}
	}
	
	public virtual void  SetupMinion (Transform orig, int health, Color col, int ram, int range, float aspeed)
	{
		SetFriendly(true);
		Originator = ((Transform)(orig));
		SetMaxHealth(((int)(health)));
		// Damage is half of the given health, with a floor of 1.
		damage = (int)(UnityScript.Lang.UnityBuiltins.parseFloat(health) * 0.50f);
		if (damage < (float)(1))
		{
			damage = 1;
		}
		SetColor(((Color)(col)));
		ramConsumed = ((int)(ram));
		_attackSpeed = ((float)(aspeed));
		// range / 4 is integer division before the conversion, so range 10 gives a 2-second
		// lifetime before the minion dies.
		StartCoroutine_Auto(WaitThenSetDying((float)(range / 4)));
		SetState(EnemyAI.EnemyState.Following);
	}
	
	public virtual void  SetupHostileEnemy (Transform orig, Transform targ, int health, Color col)
	{
		Originator = ((Transform)(orig));
		target = ((Transform)(targ));
		SetMaxHealth(((int)(health)));
		damage = (int)(UnityScript.Lang.UnityBuiltins.parseFloat(health) * 0.50f);
		if (damage < (float)(1))
		{
			damage = 1;
		}
		SetColor(((Color)(col)));
		SetState(EnemyAI.EnemyState.Aggroed);
	}
	
	public virtual IEnumerator WaitThenSetDying (float time)
	{
		yield return new WaitForSeconds(time);
		SetDying();
	}
	
	public virtual IEnumerator WaitThenDie (float time)
	{
		yield return new WaitForSeconds(time);
		Die();
	}
	
	protected virtual void  Attack ()
	{
		// The state resets to Aggroed before any checks, so the Attacking state ends even when the
		// target is gone or has moved out of reach.
		state = EnemyAI.EnemyState.Aggroed;
		if (!((bool)(target)))
		{
			return;
		}
		float targDist = Vector3.Distance(target.position, ((Component)(this)).transform.position);
		// An extra 0.5 of slack lets a hit land on a target that moved slightly during the leap.
		if (targDist > _attackRange + 0.5f)
		{
			return;
		}
		target.SendMessage("TakeDamage", GetDamage(), SendMessageOptions.DontRequireReceiver);
		SoundManager.Play(audio, Sounds[2], pitchVariance());
	}
	
	public virtual void  AddImpact (ImpactPacket packet)
	{
		// Knockback from this unit's own Originator is ignored.
		if (packet.originator == Originator)
		{
			return;
		}
		SoundManager.Play(audio, Sounds[3], pitchVariance());
		Vector3 dir = (Vector3)packet.direction;
		dir.Normalize();
		// The vertical component is forced non-negative so knockback never drives the unit into
		// the ground.
		if (dir.y < (float)(0))
		{
			dir.y = -dir.y;
		}
		// Heavier units, whose mass SetMaxHealth scales, are pushed less.
		impact += dir.normalized * packet.force / mass;
	}
	
	protected virtual void  ApplyImpact ()
	{
		// Impulses below 0.2 magnitude are not applied, though they keep decaying.
		if (impact.magnitude > 0.2f)
		{
			controller.Move(impact * Time.fixedDeltaTime);
		}
		// The impulse decays toward zero by 5*dt each step. With a 0.02 step that is 10% per step.
		impact = Vector3.Lerp(impact, Vector3.zero, 5 * Time.fixedDeltaTime);
	}
	
	protected virtual void  IgnoreCollisionWithParent ()
	{
		// Self-originated units skip the exemption because they have no separate parent.
		if (!((bool)(Originator)) || Originator == ((Component)(this)).transform)
		{
			return;
		}
		Component[] origCol = Originator.GetComponentsInChildren(typeof(Collider));
		UnityScript.Lang.Array thisCol = ((UnityScript.Lang.Array)(((Component)(transform)).GetComponentsInChildren(typeof(Collider))));
		foreach (Collider tmpBlockO in origCol)
		{
			foreach (Collider curCol in thisCol)
			{
				// Every collider pair between this unit and its Originator is exempted, so a
				// minion can't block or hit its summoner physically.
				Physics.IgnoreCollision(curCol, tmpBlockO);
			}
		}
	}
	
	protected virtual void  CheckSensor ()
	{
		if (((bool)(target)))
		{
			// The sensor sweeps every 2 seconds while a target exists and every 0.25 seconds while
			// searching.
			_sensorUpdateRate = (float)(2);
		}
		else
		{
			_sensorUpdateRate = 0.25f;
		}
		if (Time.time < _nextSensorUpdateTime)
		{
			return;
		}
		_nextSensorUpdateTime = Time.time + _sensorUpdateRate;
		Collider[] sensorHits = Physics.OverlapSphere(((Component)(this)).transform.position, sensorRadius);
		for (int i = (int)(0); i < sensorHits.Length; i++)
		{
			if (TryTarget(sensorHits[i]))
			{
				// On a successful acquisition the radius drops to 0, so after the +5 below it
				// restarts at 5.
				sensorRadius = (float)(0);
			}
		}
		// With no acquisition the radius grows by 5 per sweep up to 100, widening the search over
		// time.
		sensorRadius += (float)(5);
		if (sensorRadius > (float)(100))
		{
			sensorRadius = (float)(100);
		}
	}
	
	public virtual void  OnFootstep ()
	{
		float tempPitch = Random.Range(0.98f, 1.02f);
		// The integer Range excludes 2, so the clip is Sounds[0] or Sounds[1].
		SoundManager.Play(audio, Sounds[Random.Range(((int)(0)), ((int)(2)))], tempPitch);
	}
	
	protected virtual float pitchVariance ()
	{
		// The pitch varies ±20% around pitchScale, so larger enemies, whose pitchScale is lower,
		// sound deeper.
		return Random.Range(0.8f * pitchScale, 1.2f * pitchScale);
	}
	
	public virtual bool isFriendly (Transform other)
	{
		// A unit is friendly if it is this unit's Originator, if it carries an Effect component,
		// or if its color matches this unit's color.
		return ((bool)(Originator)) && other == Originator ? true : ((bool)(((Component)(other)).GetComponent(typeof(Effect)))) ? true : CompareColor(other);
	}
	
	public virtual bool CompareColor (Transform other)
	{
		EnemyAI othEnemy = ((EnemyAI)(((Component)(other)).GetComponent(typeof(EnemyAI))));
		if (!((bool)(othEnemy)))
		{
			return false;
		}
		Color othColor = othEnemy.GetColor();
		float threshold = 0.1f;
		// Colors count as the same faction only when every RGBA channel differs by less than 0.1.
		return Mathf.Abs(color.r - othColor.r) < threshold && Mathf.Abs(color.g - othColor.g) < threshold && Mathf.Abs(color.b - othColor.b) < threshold && Mathf.Abs(color.a - othColor.a) < threshold;
	}
}
