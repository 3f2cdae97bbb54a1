// Stand-ins for the engine's Standard Assets that the scripts use (CharacterMotor, MouseLook,
// DragRigidbody), with only the members the scripts call.
using UnityEngine;

// Moves its object by inputMoveDirection times the speed, each second, while canControl.
public class CharacterMotor : MonoBehaviour {
	public class CharacterMotorMovement {
		public float maxForwardSpeed = 3;
	}

	public CharacterMotorMovement movement = new CharacterMotorMovement();
	public bool canControl = true;
	public Vector3 inputMoveDirection;
	public bool inputJump;

	void Update() {
		if (canControl)
			transform.position += inputMoveDirection * (movement.maxForwardSpeed * Time.deltaTime);
	}
}

// Turns its object to rotationX degrees about the vertical axis.
public class MouseLook : MonoBehaviour {
	public float rotationX;

	void Update() {
		transform.rotation = Quaternion.AngleAxis(rotationX, Vector3.up);
	}
}

// Only the type, which the player's GUI looks for.
public class DragRigidbody : MonoBehaviour {}
