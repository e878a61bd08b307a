using UnityEngine;

public class SwipeControls : MonoBehaviour {

	public enum SwipeDirection { Null, Left, Right, Up, Down }

	public float minswipedistance = 50f;
	Vector3 startpos;
	bool pressed;

	void Update () {
		trackpress ();
	}

	// The release is taken after every Update, so a swipe that ends in this frame is still given.
	void LateUpdate () {
		if (Input.GetMouseButtonUp (0)) {
			pressed = false;
		}
	}

	void trackpress () {
		if (Input.GetMouseButtonDown (0)) {
			startpos = Input.mousePosition;
			pressed = true;
		}
	}

	// Gives the direction once for each press, as soon as the pointer has moved far enough.
	public SwipeDirection getSwipeDirection () {
		// Called here as well, so a press that starts in this frame counts even when this runs
		// before Update.
		trackpress ();
		if (!pressed)
			return SwipeDirection.Null;
		Vector3 delta = Input.mousePosition - startpos;
		if (Mathf.Abs (delta.x) < minswipedistance && Mathf.Abs (delta.y) < minswipedistance)
			return SwipeDirection.Null;
		// Cleared here, so one press gives only one direction.
		pressed = false;
		// A tie goes vertical: a delta of (60, 60) gives Up.
		if (Mathf.Abs (delta.x) > Mathf.Abs (delta.y))
			return delta.x > 0 ? SwipeDirection.Right : SwipeDirection.Left;
		return delta.y > 0 ? SwipeDirection.Up : SwipeDirection.Down;
	}
}
