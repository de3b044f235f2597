/*
 * Carries an object from a start point to an end point at constant ground speed along a
 * sine-shaped arc. Setup spawns an in-air effect as a child. On arrival the object spawns an
 * on-hit effect, passes it the originator and enemy by SendMessage, and destroys itself. Setup
 * records the start time and distance that FixedUpdate uses to compute progress.
 */
using UnityEngine;

[System.Serializable]
public class LobProjectile : MonoBehaviour
{
	
	private float _speed = 15f;
	private float _trajectoryHeight = 3f;
	
	private GameObject _inAirPrefab;
	private GameObject _onHitPrefab;
	
	private Vector3 _startLocation = new Vector3(0, 0, 0);
	private Vector3 _endLocation = new Vector3(0, 0, 0);
	private Transform _originator;
	private Transform _enemy;
	
	private float _startTime = 5f;
	private bool _ready = true;
	private float _totalDistance;
	
	public void Start() {
		_totalDistance = Vector3.Distance(_startLocation, _endLocation);
	}
	
	public void FixedUpdate () {	
		if (!_ready) return;
		
		// Progress is distance covered over total distance. With speed 15 and a 30-unit lob, 1
		// second in gives delta 15 and factor 0.5.
		float delta = (Time.time - _startTime) * _speed;
		float factor = delta / _totalDistance;	// 0 to 1
		
		// A factor of 1 or more, or one that is not a number, ends the flight.
		if (!(factor < 1)) {
			DepositPayload();
			return;
		}
		
		// The straight-line position is set first; the arc height is then added on top of it.
		transform.position = Vector3.Lerp(_startLocation, _endLocation, factor);
		
		// The arc peaks at _trajectoryHeight when factor is 0.5, since sin(π/2) is 1, and is 0 at
		// both ends.
		float heightCurve = _trajectoryHeight * Mathf.Sin(factor * Mathf.PI);
		
		Vector3 position = transform.position;
		position.y = position.y + heightCurve;
		transform.position = position;
	}
	
	private void DepositPayload() {
		GameObject effect = (GameObject) Instantiate(_onHitPrefab, transform.position, Quaternion.identity);
		effect.transform.parent = GameObject.Find("Temporary Objects").transform;
		// These messages do not require receivers, so on-hit prefabs without SetOriginator or
		// SetEnemy handlers still work.
		effect.SendMessage("SetOriginator", _originator, SendMessageOptions.DontRequireReceiver);
		effect.SendMessage("SetEnemy", _enemy, SendMessageOptions.DontRequireReceiver);
		
		Destroy(gameObject);
	}
	
	public void Setup (Transform orig, Transform enemy, Vector3 start, Vector3 end, GameObject inAir, GameObject onHit) {
		_originator = orig;
		_enemy = enemy;
		_startLocation = start;
		_endLocation = end;
		_inAirPrefab = inAir;
		_onHitPrefab = onHit;
		
		_startTime = Time.time;
		_totalDistance = Vector3.Distance(_startLocation, _endLocation);
		
		GameObject effect = (GameObject) Instantiate(_inAirPrefab, transform.position, Quaternion.identity);
		effect.transform.parent = transform;
		
		_ready = true;
	}
}
