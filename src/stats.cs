/*
 * Keeps the game state for a shooting scene: a countdown shown as mm:ss, a remaining-target count
 * read from and written to a GUI text, player health drawn as a shrinking bar, and three
 * destruction counters that set completion flags. Each frame, Update checks whether the loaded
 * scene's win condition is met or whether time or health has run out, then runs Level_Status.
 * Level_Status swaps menus, creates an interstitial ad object and stops the helicopter. Menus are
 * toggled by index into menues, and progress is stored in PlayerPrefs under level_comp, which
 * Start sets to 2 when it is unset.
 */
using UnityEngine;
using System.Collections;

public class stats : MonoBehaviour {

	public GUIText Targettxt;
	
	/// <summary>
	/// Remaining-target count. Start parses it from the target_cal text and target lowers it; any
	/// value below 1 meets the scene's target goal.
	/// </summary>
	public int temp;
	
	/// <summary>
	/// Latches once the level ends by a win or a loss, so Update starts Level_Status only once.
	/// </summary>
	public bool isTarget;
	public int currentLevel;
	public GUIText TxtTime;
	public int seconds;
	public int minutes;
	public float gameTime;
	public GameObject[] animCont;
	public GameObject[] sparkCont;
	private float dist; // distance
	public AudioClip[] playerHit;
	public GameObject[] destroyed;
	public GameObject heliSmoke;
	public string[] animString;
	private bool isHitSound;
	public GUITexture power;
	public float pHealth=100;
	private bool isDemaged;
	private bool isExit;
	/// <summary>
	/// While true, the timer stops counting and playerHealth no longer drains health; it is set
	/// when the level ends or through dStop.
	/// </summary>
	public bool isDestroyed;
	public bool checkLevel;
	public GameObject[] menues;
	
	public int bf_count;
	
	public bool isBf;

	public int bws_count;
	
	public bool isWs;

	public int bg_count;
	
	public bool isBg;

	/// <summary>
	/// Plays a random hit clip at the Player's position two seconds after starting, then clears
	/// isHitSound so a later playerHealth call can start another.
	/// </summary>
	IEnumerator hitSound()
	{
		yield return new WaitForSeconds(2);
		if(isHitSound )
		{
			if(GameObject.Find("Player") != null)
			{
				AudioSource.PlayClipAtPoint(playerHit[Random.Range(0,playerHit.Length)],GameObject.Find("Player").transform.position);
				isHitSound=false;
			}
		}
	}

	/// <summary>
	/// Starts hitSound only when none is pending. After two seconds, if h is true and play is still
	/// on, it cuts the power bar's x scale by 0.0001, shifts the bar by 0.00005 in x, and takes
	/// 0.05 off pHealth in any scene past index 0. The first drop below 50 turns heliSmoke on,
	/// once.
	/// </summary>
	IEnumerator playerHealth(bool h)
	{
		if(!isHitSound)
		{
			StartCoroutine("hitSound");
			isHitSound=true;
			Debug.Log(isHitSound);
		}
		yield return new WaitForSeconds(2);
		if(h && !isDestroyed)
		{
		float scale; 
			scale=power.transform.localScale.x;
			scale-=0.0001f;
			float p=0.00005f;
			power.transform.position=new Vector3(power.transform.localPosition.x-p,power.transform.localPosition.y,power.transform.localPosition.z);
			power.transform.localScale=new Vector3(scale,power.transform.localScale.y,power.transform.localScale.z);
			if(Application.loadedLevel>0)
			{
				pHealth=pHealth-0.05f;
				h=false;
			}
			if(pHealth < 50 && !isDemaged )
			{
				heliSmoke.SetActive(true);
				isDemaged=true;
			}
		}
	}

	/// <summary>
	/// For each animCont entry within 30 units of hitPos, plays an alert clip chosen by object
	/// name: enem_pistol picks from all animString entries except the last two, and enem_gun picks
	/// from index 2 onward. It then adds an active component and enables the sparkCont entry at the
	/// same index, so the two arrays must line up.
	/// </summary>
	public void Activated( Vector3 hitPos)
	{
	
		for(int x= 0 ; x < animCont.Length ; x++)
		{
		if(animCont[x] !=null)
			{
				dist = Vector3.Distance(hitPos,animCont[x].transform.position);
				if(dist <30)
				{
					if(animCont[x].gameObject.name=="enem_pistol")
					{
					animCont[x].animation.Play(animString[Random.Range(0,animString.Length-2)]);
					}
					else if(animCont[x].gameObject.name=="enem_gun")
					{
					animCont[x].animation.Play(animString[Random.Range(2,animString.Length)]);
					}
					animCont[x].AddComponent("active");
					sparkCont[x].SetActiveRecursively(true);
				}
			}
		}
	}

   /// <summary>
   /// Shows or hides the music menu from the music preference: menu 11 in gameplay scenes and menu
   /// 7 in scene 0. Any other preference value leaves both menus as they are.
   /// </summary>
   void Awake()
    {
	if(PlayerPrefs.GetInt("music")==0 && Application.loadedLevel >0)
	{
		UnLoadMenu(11);
		    }
	   
	else if(PlayerPrefs.GetInt("music")==1 && Application.loadedLevel>0)
	{
		LoadMenu(11);
	    }
	else if(PlayerPrefs.GetInt("music")==1 && Application.loadedLevel==0)
	{
		LoadMenu(7);
	}
	else if(PlayerPrefs.GetInt("music")==0 && Application.loadedLevel==0)
	{
		UnLoadMenu(7);
	}
   	}
	void Start () 
	{
	
		if(GameObject.Find("radar")!=null)
		 {
		   // Stores the radar at menues[12] so that Update can hide it while a pause, game-over or
		   // level-up screen is present.
		   menues[12]=GameObject.Find("radar");
		     }
	if(GameObject.FindWithTag("target_cal")!=null)
	{
	Targettxt=GameObject.FindWithTag("target_cal").guiText;
	temp=int.Parse(Targettxt.text);
	}
	if(GameObject.FindWithTag("gtime")!=null)
	{TxtTime=GameObject.FindWithTag("gtime").guiText;
	    }
	
	// A level_comp of zero means no progress is stored yet. Setting it to 2 makes scene 1 count as
	// the next level to complete, because Update raises it only when level_comp minus the scene
	// index is 1.
	if(PlayerPrefs.GetInt("level_comp") != 0)
	{}
	else
	{
	   PlayerPrefs.SetInt("level_comp",2);
	                    }
	}
	
	public void setTime(float time)
	{
		gameTime=time;
	}
	
	/// <summary>
	/// x of 1 is a win and x of 2 a loss. Both show menu 9, hide menus 7 and 8 and turn off gun
	/// zoom. After 2 s or 0.5 s they show menu 5 or 4, create an object that holds an
	/// AdmobInterstitial component and tell Heli to stop. Any other value does nothing.
	/// </summary>
	IEnumerator Level_Status(int x)
	{
		if(x==1)
		{
		Gun gun = GameObject.Find("M24_Gun").GetComponent<Gun>();
		GameObject.Find("stats").SendMessage("LoadMenu",9);
		GameObject.Find("stats").SendMessage("UnLoadMenu",7);
		GameObject.Find("stats").SendMessage("UnLoadMenu",8);
		if(gun.Zooming)
		{
			gun.Zooming=false;
		}
		yield return new WaitForSeconds(2);
		LoadMenu(5);
		GameObject ai_up=new GameObject("AdInt_up");
		ai_up.AddComponent("AdmobInterstitial");
		GameObject.Find("Heli").SendMessage("stoped");
		
		}
		else if(x==2)
		{
		Gun gun = GameObject.Find("M24_Gun").GetComponent<Gun>();
		GameObject.Find("stats").SendMessage("LoadMenu",9);
		GameObject.Find("stats").SendMessage("UnLoadMenu",7);
		GameObject.Find("stats").SendMessage("UnLoadMenu",8);
			if(gun.Zooming)
			{
			gun.Zooming=false;
			}
		     yield return new WaitForSeconds(0.5f);
		     LoadMenu(4);
				GameObject ai_go=new GameObject("AdInt_go");
				ai_go.AddComponent("AdmobInterstitial");
		     GameObject.Find("Heli").SendMessage("stoped");
		}
	}
	
	public void dStop(bool ds)
	{
		isDestroyed=ds;
	}

	void Update () 
	{
	// Hides the radar whenever any overlay screen exists.
	if(GameObject.Find("pause_menu")||GameObject.Find("game_over")||GameObject.Find("level_up"))
	{
	   UnLoadMenu(12);
	}
		// In scene 0, Escape returns from the map to menu 1 or quits from the main screen. In
		// gameplay scenes it loads scene 0 from the map unless an overlay is open. isExit blocks
		// repeats until main is found again.
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			if(Application.loadedLevel==0 && !isExit)
			{
				if(GameObject.Find("map")!=null)
				{
				UnLoadMenu(2);
				LoadMenu(1);
				isExit=true;
				}
				else if(GameObject.Find("main")!=null)
				{
				Application.Quit();
				isExit=true;
				}
			}
			if(Application.loadedLevel >0 && !isExit)
			{
				if(GameObject.Find("pause_menu") || GameObject.Find("game_over") || GameObject.Find("level_up"))
				{
			return;
			                     }
				if(GameObject.Find("map"))
				{
				 Application.LoadLevel(0);
				 isExit=true;
				}
			}
		}
		
		if(GameObject.Find("main"))
		{
		isExit=false;
		}
		
		// Example: a gameTime of 125.7 gives minutes 2 and seconds 5, shown as 02:05. The time is
		// read before deltaTime is subtracted.
		if( gameTime > 0 && !isDestroyed)
		{
		minutes=Mathf.FloorToInt(gameTime/60);
		seconds=Mathf.FloorToInt(gameTime -  ( minutes*60));
		gameTime-=Time.deltaTime;
		TxtTime.text=string.Format("{00:00}:{01:00}",minutes,seconds);
		}
		// Scenes 1, 2 and 5 are won on targets alone; the later scenes also need the destruction
		// flags set by the blasted_ methods.
		if(Application.loadedLevel==1||Application.loadedLevel==2 || Application.loadedLevel==5)
		{
		
		if(temp<1 && !isTarget)
		{
		isTarget=true;
				// Progress advances only when this scene is the furthest one reached, e.g.
				// level_comp 3 in scene 2. Replaying an earlier scene still shows the win menu but
				// leaves level_comp unchanged.
				if(PlayerPrefs.GetInt("level_comp")-Application.loadedLevel==1)
				{PlayerPrefs.SetInt("level_comp",PlayerPrefs.GetInt("level_comp")+1);
				StartCoroutine("Level_Status",1);}
				else
				{
				StartCoroutine("Level_Status",1);
				}
				Debug.Log(PlayerPrefs.GetInt("level_comp"));

				isDestroyed=true;
		}
		
		}
		if(Application.loadedLevel == 3)
		{
			if(temp<1 && !isTarget && isBg)
			{
			isTarget=true;
				if(PlayerPrefs.GetInt("level_comp")-Application.loadedLevel==1)
				{PlayerPrefs.SetInt("level_comp",PlayerPrefs.GetInt("level_comp")+1);
				StartCoroutine("Level_Status",1);}
				else
				{
				StartCoroutine("Level_Status",1);
				}
				isDestroyed=true;
				isBg = false;
			}
			
		}
		if(Application.loadedLevel == 4)
		{
			if(temp<1 && !isTarget && isWs)
			{
			isTarget=true;
			isDestroyed=true;
				if(PlayerPrefs.GetInt("level_comp")-Application.loadedLevel==1)
				{PlayerPrefs.SetInt("level_comp",PlayerPrefs.GetInt("level_comp")+1);
				StartCoroutine("Level_Status",1);}
				else
				{
				StartCoroutine("Level_Status",1);
				}
				isWs = false;
			}
			
		}
		if(Application.loadedLevel == 6)
		{
			if(temp<1 && !isTarget && isBg && isWs)
			{
			isTarget=true;
			isDestroyed=true;
				if(PlayerPrefs.GetInt("level_comp")-Application.loadedLevel==1)
				{PlayerPrefs.SetInt("level_comp",PlayerPrefs.GetInt("level_comp")+1);
				StartCoroutine("Level_Status",1);}
				else
				{
				StartCoroutine("Level_Status",1);
				}
				Debug.Log(PlayerPrefs.GetInt("level_comp"));
				isWs = false;
				isBg = false;
			}
			
		}
		if(Application.loadedLevel == 7)
		{
			if(temp<1 && isBf && !isTarget && isBg && isWs)
			{
			isTarget=true;
			isDestroyed=true;
				if(PlayerPrefs.GetInt("level_comp")-Application.loadedLevel==1)
				{PlayerPrefs.SetInt("level_comp",PlayerPrefs.GetInt("level_comp")+1);
				StartCoroutine("Level_Status",1);}
				else
				{
				StartCoroutine("Level_Status",1);
				}
				Debug.Log(PlayerPrefs.GetInt("level_comp"));
				isWs = false;
				isBg = false;
				isBf = false;
			}
			
		}
		if(Application.loadedLevel == 8)
		{
			if(temp<1 && isBf && !isTarget && isBg && isWs)
			{
			isTarget=true;
			isDestroyed=true;
				if(PlayerPrefs.GetInt("level_comp")-Application.loadedLevel==1)
				{PlayerPrefs.SetInt("level_comp",PlayerPrefs.GetInt("level_comp")+1);
				StartCoroutine("Level_Status",1);}
				else
				{
				StartCoroutine("Level_Status",1);
				}
				Debug.Log(PlayerPrefs.GetInt("level_comp"));
				isWs = false;
				isBg = false;
				isBf = false;
			}
			
		}
		
		
		// A loss fires when time or health falls below zero, but only if no win has already
		// latched isTarget.
		if(gameTime < 0 || pHealth< 0)
		{
		if(!isTarget)
		{
		StartCoroutine("Level_Status",2);
		isTarget=true;
			isDestroyed=true;
		}
		}
		// Runs once: records the first of level_1 to level_4 found in the scene and keeps the
		// screen from sleeping.
		if(!checkLevel)
		{
			for(int x=1;x<5;x++)
			{
			if(GameObject.Find("level_"+x) !=null )
			{
			currentLevel=x;
			break;
				}
			}
			checkLevel=true;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}
	}
	
	
	/// <summary>
	/// Subtracts x from the count and shows the result. Once the count is exactly 0, further hits
	/// are ignored.
	/// </summary>
	public void target(int x)
	{
		if(temp==0)
		return;
		temp-=x;
		
		Targettxt.text=""+temp;
	
	}
	
	/// <summary>
	/// index must lie within menues. Both LoadMenu and UnLoadMenu are also called by name through
	/// SendMessage.
	/// </summary>
	public void LoadMenu(int index)
	{
		menues[index].SetActiveRecursively(true);
	
	}
	
	public void UnLoadMenu(int index)
	{
		menues[index].SetActiveRecursively(false);
	
	}
	
	
	/// <summary>
	/// Fires on reaching exactly 4: enables destroyed[2], sets isBf and sets the _fText label to 0.
	/// </summary>
	public void blasted_bf(int bf)
	{
		bf_count+=bf;
		if(bf_count == 4)
		{
		destroyed[2].SetActiveRecursively(true);
		isBf=true;
		GameObject.Find("_fText").guiText.text="0";
		}
	}
	
	/// <summary>
	/// Fires at exactly 2: enables destroyed[1], sets isWs and sets _wsText to 0.
	/// </summary>
	public void blasted_bws(int bws)
	{
		bws_count+=bws;
		if(bws_count == 2)
		{
		destroyed[1].SetActiveRecursively(true);
		isWs=true;
		GameObject.Find("_wsText").guiText.text="0";
		}
	}

	/// <summary>
	/// Fires at exactly 2: enables destroyed[3], sets isBg and sets _gText to 0.
	/// </summary>
	public void blasted_bg(int bg)
	{
		bg_count+=bg;
		if(bg_count == 2)
		{
		destroyed[3].SetActiveRecursively(true);
		isBg=true;
		GameObject.Find("_gText").guiText.text="0";
		}
	}
}
