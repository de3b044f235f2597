// Stand-in for Standard Assets' MouseLook script (Unity Standard Assets, Character Controllers), for running Black Ice without Unity.
using UnityEngine;

// Turns its transform with the mouse: the player's body around y (MouseX), the camera up and down (MouseY).
public class MouseLook : MonoBehaviour
{
	public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 15F;
	public float sensitivityY = 15F;

	// Each frame while enabled, by this frame's Mouse X and Mouse Y times the sensitivity, from where it faces now; up and down within 60 degrees.
	void Update()
	{
		if (axes != RotationAxes.MouseY)
			transform.Rotate(0, Input.GetAxis("Mouse X") * sensitivityX, 0);
		if (axes != RotationAxes.MouseX)
		{
			float x = transform.localRotation.eulerAngles.x, y = transform.localRotation.eulerAngles.y;
			float up = Mathf.Clamp((x > 180 ? 360 - x : -x) + Input.GetAxis("Mouse Y") * sensitivityY, -60, 60);
			transform.localRotation = Quaternion.Euler(-up, y, 0);
		}
	}
}
