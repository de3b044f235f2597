/*
 * Tints its material with the originator's EnemyAI color on the first Update after SetOriginator
 * provides one, then stops checking.
 */
using UnityEngine;

[System.Serializable]
public class AcidProjectile : MonoBehaviour
{
	private bool _haventSetColor = true;
	private Transform Originator;
	
	public void Update () {
		if (_haventSetColor && Originator) {
			renderer.material.SetColor("_TintColor", ((EnemyAI)Originator.GetComponent(typeof(EnemyAI))).GetColor());
			_haventSetColor = false;
		}
	}
	
	public void SetOriginator (Transform value) {
		Originator = value;
	}
}
