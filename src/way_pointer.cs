/*
 * Moves an enemy toward its current waypoint each frame, switches between two waypoints on
 * pistol_pointer triggers, and plays a death clip when a Bullet hits. While functionState is 1,
 * Update calls Accell and then Slow. Accell turns toward the waypoint and adds accel squared to
 * the speed, capped at speedLimit; Slow multiplies the speed by inertia. reset zeroes the motion
 * settings and marks the enemy dead, recover restores the defaults, and the alarm methods and idle
 * stop acceleration until stay resumes walking.
 */
using UnityEngine;
using System.Collections;

public class way_pointer : MonoBehaviour {
	
	private float currentSpeed ;
	/// <summary>
	/// 1 while moving; wait sets it to 0, after which Update does nothing.
	/// </summary>
	private float functionState;
	private bool accelState;
	private bool slowState;
	private Transform waypoint;
	public float accel = 0.6f;
	public float inertia = 0.9f;
	public float speedLimit = 10.0f;
	public float minSpeed = 1.0f;
	public float stopTime =1.0f;
	public float rotationDamping = 6.0f;
	public Transform[] waypoints;
	/// <summary>
	/// Index 0 or 1 into waypoints. Start takes the first waypoint from it and OnTriggerEnter
	/// switches it.
	/// </summary>
	public int WPindexPointer;
	public bool isDone;
	public bool smoothRotation = true;
	// for enemy control
	public bool isDead;
	public Transform myEnemy;
	public bool shooted;

	public void OnAlarm_pistol()
	{
		myEnemy.animation.Play("MG_TwoHands_pointing_staying");
		accel=0;		
	}
	
	public void OnAlarm_guner()
	{
		myEnemy.animation.Play("Pointing_standing");
		accel=0;
	}

	/// <summary>
	/// Zeroes every motion setting, so Accell adds nothing and Slow's zero inertia drops the speed
	/// to 0 at once. OnTriggerEnter reaches it through SendMessage.
	/// </summary>
	private void reset()
	{
		accel=0;
		rotationDamping=0;
		smoothRotation=false;
		inertia=0;
		speedLimit=0;
		minSpeed=0;
		isDead=true;
	}
	
	/// <summary>
	/// Restores the declared defaults but leaves isDead unchanged.
	/// </summary>
	private void recover()
	{
		inertia = 0.9f;
		speedLimit = 10.0f;
		minSpeed = 1.0f;
		smoothRotation = true;
		
		accel = 0.6f;
		rotationDamping = 6.0f;
	}
	
	void Start () 
	{
		functionState=1;
		myEnemy=this.gameObject.transform;
		waypoint=waypoints[WPindexPointer];
	}
	
	/// <summary>
	/// Both steps run in the same frame, so the speed gains accel squared and is then scaled by
	/// inertia. With the defaults, a start from rest gives 0.36, then 0.324 by the end of the
	/// frame.
	/// </summary>
	void Update ()
	{	
			if(functionState==1)
			{
			Accell();
			}
			if(functionState == 1)
			{
			Slow();
			}
	}
	
	/// <summary>
	/// Stops acceleration and crossfades the standing-aim clip that matches the object's name,
	/// unless the enemy is dead.
	/// </summary>
	IEnumerator idle()
	{
	yield return new WaitForSeconds(0);
	// Started first so walking resumes 5 s later unless stop() has set shooted or the enemy has died.
	StartCoroutine("stay");
		accel=0;
	if(myEnemy.gameObject.name == "enemy_pistol" && !isDead )
	{
	
	myEnemy.animation.clip=animation["MG_TwoHands_pointing_staying"].clip;
	myEnemy.animation.CrossFade("MG_TwoHands_pointing_staying");
		}
	 else if(myEnemy.gameObject.name == "enemy_gunner"&& !isDead)
	{
	myEnemy.animation.clip=animation["Pointing_standing"].clip;
	myEnemy.animation.CrossFade("Pointing_standing");
		}
	}
	
	public void stop()
	{
		shooted=true;
	}
	
	/// <summary>
	/// After five seconds, restores motion and crossfades the walking clip for the object's name,
	/// but only if the enemy was neither shot nor killed.
	/// </summary>
	IEnumerator stay()
	{
		yield return new WaitForSeconds(5);
	if(!shooted && !isDead)
	{
	recover();
	if(myEnemy.gameObject.name == "enemy_pistol")
	{
		myEnemy.animation.clip=animation["MG_Casual_walk"].clip;
		myEnemy.animation.CrossFade("MG_Casual_walk");
	}
	else if(myEnemy.gameObject.name == "enemy_gunner")
	{
		myEnemy.animation.clip=animation["Walking"].clip;
		myEnemy.animation.CrossFade("Walking");
	}
	}
	}
	
	
	/// <summary>
	/// A pistol_pointer trigger switches between waypoint 0 and 1, with isDone following the index,
	/// and enables only the waypoint now targeted. A Bullet spawns blood where it hit and plays the
	/// death clip for the pistol or guner tag. It then disables the collider so the enemy cannot be
	/// hit again, resets motion and tells stats that one target is down.
	/// </summary>
	void OnTriggerEnter(Collider point)
	{
	 if(point.gameObject.tag == "pistol_pointer")
		{
			if(WPindexPointer==0 && !isDone)
		   {
			WPindexPointer=1;
			waypoint=waypoints[WPindexPointer];
			isDone=true;
			waypoints[0].gameObject.SetActiveRecursively(false);
			waypoints[1].gameObject.SetActiveRecursively(true);
			}
 			else if(WPindexPointer==1 && isDone)
			{
				WPindexPointer=0;
				waypoint=waypoints[WPindexPointer];
				isDone=false;
				waypoints[0].gameObject.SetActiveRecursively(true);
				waypoints[1].gameObject.SetActiveRecursively(false);
				}
		}
		
	if(point.gameObject.tag=="Bullet")
		{
				if(this.gameObject.tag=="pistol")
				{
				Instantiate(Resources.Load("particles/blood"),point.transform.position,Quaternion.identity);
				animation.clip=animation["MG_Die_on_belt"].clip;
				animation.CrossFade("MG_Die_on_belt");
				this.gameObject.collider.enabled=false;
				if(this.GetComponent<way_pointer>()!=null || this.GetComponent<AnimControler>()!=null)
				{
				this.gameObject.SendMessage("reset");
				}
				GameObject.Find("stats").SendMessage("target",1);
				}
				if(this.gameObject.tag=="guner")
				{
				Instantiate(Resources.Load("particles/blood"),point.transform.position,Quaternion.identity);
				animation.clip=animation["Daying_on_belt"].clip;
				animation.CrossFade("Daying_on_belt");
				this.gameObject.collider.enabled=false;
				GameObject.Find("stats").SendMessage("target",1);
				if(this.GetComponent<way_pointer>()!=null || this.GetComponent<AnimControler>()!=null)
				{
				this.gameObject.SendMessage("reset");
				}
				}
		}
	}
	
	/// <summary>
	/// Does nothing while no waypoint is set. Rotation eases toward the waypoint at rotationDamping
	/// times deltaTime per frame.
	/// </summary>
	void Accell()
	{
		if (accelState ==false)
		{
			accelState = true;
			slowState = false;
		}

		if (waypoint )
		{ 
			if (smoothRotation)
			{
			var rotation = Quaternion.LookRotation(waypoint.position - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation,rotation, Time.deltaTime * rotationDamping);
			}
			currentSpeed += accel * accel;
			transform.Translate(0, 0, Time.deltaTime * currentSpeed);
			if (currentSpeed >= speedLimit)
			{
			  currentSpeed = speedLimit;
			}
		}
	}
	
	/// <summary>
	/// The speed decays by inertia each frame. When it equals minSpeed exactly, it is set to 0 and
	/// wait starts, which ends movement after stopTime.
	/// </summary>
	void Slow()
	{
		if (slowState ==false)
		{
			accelState = false;
			slowState = true;
		}
		
		currentSpeed = currentSpeed * inertia;
		
		transform.Translate(0, 0, Time.deltaTime * currentSpeed);
		
		if (currentSpeed == minSpeed)
		{
		currentSpeed=0;
		StartCoroutine("wait");
	}
	}

	IEnumerator wait()
	{
	yield return new WaitForSeconds(stopTime);
	
	functionState=0;
	}
	}
