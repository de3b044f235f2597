/*
 * An enemy affix that drops a mine at ground level under its host every _cooldown seconds (3 from
 * Awake). Each mine deals double the host's damage, uses the host's color and lasts 20 seconds.
 * Meanwhile a sphere child's texture tiling is animated each physics step.
 */
using UnityEngine;

[System.Serializable]
public class Minelayer : EnemyAffix {
	private Transform Sphere;
	private Transform Cube;
	
	public void Awake () {
		Sphere = transform.FindChild("Sphere");
		Cube = transform.FindChild("Cube");
		_cooldown = 3f;
	}
	
	public override void Start () {
		base.Start();
		Cube.renderer.material.color = Enemy.GetColor();
	}
	
	public void FixedUpdate () {
		TryFire();
		UpdateSphere();
	}
	
	public void TryFire () {
		if (Time.time < _nextFireTime) return;
		
		_nextFireTime = Time.time + _cooldown;
		
		// Ability particle 2 serves as the mine prefab; it must carry a MineManager for the
		// SetupMine call below.
		GameObject mine = AbilityContainer.instance.getAbilityParticle(2);
		GameObject projectile = null;
		
		Vector3 dropLocation = transform.position;
		// Mines sit just above y = 0 instead of at the host's height.
		dropLocation.y = 0.05f;
		
		projectile = (GameObject) Instantiate(mine, dropLocation, Quaternion.identity);
		projectile.transform.parent = GameObject.Find("Temporary Objects").transform;
		
		MineManager mineScript = (MineManager) projectile.GetComponent(typeof(MineManager));
		DamagePacket baseDamage = Enemy.GetDamage();
		baseDamage.Damage = baseDamage.Damage * 2;
		// A RAM amount of 0 leaves the mine's _ramBeingUsed false, so nothing is refunded when it
		// dies.
		mineScript.SetupMine(baseDamage, Enemy.GetColor(), 20f, 0);
	}
	
	public override string GetDescription () {
		return "Minelayer";
	}
	
	private void UpdateSphere() {		
		if (!Sphere.active) Sphere.active = true;
		
		Vector2 offset = Sphere.renderer.material.mainTextureScale;
		// Uses the same wrapping tiling animation as MineManager, but with no arm delay.
		offset.x = offset.x + 0.1f;
		offset.y = offset.y + 0.1f;
		
		if (offset.x > 5) offset.x = 0.2f;
		if (offset.y > 5) offset.y = 0.2f;
		
		Sphere.renderer.material.mainTextureScale = offset;
	}
}
