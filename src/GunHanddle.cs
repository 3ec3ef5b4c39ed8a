using UnityEngine;

/// <summary>
/// On the Player: takes the HUD's Zoom, ZoomAdjust and Shoot messages for the gun on M24_Gun.
/// </summary>
public class GunHanddle : MonoBehaviour {
	public Gun CurrentGun;
	public int ZoomIndex;
	public int ZoomMax = 3;

	void Start()
	{
		CurrentGun = GameObject.Find("M24_Gun").GetComponent<Gun>();
	}

	public void Zoom()
	{
		CurrentGun.Zooming = true;
		ZoomIndex = 1;
	}

	// The minus button's chk_zoomIndex closes the scope at level 0.
	public void ZoomAdjust(int step)
	{
		ZoomIndex = Mathf.Clamp(ZoomIndex + step, 0, ZoomMax);
		GameObject.Find("zoomMinus").SendMessage("chk_zoomIndex", ZoomIndex);
	}

	// One bullet leaves the player's position along the player's view.
	public void Shoot()
	{
		GameObject bullet = new GameObject("bullet");
		bullet.tag = "Bullet";
		bullet.transform.position = transform.position;
		bullet.transform.rotation = transform.rotation;
		bullet.AddComponent<Collider>().isTrigger = true;
		bullet.collider.radius = 0.1f;
		bullet.AddComponent<AS_Bullet>();
	}
}
