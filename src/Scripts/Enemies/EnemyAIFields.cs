/*
 * Declares the data of the partial EnemyAI class, with no logic. Public fields are inspector
 * settings. Protected fields hold runtime state: health, damage, movement vectors, attack and
 * sensor timing, whether it is friendly, its tint, and links to its controller, originator, target
 * and last attacker.
 */
using UnityEngine;

// The crawler's state: health, movement, combat timing and links (set up in EnemyAI's constructor)
public partial class EnemyAI
{
	public enum EnemyState {Idle, Aggroed, Attacking, Following, Dying}
	
	public bool Animate;
	public AudioClip[] Sounds;		// 0, 1 footsteps, 2 attack, 3 hurt, 4 death
	public GameObject deathParticle;
	
	protected int maxHealth;
	protected int currentHealth;
	protected int damage;
	protected int ramConsumed;
	protected float pitchScale;
	protected float moveSpeed;
	protected float jumpSpeed;
	protected float gravity;
	protected float mass;
	protected Vector3 moveDirection;
	protected Vector3 lastPosition;
	protected Vector3 impact;
	protected EnemyAI.EnemyState state;
	protected float _attackRange;
	protected float _attackSpeed;
	protected float _nextAttackTime;
	protected float _sensorUpdateRate;
	protected float _nextSensorUpdateTime;
	protected float sensorRadius;
	protected bool friendly;
	protected Color color;
	protected CharacterController controller;
	protected Transform Originator;
	protected Transform target;
	protected Transform whoHitMe;
}
