/*
 * Runs one hack of a server. StartHack finds the BuildingManager, marks the inventory as hacking,
 * and sets the length from the server's loot level and the icebreaker's speed. Update counts down
 * each frame and ends the hack in one of two ways: it cancels if the player strays out of range,
 * or it completes when time runs out. Both ways go through StopHack, which clears the hacking
 * flag, refunds the icebreaker's RAM, restores the music and destroys this object. Update does
 * nothing until StartHack has run.
 */
using UnityEngine;

// The link between the icebreaker and the server being hacked
[System.Serializable]
public class LinkController : MonoBehaviour
{
	private Transform Player;
	private InventoryControl inventory;
	private Icebreaker icebreaker;
	private BuildingManager building;
	
	private Vector3 _hackPoint;
	private float _hackLength;
	private float _timeRemaining;
	private bool _hacking = false;
	
	public virtual void StartHack(Transform player, RaycastHit hit, Icebreaker breaker)
	{
		Player = player;
		icebreaker = breaker;
		inventory = Player.GetComponent(typeof(InventoryControl)) as InventoryControl;
		
		// The server is the hit object's parent or grandparent
		building = hit.transform.parent.GetComponent(typeof(BuildingManager)) as BuildingManager;
		if (building == null)
			building = hit.transform.parent.parent.GetComponent(typeof(BuildingManager)) as BuildingManager;
		
		_hackPoint = hit.point;
		_hacking = true;
		inventory.IsHacking = true;
		building.StartHack(_hackPoint, icebreaker.getRange());
		
		// Bigger servers take longer, faster icebreakers take less
		float speed = icebreaker.getDamage() * (1 + inventory.GetAffixTotal(Affix.HackSpeed) * 0.01f);
		_hackLength = building.getLootLevel() / speed;
		_timeRemaining = _hackLength;
		
		if (MusicPlayer.instance) MusicPlayer.instance.PlayHackMusic();
	}
	
	public virtual void Update()
	{
		if (!_hacking) return;
		
		_timeRemaining -= Time.deltaTime;
		
		// Only horizontal distance counts, because y is zeroed, so a height difference alone never
		// breaks the link.
		Vector3 offset = Player.position - _hackPoint;
		offset.y = 0;
		// Range is checked first, so leaving range on the last frame cancels instead of
		// completing.
		if (offset.magnitude > icebreaker.getRange())
			CancelHack();
		else if (_timeRemaining <= 0)
		{
			building.EndHack();
			StopHack();
		}
	}
	
	public virtual void CancelHack()
	{
		if (!_hacking) return;
		building.CancelHack();
		StopHack();
	}
	
	// Killing Black Ice shortens the hack
	public virtual void ReduceHackTimeRemaining(float seconds)
	{
		// This can push the time below zero; the next Update then completes the hack, and
		// GetTimeRemaining clamps it to 0.
		_timeRemaining -= seconds;
		DamageFlashManager.instance.FlashHackTime();
	}
	
	public virtual float GetTimeRemaining()
	{
		return Mathf.Max(0, _timeRemaining);
	}
	
	public virtual float GetHackLength()
	{
		return _hackLength;
	}
	
	private void StopHack()
	{
		_hacking = false;
		inventory.IsHacking = false;
		// RAM comes back whether the hack completed or was cancelled.
		inventory.AddRAM(icebreaker.getRamConsumed());
		if (MusicPlayer.instance) MusicPlayer.instance.PlayStandardGameMusic();
		// Destroys its own GameObject, so each hack needs a new link.
		Destroy(gameObject);
	}
}
