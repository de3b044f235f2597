/*
 * An enemy affix that lobs acid at the host's target, at most once every 5 seconds. It fires only
 * when the target is within 20 units and in line of sight. The shot lands at a random ground point
 * up to _accuracy units off in x and z. The shot is a LobProjectile built from effect helper 0,
 * flying with effect projectile 0 and leaving effect particle 0 on landing.
 */
using UnityEngine;

[System.Serializable]
public class AcidSpitter : EnemyAffix {
	private Transform Sphere;
	
	public void Awake () {
		Sphere = transform.FindChild("Sphere");
		_cooldown = 5f;
		_accuracy = 4f;
		_range = 20f;
	}
	
	public override void Start () {
		base.Start();
		Sphere.renderer.material.SetColor("_TintColor", Enemy.GetColor());
	}
	
	public void FixedUpdate () {
		TryFire();
		UpdateSphere();
	}
	
	public void TryFire () {
		if (Time.time < _nextFireTime) return;
		
		Transform target = Enemy.GetTarget();
		if (!target) return;
		if (Vector3.Distance(target.position, transform.position) > _range) return;
		if (!IsInLineOfSight(target)) return;
		
		// The cooldown restarts only when a shot is fired, so a failed range or sight check is
		// retried on the next physics step.
		_nextFireTime = Time.time + _cooldown;
		
		GameObject enemyMarkerPrefab = EffectContainer.instance.getEffectHelper(0);
		GameObject projectile = null;
		
		Vector3 targetLocation = target.position;
		targetLocation.x = targetLocation.x + Random.Range(-_accuracy, _accuracy);
		// The landing point is flattened to just above ground level.
		targetLocation.y = 0.001f;
		targetLocation.z = targetLocation.z + Random.Range(-_accuracy, _accuracy);
		
		Vector3 spawnLocation = transform.position + new Vector3(0, 1.5f, 0);
		projectile = (GameObject) Instantiate(enemyMarkerPrefab, spawnLocation, Quaternion.identity);
		projectile.transform.parent = GameObject.Find("Temporary Objects").transform;

		LobProjectile projScript = (LobProjectile) projectile.GetComponent(typeof(LobProjectile));
		// transform.parent is passed as the enemy, so the landing effect receives the host through
		// SetEnemy.
		projScript.Setup(Enemy.GetOriginator(), transform.parent, spawnLocation, targetLocation, 	
			EffectContainer.instance.getEffectProjectile(0), EffectContainer.instance.getEffectParticle(0));
	}
	
	public override string GetDescription () {
		return "Acid Spitter";
	}
	
	private void UpdateSphere() {
		// Spins the sphere 30 degrees per second around y.
		Sphere.transform.Rotate(new Vector3(0, 30 * Time.deltaTime, 0));
	}
}
