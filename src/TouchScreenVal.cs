using UnityEngine;

/// <summary>
/// Reads the touch inside one screen area. The flag says whether the view is pulled by the finger
/// (true) or not (false, the reverse).
/// </summary>
public class TouchScreenVal {
	Rect area;
	Vector2 began;

	public TouchScreenVal(Rect area)
	{
		this.area = area;
	}

	// How far the touch that moves inside the area moved this frame; zero when there is none.
	public Vector2 OnDragDirection(bool pull)
	{
		foreach (Touch touch in Input.touches) {
			if (touch.phase == TouchPhase.Moved && area.Contains(touch.position))
				return pull ? touch.deltaPosition : -touch.deltaPosition;
		}
		return Vector2.zero;
	}

	// From where the touch inside the area began to where it is now, while it is held.
	public Vector2 OnTouchDirection(bool pull)
	{
		foreach (Touch touch in Input.touches) {
			if (!area.Contains(touch.position))
				continue;
			if (touch.phase == TouchPhase.Began)
				began = touch.position;
			if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
				return pull ? touch.position - began : began - touch.position;
		}
		return Vector2.zero;
	}
}
