// Stand-in for Standard Assets' CharacterMotor script (Unity Standard Assets, Character Controllers), for running Black Ice without Unity.
using System;
using UnityEngine;

// Moves the player's CharacterController each physics step: it walks along its facing from the Horizontal and Vertical
// axes at the max speeds while canControl is set, gravity pulls it down to the ground, and an upward velocity set
// from outside (a jump) carries it until it lands.
[RequireComponent(typeof(CharacterController))]
public class CharacterMotor : MonoBehaviour
{
	public bool canControl = true;
	public CharacterMotorMovement movement = new CharacterMotorMovement();
	[NonSerialized] public bool grounded = true;

	private CharacterController controller;

	void Awake()
	{
		controller = (CharacterController)GetComponent(typeof(CharacterController));
	}

	void FixedUpdate()
	{
		Vector3 velocity = movement.velocity;
		Vector3 walk = canControl ? new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical")) : Vector3.zero;
		if (walk.magnitude > 1)
			walk = walk.normalized;
		walk = transform.TransformDirection(new Vector3(walk.x * movement.maxSidewaysSpeed, 0, walk.z * (walk.z > 0 ? movement.maxForwardSpeed : movement.maxBackwardsSpeed)));
		velocity.x = walk.x;
		velocity.z = walk.z;
		if (grounded)
			velocity.y = Mathf.Min(0, velocity.y) - movement.gravity * Time.deltaTime;
		else
			velocity.y = Mathf.Max(velocity.y - movement.gravity * Time.deltaTime, -movement.maxFallSpeed);
		Vector3 lastPosition = transform.position;
		controller.Move(velocity * Time.deltaTime);
		movement.velocity = (transform.position - lastPosition) / Time.deltaTime;
		if (controller.isGrounded && movement.velocity.y < 0) movement.velocity.y = 0;
		grounded = controller.isGrounded;
	}

	public void SetVelocity(Vector3 velocity)
	{
		grounded = false;
		movement.velocity = velocity;
	}
}

[Serializable]
public class CharacterMotorMovement
{
	public float maxForwardSpeed = 10.0f;
	public float maxSidewaysSpeed = 10.0f;
	public float maxBackwardsSpeed = 10.0f;
	public float gravity = 10.0f;
	public float maxFallSpeed = 20.0f;
	[NonSerialized] public Vector3 velocity;
}
