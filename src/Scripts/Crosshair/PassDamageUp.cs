/*
 * Forwards every TakeDamage packet a child receives, unchanged, to its parent.
 */
using UnityEngine;

[System.Serializable]
public class PassDamageUp : MonoBehaviour
{
	virtual public void TakeDamage(DamagePacket packet)
	{
		transform.parent.SendMessage("TakeDamage", packet, SendMessageOptions.DontRequireReceiver);
	}
}
