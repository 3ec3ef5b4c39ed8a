/*
 * Plays the assigned clip on a loop after a delay of 9 seconds in level 0, or 3.5 seconds in any
 * other level.
 */
using System.Collections;
using UnityEngine;

public class after_alarm : MonoBehaviour {

	public AudioClip mySound;
	AudioSource ad;

	// Use this for initialization
	void Start () {
		ad = GetComponent<AudioSource>();
		StartCoroutine("playAfterAlarm");
		// This runs after StartCoroutine but still in time, since the coroutine waits before
		// calling Play.
		ad.clip = mySound;

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator playAfterAlarm(){
		if(Application.loadedLevel == 0){
			yield return new WaitForSeconds(9);
		ad.Play();
		ad.loop = true;
		}
		else{
			yield return new WaitForSeconds(3.5F);
			ad.Play();
			ad.loop = true;
		}
	}
}
