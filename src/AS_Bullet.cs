using UnityEngine;

/// <summary>
/// A fired bullet: each frame the ray of its step finds what it strikes, else it flies on until
/// its range is spent.
/// </summary>
public class AS_Bullet : MonoBehaviour {
	public float Speed = 300;
	public float Range = 1000;
	private float flown;

	void Update()
	{
		float step = Speed * Time.deltaTime;
		RaycastHit hit;
		if (Physics.Raycast(transform.position, transform.forward, out hit, step)) {
			transform.position = hit.point;
			// Alerts the enemies near the shot.
			GameObject.Find("stats").SendMessage("Activated", hit.point);
			AS_BulletHiter hiter = hit.collider.GetComponent<AS_BulletHiter>();
			if (hiter) {
				hiter.OnHit(hit, this);
			} else {
				Stop();
			}
			return;
		}
		transform.position += transform.forward * step;
		flown += step;
		if (flown > Range) {
			Stop();
		}
	}

	// The bullet is removed at the end of the frame, so its trigger still meets what it struck.
	public void Stop()
	{
		enabled = false;
		Destroy(gameObject);
	}
}
