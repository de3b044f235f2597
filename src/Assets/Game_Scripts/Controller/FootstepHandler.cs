/*
 * Plays one randomly chosen clip from FootStepSounds, at a random pitch between MinPitch and
 * MaxPitch, each time OnFootstep is called.
 */
using UnityEngine;

[System.Serializable]
public class FootstepHandler : MonoBehaviour
{
	public AudioClip[] FootStepSounds;
	public float MinPitch = 1f;
	public float MaxPitch = 1f;
	
	public void OnFootstep() {
		float pitch = Random.Range(MinPitch, MaxPitch);
		
		SoundManager.Play(audio, FootStepSounds[Random.Range(0, FootStepSounds.Length)], pitch);
	}
}
