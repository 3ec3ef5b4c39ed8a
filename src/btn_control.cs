using UnityEngine;

/// <summary>
/// One instance sits on each on-screen button; the GUITexture's object name selects the action, so
/// renaming a button object changes what it does.
/// </summary>
public class btn_control : MonoBehaviour {
	private GameObject gHand;
	private string btn_type;
	public Texture2D normalPlay;
	public Texture2D pressPlay;
	public int no;
	public Gun g;
	public GameObject[] enemy;
	public AudioClip zoom;
	public AudioClip zoomDelta;
	public int i;
	public AudioClip click_sound;
	
	
	/// <summary>
	/// Static so every button shares one sound and music state; each button's Start reads them back
	/// from PlayerPrefs.
	/// </summary>
	static bool isSound = true;
	static bool isMusic = true;
	
	void Start()
	{
		gHand = GameObject.Find("Player");
		isSound = PlayerPrefs.GetInt("sound") != 0;
		isMusic = PlayerPrefs.GetInt("music") != 0;
		if (GameObject.Find("M24_Gun"))
		{
			g = GameObject.Find("M24_Gun").GetComponent<Gun>  ();
		}
	}
	
	void Update () {
		//check state
		if(PlayerPrefs.GetInt("sound") == 0 && no == 10) {//check sound is on or off
			guiTexture.texture = pressPlay;
		} else if(PlayerPrefs.GetInt("music") == 0 && no == 11) {//check music is on or off
			guiTexture.texture = pressPlay;
		} else {
			guiTexture.texture = normalPlay;
		}
		
		
		// Each touch is tested against this button's own rectangle, so with several fingers down,
		// more than one button can act in the same frame.
		if ( Input.touchCount > 0 ) {
		foreach (Touch touch in Input.touches) {
       	if (touch.phase == TouchPhase.Began && guiTexture.HitTest (touch.position) ) {
	   		btn_type = guiTexture.name;
			guiTexture.texture = pressPlay;
      	}
		
		
		if (touch.phase == TouchPhase.Stationary && guiTexture.HitTest (touch.position) ) {
	   		btn_type = guiTexture.name;
			guiTexture.texture = pressPlay;
      	}
		
      	// Actions fire on release inside the button, not on press; lifting the finger outside
      	// cancels the action.
      	if (touch.phase == TouchPhase.Ended  && guiTexture.HitTest (touch.position)) {
        
	   	
	   	btn_type = guiTexture.name;
		guiTexture.texture = normalPlay;
		perform();
		// Both dispatchers run on every release; each one checks the current menu objects by name
		// on its own.
		perform_shoot();
      	}
		
		
    		}
		}
	}
	/// <summary>
	/// With an index of 0 this leaves zoom: the zoom button comes back and both adjust buttons are
	/// hidden.
	/// </summary>
	void chk_zoomIndex(int x)
	{
		if(x == 0)
		{
			GameObject.Find("stats").SendMessage("LoadMenu",9);
			GameObject.Find("stats").SendMessage("UnLoadMenu",7);
			GameObject.Find("stats").SendMessage("UnLoadMenu",8);
			// Assumes the M24_Gun object was found in Start; g is set nowhere else in this class.
			if(g.Zooming)
			{
				g.Zooming = false;
			}
			Debug.Log(x);
		}
	}
	
	void perform_shoot()
	{
		
		// While any overlay menu exists, the zoom and fire buttons do nothing.
		if(GameObject.Find("pause_menu") || GameObject.Find("game_over") || GameObject.Find("level_up")) { //prevents from pressing these buttons in more situation ex: pause_menu,game_over and level_up
			return;
		}
		
		
		
		if(btn_type == "zoom" ) {//zoom/unzoom
			// Zoom swaps its own button (menu 9) for the plus and minus buttons (menus 7 and 8);
			// chk_zoomIndex(0) does the reverse.
			GameObject.Find("stats").SendMessage("UnLoadMenu",9);
			GameObject.Find("stats").SendMessage("LoadMenu",7);
			GameObject.Find("stats").SendMessage("LoadMenu",8);
			gHand.SendMessage("Zoom");
		} else if (btn_type == "zoomPlus") {//zoom 1x
			gHand.SendMessage("ZoomAdjust", 1);
		} else if (btn_type == "zoomMinus") {//unzoom 1x
			gHand.SendMessage("ZoomAdjust", -1);
		} else if (btn_type == "fire") {//shoot
			gHand.SendMessage("Shoot");
		}
	}
	
	/// <summary>
	/// More than one menu block can match in a single call, since the menu checks are separate ifs.
	/// </summary>
	void perform()
	{
	
		//pause menu
		if(GameObject.Find("pause_menu")) {
		
			if(btn_type == "resume" ) {
				click();
				//resume count down timer
				GameObject.Find("stats").SendMessage("UnLoadMenu", 6);
				GameObject.Find("stats").SendMessage("LoadMenu",12);
				// Sends false to dStop here and true on pause, so the same message pauses and
				// resumes the countdown.
				GameObject.Find("stats").SendMessage("dStop",false);
				GameObject.Find("Heli").SendMessage("started");	
				
			} else if (btn_type == "replay") {
				click();
				//load current level
				Application.LoadLevel(Application.loadedLevel);
				GameObject.Find("stats").SendMessage("UnLoadMenu", 6);
			} else if (btn_type == "menu") {
				//load menu
				Application.LoadLevel(0);
				click();
			} 
			
		}
		
		//QuitMenu
		if(GameObject.Find("exit_menu")) {
			if(btn_type == "yes" ) {
				//quit game
				click();
				Application.Quit();
			}
			if(btn_type == "no") {
				//return to main menu
				click();
				GameObject.Find("stats").SendMessage("UnLoadMenu",3);
				GameObject.Find("stats").SendMessage("LoadMenu",1);
			}
		}
		
		//back from map
		if(GameObject.Find("map")) {
			if(btn_type == "menu"){
				//load menu
				click();
				// Loads the menu scene only from a game scene; in scene 0 it just swaps the map
				// menu (2) for the main menu (1).
				if(Application.loadedLevel>0)//check load scene is active
				{
					Application.LoadLevel(0);
					click();
				}			
				GameObject.Find("stats").SendMessage("UnLoadMenu",2);
				GameObject.Find("stats").SendMessage("LoadMenu",1);
			}
		}
		
		//game over menu
		if(GameObject.Find("game_over")) {
			if(btn_type == "replay") {
				//load last level
				Application.LoadLevel(Application.loadedLevel);
				click();
			} else if (btn_type == "menu") {
				//load menu
				Application.LoadLevel(0);
				click();
			}
		}
		
		//level complete menu
		if(GameObject.Find("level_up")) {
			if(btn_type == "map") {
				GameObject.Find("stats").SendMessage("UnLoadMenu",5);
				GameObject.Find("stats").SendMessage("LoadMenu",2);
			}
			 else if(btn_type == "replay") {//reply last leval without ingame menu
				//load last level
				click();
				Application.LoadLevel(Application.loadedLevel);
				GameObject.Find("stats").SendMessage("UnLoadMenu",5);
				// Level complete leaves the time scale changed, so replay and menu set it back to
				// 1 before play goes on.
				Time.timeScale = 1;
			} else if (btn_type == "menu") {//go back to menu without ingame menu
				//Time scale changes to normal
				Time.timeScale = 1;
				//load menu
				Application.LoadLevel(0);
				click();
			}
		}
		
		if(GameObject.Find("main")) {
			if(btn_type == "play") {
				//goto map
				click();
				GameObject.Find("stats").SendMessage("UnLoadMenu",1);
				GameObject.Find("stats").SendMessage("LoadMenu",2);
			}
			if(btn_type == "sound") {
				//set the sound
				 click();
				// Turning sound off also turns music off and saves both as 0; turning sound on
				// turns music back on.
				if(isSound)
				{
				AudioListener.volume = 0;
				isSound = false;
				 guiTexture.texture = pressPlay;
				 PlayerPrefs.SetInt("sound",0);
				 GameObject.Find("stats").SendMessage("UnLoadMenu",7);// unload music
				isMusic = false;
				PlayerPrefs.SetInt("music",0);
				}
				else
				{
					AudioListener.volume = 1;
					PlayerPrefs.SetInt("sound",1);
					isSound = true;
				 guiTexture.texture = normalPlay;
				 GameObject.Find("stats").SendMessage("LoadMenu",7);// load music
				 PlayerPrefs.SetInt("music",1);
				 isMusic = true;
				}
			}
			if(btn_type == "music" && Application.loadedLevel == 0) {
				//set the music and its is playable only in menu
				if(PlayerPrefs.GetInt("sound") != 0){
				 click();
				if(isMusic)
				{
				 GameObject.Find("stats").SendMessage("UnLoadMenu",7);// unload music
				 isMusic = false;
				 guiTexture.texture = pressPlay;
				 PlayerPrefs.SetInt("music",0);
				} else {
				 GameObject.Find("stats").SendMessage("LoadMenu",7);// load music
				 PlayerPrefs.SetInt("music",1);
				 isMusic = true;
				 guiTexture.texture = normalPlay;
				}
				}
			}
			if(btn_type == "exit" ) {
				click();
				GameObject.Find("stats").SendMessage("UnLoadMenu",1);
				GameObject.Find("stats").SendMessage("LoadMenu",3);
			}
		} else {
			//in game only buttons
			
			if(GameObject.Find("pause_menu") || GameObject.Find("game_over") || GameObject.Find("level_up")){ //prevents from pressing these buttons in more situation ex: pause_menu,game_over and level_up
				// Pause is ignored while an overlay menu is already showing.
				return;
			}
			
			if(btn_type == "pause") {//show pause menu
				
				click();
				// Pausing hides the zoom-adjust buttons and clears zoom, so the game resumes
				// unzoomed.
				GameObject.Find("stats").SendMessage("LoadMenu",9);
				GameObject.Find("stats").SendMessage("UnLoadMenu",7);
				GameObject.Find("stats").SendMessage("UnLoadMenu",8);
				GameObject.Find("stats").SendMessage("LoadMenu",6);
				GameObject.Find("stats").SendMessage("dStop",true);
				GameObject.Find("Heli").SendMessage("stoped");
				if(g.Zooming)//unzoom if zoomed
				{
					g.Zooming = false;
				}
				GameObject AdInt_pause = new GameObject("AdInt_pause");
				AdInt_pause.AddComponent("AdmobInterstitial");
			}
		}
		
		
	}
	//click sound
	void click()
	{
		// In a game scene the click plays at the Player object, which must exist; in scene 0 it
		// plays at the button.
		if(Application.loadedLevel > 0) {
					 AudioSource.PlayClipAtPoint(click_sound, GameObject.Find("Player").transform.position);
				}	else {
					 AudioSource.PlayClipAtPoint(click_sound, transform.position);
					}
	}
	
}
