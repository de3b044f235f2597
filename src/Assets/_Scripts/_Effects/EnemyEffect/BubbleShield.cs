/*
 * An enemy affix that rescans its radius every 0.25 seconds. It sends AddShield to newly found
 * Enemy-tagged units that pass the host's color check, and RemoveShield to listed units no longer
 * in range. _shielded holds the previous scan, and comparing it with the new scan decides who
 * gains and who loses the bonus.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class BubbleShield : EnemyAffix {
	private int _shieldValue = 20;
	
	private float _radius = 5f;
	private float _updateRate = 0.25f;
	private float _nextUpdateTime;
	
	private Array _shielded = new Array();
	
	private float _rotate = 50f;
	
	public override void Start () {
		base.Start();
		// Replaces the default of 20 with the host's max health, so the bonus scales with the
		// host.
		_shieldValue = Enemy.GetMaxHealth();
	}
	
	public void FixedUpdate () {
		transform.Rotate(0, _rotate * Time.fixedDeltaTime, 0);
		UpdateShield();
	}
	
	public void SetShieldValue (int value) {
		_shieldValue = value;
	}
	
	public void SetRadius (float value) {
		float parentScale = transform.parent.localScale.x;
		// Divides by the parent's x scale because this object inherits it, and doubles because a
		// unit sphere's radius is half its scale. Radius 5 under a parent of scale 2 gives local
		// scale 5.
		float newScale = value / parentScale * 2;
		transform.localScale = new Vector3(newScale, newScale, newScale);
		_radius = value;
	}
	
	private void UpdateShield() {
		if (Time.time < _nextUpdateTime) return;
		_nextUpdateTime = Time.time + _updateRate;
		
		Array newShielded = new Array();
		
		Collider[] hits = Physics.OverlapSphere(transform.position, _radius);
		for (int i=0; i<hits.Length; i++) {
			Transform tform = hits[i].transform;
			
			if (tform.CompareTag("Enemy")) {
				//if this unit is not already shielded, add the bonus
				if (!isShielded(tform)) {
					// If the host lacks EnemyAI, the unit is skipped and also left out of
					// newShielded.
					EnemyAI aiScript = (EnemyAI) transform.parent.GetComponent(typeof(EnemyAI));
					if (!aiScript) {
						continue;
					}
					if (aiScript.CompareColor(tform)) tform.SendMessage("AddShield", _shieldValue, SendMessageOptions.DontRequireReceiver);
				}
				// Every Enemy-tagged unit in range is recorded here, regardless of the color
				// check.
				newShielded.Add(tform);
			}
		}
		
		for (int i=0; i<_shielded.length; i++) {
			Transform test = (Transform) _shielded[i];
			// Entries for destroyed units test false and are skipped.
			if (!test) {
				continue;
			}
			
			//if the shielded unit is not present in the newShielded container already, remove it
			bool canRemove = true;
			for (int j=0; j<newShielded.length; j++) if (test == newShielded[j]) canRemove = false;
			if (canRemove) test.SendMessage("RemoveShield", _shieldValue, SendMessageOptions.DontRequireReceiver);
		}
			
		// This scan's set becomes the baseline for the next comparison.
		_shielded = newShielded;
	}
	
	private bool isShielded (Transform tform) {
		for (var i=0; i<_shielded.length; i++) {
			// A null or destroyed transform returns false.
			if (!tform) return false;
			if (tform == _shielded[i]) return true;
		}
		return false;
	}
	
	public override void Die () {
		// Unlike the base Die, this hides the renderer without destroying the object, and strips
		// the bonus from every unit still listed.
		this.renderer.active = false;
		for (int i=0; i<_shielded.length; i++) {
			Transform tform = (Transform) _shielded[i];
			if (!tform) {
				continue;
			}
			tform.SendMessage("RemoveShield", _shieldValue, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public override string GetDescription () {
		return "Shielding";
	}
}
