/*
 * Applies 50 damage and a push force to the root object's Status, when it has one, on blast
 * triggers and bullet hits, and reports each event to the "stats" object by message. Bullet hits
 * on factory, garage or ws tags spawn an artillery effect and switch this object off; other hits
 * spawn blood and sparks and play a sound.
 */
using UnityEngine;

public class Hit_Body : AS_BulletHiter
{	
	public AudioClip[] hit_sound;
		
	public void OnTriggerEnter (Collider b)
	{
		// Only colliders tagged "_blast" cause damage; anything else entering the trigger is
		// ignored.
		if (b.collider.gameObject.tag == "_blast") {
			if (RootObject.GetComponent<Status> ()) {
				// The force points from the blast to this body, scaled by a whole number from 50 to 149.
				RootObject.GetComponent<Status> ().ApplyDamage (50, (transform.position-b.collider.gameObject.transform.position).normalized*Random.Range(50, 150));
				GameObject.Find ("stats").SendMessage ("target", 1);
			}
		}	
	}
	public override void OnHit (RaycastHit hit, AS_Bullet bullet)
	{		
		if (RootObject.GetComponent<Status> ()) {
			// Damage is applied before the tag checks, so every bullet hit deals it, pushing along
			// the bullet's flight direction.
			RootObject.GetComponent<Status> ().ApplyDamage (50, bullet.transform.forward*Random.Range(50, 150));
		}
		if (hit.collider.gameObject.tag == "_factory1" ||
		    hit.collider.gameObject.tag == "_factory2" ||
		    hit.collider.gameObject.tag == "_factory3" ||
		    hit.collider.gameObject.tag == "_factory4") {
			Instantiate (Resources.Load ("particles/ArtilleryStrike"), hit.point, Quaternion.identity);
			gameObject.collider.enabled = false;
			gameObject.SetActive(false);
			GameObject.Find ("stats").SendMessage ("blasted_bf", 1);
		} else {
			if (hit.collider.gameObject.tag == "_garage1" || hit.collider.gameObject.tag == "_garage2") {
				Instantiate (Resources.Load ("particles/ArtilleryStrike"), hit.point, Quaternion.identity);
				gameObject.collider.enabled = false;
				gameObject.SetActive(false);
				GameObject.Find ("stats").SendMessage ("blasted_bg", 1);
			} else {
				if (hit.collider.gameObject.tag == "_ws1" || hit.collider.gameObject.tag == "_ws2") {
					Instantiate (Resources.Load ("particles/ArtilleryStrike"), hit.point, Quaternion.identity);
					gameObject.collider.enabled = false;
					gameObject.SetActive(false);
					GameObject.Find ("stats").SendMessage ("blasted_bws", 1);
				} else {				
					Instantiate (Resources.Load ("particles/blood"), hit.point, Quaternion.identity);
					Instantiate (Resources.Load ("particles/SparkBullet"), hit.point, Quaternion.identity);
					// The integer Range excludes its upper bound, so the index stays within the
					// array; the clip plays at the Player's position, not the hit point.
					AudioSource.PlayClipAtPoint (hit_sound [Random.Range (0, hit_sound.Length)], GameObject.Find ("Player").transform.position);
					GameObject.Find ("stats").SendMessage ("target", 1);
					Debug.Log (hit.collider.gameObject);
				}
			}
		}
			// These run on every branch, even after this object was deactivated above.
			AddAudio(hit.point);
			base.OnHit (hit, bullet);
		
	}
}
