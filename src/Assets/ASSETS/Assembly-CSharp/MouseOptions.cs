/*
 * Reads saved mouse inversion and sensitivity settings (default 10, not inverted) and writes them
 * into two MouseLook components: the horizontal value onto the Player object's, the vertical onto
 * the main camera's.
 */
using System;
using UnityEngine;

// Mouse Options - For your REAL monitor.
[Serializable]
public class MouseOptions : MonoBehaviour
{
	
	public void Start () {
		ApplyMouseOptions();
	}
	
	public virtual void ApplyMouseOptions () {
		bool mouseHorizFlip = PlayerPrefsX.GetBool("Invert Mouse Horizontal", false);
		bool mouseVertFlip = PlayerPrefsX.GetBool("Invert Mouse Vertical", false);
		float mouseSensX = PlayerPrefs.GetFloat("Mouse Sensitivity X", 10.0f);
		float mouseSensY = PlayerPrefs.GetFloat("Mouse Sensitivity Y", 10.0f);
		
		MouseLook playerMouseLook = null;
		GameObject player = GameObject.Find("Player");
		if (player) {
			playerMouseLook = (MouseLook)player.GetComponent(typeof(MouseLook));
		}
		MouseLook camMouseLook = (MouseLook)Camera.main.GetComponent(typeof(MouseLook));
		
		// Inversion is applied by negating the sensitivity, so a flipped horizontal of 10 becomes
		// -10; a missing component is simply skipped.
		if (playerMouseLook) {
			if (mouseHorizFlip) {
				playerMouseLook.sensitivityX = -mouseSensX;
			} else {
				playerMouseLook.sensitivityX = mouseSensX;
			}
		}
		
		if (camMouseLook) {
			if (mouseVertFlip) {
				camMouseLook.sensitivityY = -mouseSensY;
			} else {
				camMouseLook.sensitivityY = mouseSensY;
			}
		}
	}
	public void Main () {
	}
}
