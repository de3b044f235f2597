/*
 * A proximity mine. It arms a fixed time after creation, then explodes when a non-friendly
 * collider enters its trigger sphere, or when it takes positive damage from anyone but its
 * originator. The explosion knocks back colliders within _explosionRadius, damages the
 * non-friendly ones, plays a particle and two sounds, and destroys the mine. Any RAM the mine held
 * goes back to the originator's inventory. SetupMine supplies the damage, color, lifetime and RAM
 * amount after spawning.
 */
using UnityEngine;

[System.Serializable]
public class MineManager : Effect
{
	public GameObject ExplosionParticle;
	
	/// <summary>
	/// Awake copies this value to the SphereCollider, so later changes must go through
	/// SetTriggerRadius.
	/// </summary>
	protected float _triggerRadius = 1.5f;
	protected float _explosionRadius = 5f;
	protected bool _isCrit = false;
	
	/// <summary>
	/// Starts as a delay in seconds; Awake adds Time.time so it becomes the absolute arm time. For
	/// example, a mine spawned at 10.0 arms at 11.5.
	/// </summary>
	protected float _armTime = 1.5f;
	
	protected bool _haveExploded = false;
	protected bool _ramBeingUsed;
	
	protected Transform Cube;
	protected Transform Sphere;
	
	public override void Awake () {
		Cube = transform.FindChild("Cube");
		Sphere = transform.FindChild("Sphere");
		// The sphere stays hidden until the mine arms; UpdateSphere turns it on.
		Sphere.active = false;
		
		SetTriggerRadius(_triggerRadius);
		
		_armTime += Time.time;
	}
	
	public override void Start () {
		if (Cube) Cube.renderer.material.color = _color;
		StartCoroutine(WaitThenDie());
	}
	
	public override void FixedUpdate () {
		UpdateSphere();
	}
	
	public override void OnTriggerEnter(Collider other) {
		if (isFriendly(other.transform)) return;
		if (Time.time < _armTime) return;
		
		Explode();
	}
	
	public override Color GetColor () {
		return _color;
	}
	
	public override Transform GetOriginator () {
		return Originator;
	} 
	
	public override void SetTriggerRadius (float radius) {
		_triggerRadius = radius;
	    SphereCollider myCollider = (SphereCollider) collider;
	    myCollider.radius = _triggerRadius;	
	}
	
	public override void TakeDamage (DamagePacket packet) {
		if (packet.Damage <= 0) return;
		// Damage from the mine's own originator is ignored. Damage from anyone else sets the mine
		// off even before it is armed, because the arm time is not checked here.
		if (Originator && Originator == packet.Originator) return;
		
		Explode();
	}
	
	public override void SetupMine (DamagePacket damage, Color col, float duration, int ram) {
		_damage = damage;
		_color = col;
		_duration = duration;
		Originator = _damage.Originator;
		_ramConsumed = ram;
		
		if (ram > 0) _ramBeingUsed = true;
		
		StartCoroutine(WaitThenDie());
	}
	
	protected override void UpdateSphere () {
		if (Time.time < _armTime) return;
		
		if (!Sphere.active) Sphere.active = true;
		
		// Once armed, the texture tiling grows by 0.1 each physics step and wraps to 0.2 after
		// passing 5, giving a looping pulse.
		Vector2 offset = Sphere.renderer.material.mainTextureScale;
		offset.x = offset.x + 0.1f;
		offset.y = offset.y + 0.1f;
		
		if (offset.x > 5) offset.x = 0.2f;
		if (offset.y > 5) offset.y = 0.2f;
		
		Sphere.renderer.material.mainTextureScale = offset;
	}
	
	public override void Explode () {
		// The flag stops a second explosion when a trigger entry and damage both arrive before the
		// deferred Destroy takes effect.
		if (_haveExploded) return;
		_haveExploded = true;
		
		Collider[] hits = Physics.OverlapSphere(transform.position, _explosionRadius);
		
		for (int i=0; i<hits.Length; i++) {
			// Knockback runs before the friendly check, so friendly units are pushed as well; only
			// damage is filtered.
			TryKnockback(hits[i]);
			
			if (isFriendly(hits[i].transform)) {
				continue;
			}
			
			hits[i].transform.SendMessageUpwards("TakeDamage", _damage, SendMessageOptions.DontRequireReceiver);
		}
		
		GameObject particle = (GameObject) Instantiate(ExplosionParticle, transform.position, Quaternion.identity);
		// The particle is kept under the scene object named Temporary Objects and removed after
		// half a second.
		particle.transform.parent = GameObject.Find("Temporary Objects").transform;
		Destroy(particle, 0.5f);
		
		SoundManager.PlayClipAtPoint(PrefabContainer.instance.getExplosionSound(), transform.position);
		SoundManager.PlayClipAtPoint(PrefabContainer.instance.getClickSound(), transform.position);
		
		Die();
	}
	
	public override void Die () {
		// The RAM is refunded once: the flag is cleared after the refund, so a repeated Die call
		// does not add it again.
		if (_ramBeingUsed) {
			InventoryControl invControl = (InventoryControl) Originator.GetComponent(typeof(InventoryControl));
			if (invControl) invControl.AddRAM(_ramConsumed);
			_ramBeingUsed = false;
		}
		
		Destroy(gameObject);
	}
	
	protected override void TryKnockback(Collider other) {
		// Tilts the push upward. A target due east gives (1,0,0); adding (0,0.5,0) gives
		// (1,0.5,0), which normalizes to about (0.89,0.45,0).
		Vector3 dir = (other.transform.position - transform.position);
		dir.Normalize();
		dir = dir + new Vector3(0, 0.5f, 0);
		dir.Normalize();
		
		other.SendMessage("AddImpact", new ImpactPacket(dir, 50, Originator), SendMessageOptions.DontRequireReceiver);
	}
	
	public override string Description () {
		return "Proximity Mine";
	}
	
	public override void OnDrawGizmos () {
		if (DrawGizmos) Gizmos.DrawSphere(transform.position, _triggerRadius);
	}
}
