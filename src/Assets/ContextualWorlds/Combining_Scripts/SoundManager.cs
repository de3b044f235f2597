/*
 * Plays sound effects scaled by a shared volume taken from the Sound Volume preference, either on
 * a given AudioSource or on the Player object's source. The overloads that use Player need Start
 * to have run first, since Start assigns it.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class SoundManager : MonoBehaviour
{
	[NonSerialized] static GameObject Player;
	
	public virtual void Start ()
	{
		SetVolume();
		Player = GameObject.Find("Player");
	}
	
	[NonSerialized] static private float _soundVolume = 1;
	
	public virtual void SetVolume ()
	{
		_soundVolume = PlayerPrefs.GetFloat("Sound Volume", 1f);
	}
	
	
	static public void Play (AudioSource source, AudioClip clip)
	{
		if(!clip)return;
		// The source volume is clamped, scaled for the one-shot and then restored, and the clip
		// also gets _soundVolume as its scale. Example: preference 0.5 and source volume 0.8 play
		// with the source at 0.4 and a scale of 0.5.
		var vol = Mathf.Clamp(source.volume, 0, 1);
		source.volume = _soundVolume * vol;
		source.PlayOneShot(clip, _soundVolume);
		source.volume = vol;
	}
	
	static public void Play (AudioSource source, AudioClip clip, float pitch)
	{
		if(!clip)return;
		source.pitch = pitch;
		var vol = Mathf.Clamp(source.volume, 0, 1);
		source.volume = _soundVolume * vol;
		source.PlayOneShot(clip, _soundVolume);
		source.volume = vol;
	}
	
	static public void Play (AudioClip clip, float pitch)
	{
		if(!clip)return;
		Player.audio.pitch = pitch;
		Play(clip);
		// Pitch is reset to 1 afterwards, not to its earlier value.
		Player.audio.pitch = 1f;
	}
	
	static public void Play (AudioClip clip, float pitch, float volume)
	{
		if(!clip)return;
		var vol = Mathf.Clamp(Player.audio.volume, 0, 1);
		Player.audio.volume = volume * vol;
		Play(clip, pitch);
		Player.audio.volume = vol;
	}
	
	static public void Play (AudioClip clip)
	{
		if(!clip)return;
		Play(Player.audio, clip);
	}
	
	static public IEnumerator PlayAfterDelay(AudioClip clip, float delay)
	{
		// The delay only takes effect when this is run through StartCoroutine.
		if (!clip)yield break;
		yield return new WaitForSeconds(delay);
		Play(Player.audio, clip);
	}
	
	static public void PlayClipAtPoint(AudioClip clip, Vector3 point)
	{
		if(!clip)return;
		AudioSource.PlayClipAtPoint(clip, point, _soundVolume);
	}
	
	static public void PlayLoop (AudioSource source, AudioClip clip)
	{
		if(!clip)return;
		var vol = Mathf.Clamp(source.volume, 0, 1);
		source.loop = true;
		// Unlike Play, the scaled volume stays on the source, because the loop keeps playing.
		source.volume = _soundVolume * vol;
		source.clip = clip;
		source.Play();
	}
}
