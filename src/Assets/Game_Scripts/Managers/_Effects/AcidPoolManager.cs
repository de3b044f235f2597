/*
 * A lingering acid pool. Once Setup runs with an enemy attached, it takes half of that enemy's
 * damage and tints its Quad child in the enemy's color. Every _cooldown seconds it then sends
 * TakeDamage to each non-friendly collider within _radius.
 */
using UnityEngine;

[System.Serializable]
public class AcidPoolManager: Effect
{
	private Transform Quad;
	
	public override void Awake () {
		Quad = transform.FindChild("Quad");
		_damage = new DamagePacket(5, null, false);
		_cooldown = 0.5f;
		_duration = 8f;
		_radius = 4.23f;
	}
	
	protected override void TryDamage () {
		Collider[] hits = Physics.OverlapSphere(transform.position, _radius);

		for (int i=0; i<hits.Length; i++) {
			Transform hit = hits[i].transform;
			
			if (isFriendly(hit)) {
				continue;
			}
			
			hit.SendMessage("TakeDamage", _damage, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public override void SetColor (Color value) {
		_color = value;
		Quad.renderer.material.SetColor("_TintColor", _color);
	}
	
	protected override void Setup () {
		if (!Enemy) {
			Destroy(gameObject);
			return;
		}
		
		EnemyAI aiScript = (EnemyAI) Enemy.GetComponent(typeof(EnemyAI));
		
		if (!aiScript) {
			Debug.Log("Error: No enemyAI!");
			return;
		}
		
		_damage = aiScript.GetDamage();
		// Halves the copied damage with a floor of 1, then truncates: 7 becomes 3.5 and then 3,
		// while 1 becomes 0.5 and is raised to 1.
		_damage.Damage = (int) Mathf.Max(1, _damage.Damage * 0.5f);
		SetColor(aiScript.GetColor());
		// Damage ticks start 0.5 seconds after setup and repeat every _cooldown, which Awake sets
		// to 0.5.
		InvokeRepeating("TryDamage", 0.5f, _cooldown);
		StartCoroutine(WaitThenDie());
	}
	
	public override string Description () {
		return "Acid Pool";
	}
}
