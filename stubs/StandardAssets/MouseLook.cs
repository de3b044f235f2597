// Stand-in for Standard Assets' MouseLook script (Unity Standard Assets, Character Controllers), for running Black Ice without Unity.
using UnityEngine;

// Turns its transform with the mouse: the player's body around y (MouseX), the camera up and down (MouseY).
public class MouseLook : MonoBehaviour
{
	public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 15F;
	public float sensitivityY = 15F;
}
