// Stand-in for the CharacterMotor standard asset: moves its CharacterController by inputMoveDirection
// (units a second), with gravity, and jumps baseHeight + extraHeight high when inputJump comes while grounded.
using System;
using UnityEngine;

public class CharacterMotor : MonoBehaviour
{
	public class Movement
	{
		public Vector3 velocity;
		public float gravity = 20;
	}

	public class Jumping
	{
		public float baseHeight = 1;
		public float extraHeight = 1;
		public bool jumping;
	}

	public Vector3 inputMoveDirection;
	public bool inputJump;
	public Movement movement = new Movement();
	public Jumping jumping = new Jumping();

	void Update()
	{
		CharacterController controlador = GetComponent<CharacterController>();
		Vector3 v = movement.velocity;
		v.x = inputMoveDirection.x;
		v.z = inputMoveDirection.z;
		if (controlador.isGrounded && inputJump && !jumping.jumping)
		{
			v.y = (float)Math.Sqrt(2 * movement.gravity * (jumping.baseHeight + jumping.extraHeight));
			jumping.jumping = true;
		}
		v.y -= movement.gravity * Time.deltaTime;
		controlador.Move(v * Time.deltaTime);
		if (controlador.isGrounded && v.y < 0)
		{
			v.y = 0;
			jumping.jumping = false;
		}
		movement.velocity = v;
	}

	public void SetVelocity(Vector3 velocity) { movement.velocity = velocity; }
}
