using UnityEngine;

/// <summary>
/// Turns the player's view by a drag: yaw from its x, pitch from its y, sensitivity degrees a pixel.
/// </summary>
public class FPSController : MonoBehaviour {
	public float sensitivity = 0.1f;
	public float yaw;
	public float pitch;

	public void Aim(Vector2 direction)
	{
		yaw += direction.x * sensitivity;
		pitch += direction.y * sensitivity;
		transform.rotation = Quaternion.Euler(-pitch, yaw, 0);
	}
}
