using UnityEngine;

/// <summary>
/// Base of what a bullet can strike: RootObject is the object whose Status takes the damage, and
/// Sounds are its impact clips.
/// </summary>
public class AS_BulletHiter : MonoBehaviour {
	public GameObject RootObject;
	public AudioClip[] Sounds = new AudioClip[0];

	public virtual void OnHit(RaycastHit hit, AS_Bullet bullet)
	{
		bullet.Stop();
	}

	public void AddAudio(Vector3 point)
	{
		if (Sounds.Length > 0) {
			AudioSource.PlayClipAtPoint(Sounds[Random.Range(0, Sounds.Length)], point);
		}
	}
}
