using UnityEngine;

/// <summary>
/// Reads the touch that began inside a screen Rect: its movement this frame, and its direction
/// from where it began. The bool of each call turns the vertical axis over.
/// </summary>
public class TouchScreenVal {

	private Rect touchRect;
	private bool tracking;
	private Vector2 beganAt;
	private Vector2 lastAt;

	public TouchScreenVal (Rect rect) {
		touchRect = rect;
	}

	public Vector2 OnDragDirection (bool flip) {
		Vector2 move = Vector2.zero;
		Touch t;
		if (Tracked (out t)) {
			move = t.position - lastAt;
			lastAt = t.position;
		}
		return Flip (move, flip);
	}

	/// <summary>
	/// At most length 1.
	/// </summary>
	public Vector2 OnTouchDirection (bool flip) {
		Vector2 direction = Vector2.zero;
		Touch t;
		if (Tracked (out t)) {
			direction = t.position - beganAt;
			if (direction.magnitude > 1)
				direction = direction.normalized;
		}
		return Flip (direction, flip);
	}

	// A touch that ends is still read by the first call of its frame.
	private bool Tracked (out Touch touch) {
		touch = new Touch ();
		if (Input.touchCount == 0)
			return false;
		touch = Input.GetTouch (0);
		if (touch.phase == TouchPhase.Began) {
			tracking = touchRect.Contains (touch.position);
			beganAt = lastAt = touch.position;
		}
		bool tracked = tracking;
		if (touch.phase == TouchPhase.Ended)
			tracking = false;
		return tracked;
	}

	private Vector2 Flip (Vector2 v, bool flip) {
		return flip ? new Vector2 (v.x, -v.y) : v;
	}
}
