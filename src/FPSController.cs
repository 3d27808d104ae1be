using UnityEngine;

/// <summary>
/// Turns and moves the player for FPSInputController.
/// </summary>
public class FPSController : MonoBehaviour {

	public float speed = 5f;
	// degrees turned for each pixel of aim
	public float aimSensitivity = 0.2f;

	private float yaw;
	private float pitch;
	private float boost = 1f;
	private float breath;

	/// <summary>
	/// Yaw by x, pitch by y; holding the breath damps the turn.
	/// </summary>
	public void Aim (Vector2 aim) {
		float turn = aimSensitivity / (1f + breath);
		yaw += aim.x * turn;
		pitch += aim.y * turn;
		transform.rotation = Quaternion.Euler(pitch, yaw, 0);
	}

	/// <summary>
	/// Moves along the player's own facing, scaled by speed, boost and the frame's time.
	/// </summary>
	public void Move (Vector3 direction) {
		transform.position += transform.rotation * direction * (speed * boost * Time.deltaTime);
	}

	public void Boost (float factor) {
		boost = factor;
	}

	public void Holdbreath (float amount) {
		breath = amount;
	}
}
