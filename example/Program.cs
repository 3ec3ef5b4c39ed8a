// The start: does the engine's part on the engine stand-in. It builds each scene the scripts
// expect, feeds typed commands as touches and keys, and prints what the game shows.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Game
{
	static stats level;
	static int slot;

	public static void Main()
	{
		New();
		Console.WriteLine(Status());
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			Run(line);
			Console.WriteLine(Status());
		}
	}

	public static void New()
	{
		Engine.Boot(Build);
	}

	// tap NAME, drag DX DY, back, wait SECONDS
	public static void Run(string line)
	{
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 2 && word[0] == "tap")
		{
			GameObject button = GameObject.Find(word[1]);
			if (button == null || button.guiTexture == null)
			{
				Console.WriteLine("no button " + word[1] + " is showing");
				return;
			}
			Rect r = button.guiTexture.pixelInset;
			Vector2 at = new Vector2(r.x + r.width / 2, r.y + r.height / 2);
			Touch(TouchPhase.Began, at, Vector2.zero);
			Touch(TouchPhase.Ended, at, Vector2.zero);
		}
		else if (word.Length == 3 && word[0] == "drag")
		{
			// Centred on the left two thirds of the screen, moved in five steps.
			Vector2 step = new Vector2(float.Parse(word[1]) / 5, float.Parse(word[2]) / 5);
			Vector2 at = new Vector2(Screen.width / 3f - step.x * 2.5f, Screen.height / 2f - step.y * 2.5f);
			Touch(TouchPhase.Began, at, Vector2.zero);
			for (int i = 0; i < 5; i++)
			{
				at = new Vector2(at.x + step.x, at.y + step.y);
				Touch(TouchPhase.Moved, at, step);
			}
			Touch(TouchPhase.Ended, at, Vector2.zero);
		}
		else if (line.Trim() == "back")
		{
			Input.keysUp.Add(KeyCode.Escape);
			Engine.Frame();
		}
		else if (word.Length == 2 && word[0] == "wait")
		{
			for (int i = (int)Math.Round(double.Parse(word[1]) * 60); i > 0 && !Engine.quit; i--) Engine.Frame();
		}
		else
		{
			Console.WriteLine("unknown command: " + line);
		}
	}

	public static void Touch(TouchPhase phase, Vector2 at, Vector2 delta)
	{
		Input.touches = new[] { new Touch { phase = phase, position = at, deltaPosition = delta } };
		Engine.Frame();
	}

	public static string Status()
	{
		List<string> showing = new List<string>();
		foreach (GameObject menu in level.menues)
			if (menu != null && menu.activeInHierarchy) showing.Add(menu.name);
		GameObject gun = GameObject.Find("M24_Gun");
		string zoom = gun == null ? "-" : gun.GetComponent<Gun>().Zooming ? "x" + GameObject.Find("Player").GetComponent<GunHanddle>().ZoomIndex : "off";
		return string.Format("scene {0} | showing: {1} | time {2} | targets {3} | health {4:0.##} | zoom {5} | level_comp {6} | sound {7} music {8}",
			Application.loadedLevel, string.Join(" ", showing), level.TxtTime == null ? "-" : level.TxtTime.text,
			level.Targettxt == null ? "-" : level.Targettxt.text, level.pHealth, zoom,
			PlayerPrefs.GetInt("level_comp"), PlayerPrefs.GetInt("sound"), PlayerPrefs.GetInt("music"));
	}

	// Level 0 is the menu scene; 1 to 8 are missions, all of one layout.
	static void Build(int scene)
	{
		slot = 0;
		level = new GameObject("stats").AddComponent<stats>();
		level.menues = new GameObject[scene == 0 ? 8 : 13];
		GameObject map = Menu(2, "map");
		for (int n = 1; n <= 8; n++)
		{
			load_levels button = Button<load_levels>("level_" + n, map);
			button.level = n;
			button.unlocked = new Texture2D { name = "unlocked" };
			button.locked = new Texture2D { name = "locked" };
			button.click_sound = Clip("click");
		}
		Control("menu", map);
		if (scene == 0)
		{
			GameObject main = Menu(1, "main");
			main.SetActive(true);
			Control("play", main);
			Control("sound", main).no = 10;
			Control("music", main).no = 11;
			Control("exit", main);
			GameObject exit = Menu(3, "exit_menu");
			Control("yes", exit);
			Control("no", exit);
			Music(7);
			return;
		}
		level.gameTime = 90;
		Text("target_cal", "5").gameObject.tag = "target_cal";
		Text("gtime", "01:30").gameObject.tag = "gtime";
		level.power = new GameObject("power").AddComponent<GUITexture>();
		level.heliSmoke = Hidden("heliSmoke", null);
		level.destroyed = new GameObject[] { null, Hidden("ws_destroyed", null), Hidden("factory_destroyed", null), Hidden("garage_destroyed", null) };
		Text("_fText", "4");
		Text("_wsText", "2");
		Text("_gText", "2");
		level.animString = new string[] { "pistol_alert", "pistol_aim", "gun_alert", "gun_aim" };
		level.playerHit = new AudioClip[] { Clip("player_hit") };
		level.menues[1] = new GameObject("hud");
		GameObject over = Menu(4, "game_over");
		Control("replay", over);
		Control("menu", over);
		GameObject up = Menu(5, "level_up");
		Control("map", up);
		Control("replay", up);
		Control("menu", up);
		GameObject pause = Menu(6, "pause_menu");
		Control("resume", pause);
		Control("replay", pause);
		Control("menu", pause);
		level.menues[7] = Control("zoomPlus", null).gameObject;
		level.menues[8] = Control("zoomMinus", null).gameObject;
		level.menues[7].SetActive(false);
		level.menues[8].SetActive(false);
		level.menues[9] = Control("zoom", null).gameObject;
		Music(11);
		level.menues[12] = new GameObject("radar");
		Control("fire", null);
		Control("pause", null);

		GameObject player = new GameObject("Player");
		player.AddComponent<FPSInputController>();
		player.AddComponent<GunHanddle>();
		new GameObject("M24_Gun").AddComponent<Gun>();
		// Circles the player above the enemies' heads, turning at 30 units from each waypoint.
		GameObject heli = Body("Heli", new Vector3(-30, 10, -30), 3);
		AnimControler flight = heli.AddComponent<AnimControler>();
		flight.stop = 30;
		flight.Points = new GameObject[] { Spot(30, -30), Spot(30, 30), Spot(-30, 30), Spot(-30, -30) };
		heli.transform.rotation = Quaternion.LookRotation(new Vector3(1, 0, 0));

		// Bearings in degrees from the player's first view; a drag of 10 pixels turns one degree.
		level.animCont = new GameObject[] { Enemy("enem_pistol", At(0, 60)), Enemy("enem_gun", At(15, 60)), Enemy("enem_pistol", At(75, 86)) };
		level.sparkCont = new GameObject[3];
		for (int i = 0; i < 3; i++) level.sparkCont[i] = Hidden("spark", level.animCont[i]);
		Patrol("enemy_pistol", "pistol", 30);
		Patrol("enemy_gunner", "guner", 45);
		string[] buildings = { "_ws1", "_ws2", "_garage1", "_garage2", "_factory1", "_factory2", "_factory3", "_factory4" };
		for (int i = 0; i < buildings.Length; i++)
		{
			GameObject b = Hitter(buildings[i], At(i < 2 ? 60 + 15 * i : -15 * (i - 1), 80), 3);
			b.tag = buildings[i];
		}
		GameObject blast = Body("ArtilleryStrike", new Vector3(0, 0, 0), 10);
		blast.tag = "_blast";
		blast.collider.isTrigger = true;
		blast.SetActive(false);
		Resources.prefabs["particles/ArtilleryStrike"] = blast;
	}

	static Vector3 At(float bearing, float distance)
	{
		double a = bearing * Math.PI / 180;
		return new Vector3((float)(distance * Math.Sin(a)), 0, (float)(distance * Math.Cos(a)));
	}

	static GameObject Spot(float x, float z)
	{
		GameObject spot = new GameObject("heli_point");
		spot.transform.position = new Vector3(x, 10, z);
		return spot;
	}

	static GameObject Body(string name, Vector3 position, float radius)
	{
		GameObject body = new GameObject(name);
		body.transform.position = position;
		body.AddComponent<Collider>().radius = radius;
		return body;
	}

	static GameObject Hitter(string name, Vector3 position, float radius)
	{
		GameObject body = Body(name, position, radius);
		Hit_Body hitter = body.AddComponent<Hit_Body>();
		hitter.RootObject = body;
		hitter.hit_sound = new AudioClip[] { Clip("hit_body") };
		hitter.Sounds = new AudioClip[] { Clip("impact") };
		return body;
	}

	static GameObject Enemy(string name, Vector3 position)
	{
		GameObject enemy = Hitter(name, position, 1);
		enemy.AddComponent<Status>();
		enemy.AddComponent<Animation>();
		return enemy;
	}

	// Walks between two waypoints on its bearing, 45 and 75 units out, starting between them.
	static void Patrol(string name, string tag, float bearing)
	{
		GameObject enemy = Body(name, At(bearing, 60), 2);
		enemy.tag = tag;
		enemy.transform.rotation = Quaternion.LookRotation(At(bearing + 180, 1));
		enemy.AddComponent<Animation>();
		way_pointer walker = enemy.AddComponent<way_pointer>();
		walker.waypoints = new Transform[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject point = Body("waypoint", At(bearing, 45 + 30 * i), 1.5f);
			point.tag = "pistol_pointer";
			point.collider.isTrigger = true;
			walker.waypoints[i] = point.transform;
		}
	}

	static GameObject Menu(int index, string name)
	{
		GameObject menu = Hidden(name, null);
		level.menues[index] = menu;
		return menu;
	}

	static GameObject Child(string name, GameObject parent)
	{
		GameObject child = new GameObject(name);
		if (parent != null) child.transform.parent = parent.transform;
		return child;
	}

	static GameObject Hidden(string name, GameObject parent)
	{
		GameObject hidden = Child(name, parent);
		hidden.SetActive(false);
		return hidden;
	}

	static void Music(int index)
	{
		GameObject music = new GameObject("music");
		level.menues[index] = music;
		music.AddComponent<AudioSource>();
		music.AddComponent<after_alarm>().mySound = Clip("music");
	}

	static GUIText Text(string name, string text)
	{
		GUIText label = new GameObject(name).AddComponent<GUIText>();
		label.text = text;
		return label;
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	// Each button has a rectangle of its own on the right third of the screen.
	static T Button<T>(string name, GameObject parent) where T : Component
	{
		GameObject button = Child(name, parent);
		button.AddComponent<GUITexture>().pixelInset = new Rect(1300 + slot % 3 * 200, slot / 3 * 80, 180, 70);
		slot++;
		return button.AddComponent<T>();
	}

	static btn_control Control(string name, GameObject parent)
	{
		btn_control control = Button<btn_control>(name, parent);
		control.normalPlay = new Texture2D { name = "normal" };
		control.pressPlay = new Texture2D { name = "pressed" };
		control.click_sound = Clip("click");
		return control;
	}
}
