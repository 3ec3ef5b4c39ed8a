/*
 * Level-select button: it shows an unlocked or locked texture by comparing its level number with
 * the saved "level_comp" progress value. When a touch ends over it, it loads the scene for that
 * level. Start sets progress to 2 when the key is unset or zero, so levels below 2 are open on
 * first launch. Update hands the button's name to load, which checks the name against progress
 * again before sending LoadNextLevel to this same object.
 */
using UnityEngine;

public class load_levels : MonoBehaviour {
	
	public Texture2D unlocked;
	public Texture2D locked;
	public int level;
	private string level_name;
	public AudioClip click_sound;
	
	
	void Start () {
	if(PlayerPrefs.GetInt("level_comp") == 0)// set the level unlock to lavel 2 for 0 level
	{
		PlayerPrefs.SetInt("level_comp",2);
	}
	
	
	//less level = unlock
		if(level < PlayerPrefs.GetInt("level_comp"))
		{
			guiTexture.texture = unlocked;
		} else {
			guiTexture.texture = locked;
		}
	}
	void Update () {
		
		if ( Input.touchCount > 0 ) {
			if(level < PlayerPrefs.GetInt("level_comp")){//less level = unlock
			foreach (Touch touch in Input.touches) {
      		if (touch.phase == TouchPhase.Began && guiTexture.HitTest (touch.position) ) {
	   
	   		level_name = guiTexture.name;
			
      		}
      		if (touch.phase == TouchPhase.Ended  && guiTexture.HitTest (touch.position)) {
	   	level_name = guiTexture.name;
		
		load();
		
      		}
    		}
			}
		}
	}
	void click_it()
	{
		//click sound
		 if(Application.loadedLevel > 0) {
					 // In a game scene the clip plays at the object named Player, not at this
					 // button.
					 AudioSource.PlayClipAtPoint(click_sound, GameObject.Find("Player").transform.position);
				}	else {
					 AudioSource.PlayClipAtPoint(click_sound, transform.position);
					}
	}
	
	void LoadNextLevel()
	{
		click_it();
		// The scene index comes from the level field, not from the number in the button's name.
		Application.LoadLevel(level);
	}
	
	void load()
	{
		// Each branch requires the name's number to be below level_comp, so level_comp 3 allows
		// only level_1 and level_2. Any name outside level_1 to level_8 loads nothing.
		if(level_name == "level_1" && 1 < PlayerPrefs.GetInt("level_comp")) {
			gameObject.SendMessage("LoadNextLevel");
		}
		else if(level_name == "level_2" && 2 < PlayerPrefs.GetInt("level_comp")) {
			gameObject.SendMessage("LoadNextLevel");
		}
		else if(level_name == "level_3" && 3 < PlayerPrefs.GetInt("level_comp")) {
			gameObject.SendMessage("LoadNextLevel");
		}
		else if(level_name == "level_4"   && 4 < PlayerPrefs.GetInt("level_comp")) {
			gameObject.SendMessage("LoadNextLevel");
		}
		else if(level_name == "level_5" && 5 < PlayerPrefs.GetInt("level_comp")) {
			gameObject.SendMessage("LoadNextLevel");
		}
		else if(level_name == "level_6" && 6 < PlayerPrefs.GetInt("level_comp")) {
			gameObject.SendMessage("LoadNextLevel");
		}
		else if(level_name == "level_7" && 7 < PlayerPrefs.GetInt("level_comp")) {
			gameObject.SendMessage("LoadNextLevel");
		}
		else if(level_name == "level_8" && 8 < PlayerPrefs.GetInt("level_comp")) {
			gameObject.SendMessage("LoadNextLevel");
		}
	}
}
