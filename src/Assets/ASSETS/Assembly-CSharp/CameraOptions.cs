using System;
using UnityEngine;

// Camera Options - view distance and field of view from the options.
[Serializable]
public class CameraOptions : MonoBehaviour
{
	
	public void Start () {
		ApplyCameraOptions();
	}
	
	public virtual void ApplyCameraOptions () {
		Camera cam = (Camera)GetComponent(typeof(Camera));
		cam.farClipPlane = PlayerPrefs.GetFloat("Camera Far Clip Plane", 500f);
		cam.fieldOfView = PlayerPrefs.GetFloat("Camera Field Of View", 80f);
	}
}
