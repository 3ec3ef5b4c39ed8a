using UnityEngine;

/// <summary>
/// The rifle on M24_Gun; Zooming is true while its scope is open.
/// </summary>
public class Gun : MonoBehaviour {
	public bool Zooming;
}
