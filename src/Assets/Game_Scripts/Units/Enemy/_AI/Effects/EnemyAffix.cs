/*
 * Base for affixes attached under an enemy. Start fetches the host EnemyAI from the parent. If a
 * HealthManager exists among the affix's children, Start gives it half the host's max health and
 * the host's originator.
 */
using UnityEngine;

[System.Serializable]
public partial class EnemyAffix : MonoBehaviour {
	protected float _cooldown = 3f;
	protected float _range = 20f;
	protected float _accuracy = 4f;
	protected float _nextFireTime = 0.5f;
	
	public virtual void Start () {
		Enemy = (EnemyAI) transform.parent.GetComponent(typeof(EnemyAI));
		HealthManager health = (HealthManager) transform.GetComponentInChildren(typeof(HealthManager));
		if (health) {
			health.SetMaxHealth((int) (Enemy.GetMaxHealth() * 0.5f));
			health.SetOriginator(Enemy.GetOriginator());
		}
	}
	
	public virtual void Die () {
		Destroy(gameObject);
	}
	
	public virtual string GetDescription () {
		return "";
	}
	
	protected virtual bool IsInLineOfSight (Transform target) {
		RaycastHit hit = new RaycastHit();
		Vector3 rayDirection = target.position - transform.position;
		// True only when the first collider the ray hits is the target itself, so anything in
		// between blocks sight.
		if (Physics.Raycast(transform.position, rayDirection, out hit) && hit.transform == target)
			return true;
		else
			return false;
	}
}
