/*
 * Turns the object toward Player, and when a ray aimed at Heli first hits an object named Heli,
 * sends playerHealth with true to stats.
 */
using UnityEngine;

public class active : MonoBehaviour {
	GameObject myPlayer;
	RaycastHit hitt;
	// Use this for initialization
	void Start () {
		myPlayer = GameObject.Find("Player");
	}
	
	// Update is called once per frame
	void Update () {
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(myPlayer.transform.position - transform.position), 3 * Time.deltaTime);
		Vector3 fwd = GameObject.Find("Heli").transform.position - transform.position;
		 // The ray reaches 1000 units, and any collider in between stops the message.
		 if (Physics.Raycast (transform.position, fwd, out hitt, 1000)){
		 Debug.DrawRay(transform.position, fwd);
		 if(hitt.collider.gameObject.name=="Heli")
		 {GameObject.Find("stats").SendMessage("playerHealth",true);}
		}
	}
}
