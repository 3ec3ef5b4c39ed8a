using UnityEngine;

/// <summary>
/// Health of an enemy's root object: when none is left the enemy dies and is removed.
/// </summary>
public class Status : MonoBehaviour {
	public int health = 50;

	public void ApplyDamage(int damage, Vector3 force)
	{
		health -= damage;
		if (health <= 0) {
			Destroy(gameObject);
		}
	}
}
