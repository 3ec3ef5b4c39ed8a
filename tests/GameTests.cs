/*
 * Exercises the game end to end by feeding it text commands through Game.Run and touches through
 * Game.Touch, then checking the scene by object name, the stats and Gun components, PlayerPrefs,
 * Application.loadedLevel and Engine.quit. The constructor captures Console output and calls
 * Game.New before every test, and Dispose restores the earlier writer. Printed reads and empties
 * that capture, so a check for a "sound: ..." line sees only output since its last call.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Each test starts the game afresh through the start's scene builder and drives it with the
// start's commands. The engine stand-in is one per process, so the tests run one at a time.
public class GameTests : IDisposable
{
	/// <summary>
	/// Collects everything the game writes to Console during a test; the sound checks search it for
	/// lines such as "sound: click".
	/// </summary>
	StringWriter printed = new StringWriter();
	/// <summary>
	/// Held so Dispose can hand Console back its earlier writer once the test ends.
	/// </summary>
	TextWriter console = Console.Out;

	public GameTests()
	{
		// Redirected before Game.New so that output printed while the start scene is built is
		// captured as well.
		Console.SetOut(printed);
		Game.New();
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}

	/// <summary>
	/// Runs the commands in the order given, each to completion before the next, so "wait" steps
	/// advance game time between taps and drags.
	/// </summary>
	static void Do(params string[] commands)
	{
		foreach (string command in commands) Game.Run(command);
	}

	/// <summary>
	/// A name counts as showing when GameObject.Find returns an object for it; the tests rely on
	/// hidden menus such as exit_menu not being found.
	/// </summary>
	static bool Showing(string name)
	{
		return GameObject.Find(name) != null;
	}

	/// <summary>
	/// Looked up anew on every read rather than stored, so it follows whichever scene is loaded at
	/// the time.
	/// </summary>
	static stats Stats
	{
		get { return GameObject.Find("stats").GetComponent<stats>(); }
	}

	static Gun Gun
	{
		get { return GameObject.Find("M24_Gun").GetComponent<Gun>(); }
	}

	/// <summary>
	/// Both reads and resets the capture; calling it and ignoring the result just drops earlier
	/// output before a check.
	/// </summary>
	string Printed()
	{
		string text = printed.ToString();
		printed.GetStringBuilder().Clear();
		return text;
	}

	static void Mission(int level)
	{
		// level_comp is only ever raised here: the map loads level n only when level_comp is above
		// n, so level + 1 is the least that unlocks it. After the level 1 win has left 3,
		// Mission(3) sets 4.
		PlayerPrefs.SetInt("level_comp", Math.Max(level + 1, PlayerPrefs.GetInt("level_comp")));
		Do("tap play", "tap level_" + level, "wait 0.1");
	}

	[Fact]
	public void MainMenuOpensTheMapAndTheQuitMenu()
	{
		Do("tap play");
		Assert.True(Showing("map"));
		Assert.False(Showing("main"));
		// Back to a fresh main menu, so the exit path starts from the main screen instead of the
		// map.
		Game.New();
		Do("tap exit");
		Assert.True(Showing("exit_menu"));
		Do("tap no");
		Assert.True(Showing("main"));
		Assert.False(Showing("exit_menu"));
		Do("tap exit", "tap yes");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void SoundButtonMutesEverythingAndRestoresIt()
	{
		// A fresh start reads as sound off, so the first press turns it on.
		Do("tap sound");
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Do("tap sound");
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
		// menues[7] carries the menu music's AudioSource, so muting also hides it.
		Assert.False(Stats.menues[7].activeInHierarchy);
		Printed();
		Do("tap play");
		// With sound off, pressing play prints no click.
		Assert.DoesNotContain("sound: click", Printed());
		// The map's menu button leads back to the main menu, where the sound button is pressed
		// again.
		Do("tap menu", "tap sound");
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
		Assert.True(Stats.menues[7].activeInHierarchy);
	}

	[Fact]
	public void MusicButtonIsSavedAndAppliedByTheNextScene()
	{
		// The first tap turns sound on; the music tap then turns off music alone, and that choice
		// is saved in PlayerPrefs.
		Do("tap sound", "tap music");
		Assert.False(Stats.menues[7].activeInHierarchy);
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
		Do("tap play", "tap level_1");
		Assert.Equal(1, Application.loadedLevel);
		// The level scene reads the saved choice on load, so its music object is absent.
		Assert.False(Showing("music"));
		Do("tap pause", "tap menu", "tap music");
		Assert.True(Stats.menues[7].activeInHierarchy);
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
		// Reloading after the pause menu turned music back on brings the music object back.
		Do("tap play", "tap level_1");
		Assert.True(Showing("music"));
	}

	[Fact]
	public void LevelMapLoadsOnlyUnlockedLevels()
	{
		// level_comp reads 2 here, yet level 2 stays locked while level 1 loads, since n must be
		// below level_comp.
		Do("tap play", "tap level_2");
		Assert.Equal(2, PlayerPrefs.GetInt("level_comp"));
		Assert.Equal(0, Application.loadedLevel);
		Do("tap level_1");
		Assert.Equal(1, Application.loadedLevel);
		Game.New();
		Do("tap play", "tap menu");
		Assert.True(Showing("main"));
		Assert.False(Showing("map"));
	}

	[Fact]
	public void BackKeyLeavesTheMapQuitsFromMainAndIsIgnoredUnderOverlays()
	{
		Do("tap play", "back");
		Assert.True(Showing("main"));
		Assert.False(Engine.quit);
		Do("back");
		Assert.True(Engine.quit);
		Game.New();
		Mission(1);
		// Back is ignored while the pause menu is up: the level stays loaded and the menu stays
		// shown.
		Do("tap pause", "back");
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Showing("pause_menu"));
		Do("tap resume");
		// Zeroing temp brings the level_up screen about two seconds later, as the win test times
		// more closely.
		Stats.temp = 0;
		Do("wait 2.5", "back");
		Assert.True(Showing("level_up"));
		Do("tap map", "back");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void MusicStartsLoopingAfterTheAlarm()
	{
		// The menu music starts between 8.8 and 9.2 seconds in and loops; in level 1 it starts
		// between 3.3 and 3.7 seconds, on menues[11].
		Do("tap sound", "wait 8.8");
		AudioSource music = Stats.menues[7].GetComponent<AudioSource>();
		Assert.False(music.isPlaying);
		Printed();
		Do("wait 0.4");
		Assert.True(music.isPlaying && music.loop);
		Assert.Contains("sound: music", Printed());
		Do("tap play", "tap level_1", "wait 3.3");
		music = Stats.menues[11].GetComponent<AudioSource>();
		Assert.False(music.isPlaying);
		Do("wait 0.4");
		Assert.True(music.isPlaying && music.loop);
	}

	[Fact]
	public void CountdownShowsMinutesAndSecondsAndStandsStillWhilePaused()
	{
		Mission(1);
		Do("wait 30.5");
		// The clock shows minutes and seconds; five paused seconds leave 00:59, and two running
		// seconds bring it to 00:57.
		Assert.Equal("00:59", Stats.TxtTime.text);
		Do("tap pause", "wait 5");
		Assert.Equal("00:59", Stats.TxtTime.text);
		Do("tap resume", "wait 2");
		Assert.Equal("00:57", Stats.TxtTime.text);
	}

	[Fact]
	public void DragOnTheLeftAndTouchOnTheRightTurnTheView()
	{
		Mission(1);
		// The view ends near x 0.5, z 0.866, the sine and cosine of 30 degrees.
		Do("drag 300 0");
		Vector3 view = GameObject.Find("Player").transform.forward;
		Assert.InRange(view.x, 0.49f, 0.51f);
		Assert.InRange(view.z, 0.86f, 0.87f);
		// The right third turns the view against the finger, by how far it is from where it began.
		Game.Touch(TouchPhase.Began, new Vector2(1700, 540), Vector2.zero);
		Game.Touch(TouchPhase.Moved, new Vector2(1730, 540), new Vector2(30, 0));
		Game.Touch(TouchPhase.Ended, new Vector2(1730, 540), Vector2.zero);
		// x near 0.455 is about 27 degrees, so the 30-pixel move turned the view back by about 3
		// degrees.
		Assert.InRange(GameObject.Find("Player").transform.forward.x, 0.45f, 0.46f);

		// An overlay showing when the mission starts, then closed.
		Game.New();
		Do("tap play", "tap level_1");
		// Forcing menues[6] on right at mission start must not keep the later drag from turning
		// the full 30 degrees.
		Stats.menues[6].SetActive(true);
		Do("wait 0.1", "tap resume", "drag 300 0");
		Assert.InRange(GameObject.Find("Player").transform.forward.x, 0.49f, 0.51f);
	}

	[Fact]
	public void ShotsKillEnemiesAndBuildingsAndAlertTheEnemiesNearby()
	{
		Mission(1);
		// One shot kills animCont[0] and drops the target count from 5 to 4. It alerts animCont[1]
		// and shows its spark, but not animCont[2].
		Do("tap fire", "wait 0.5");
		Assert.True(Stats.animCont[0] == null);
		Assert.Equal("4", Stats.Targettxt.text);
		Assert.NotNull(Stats.animCont[1].GetComponent<active>());
		Assert.True(Stats.sparkCont[1].activeInHierarchy);
		Assert.Null(Stats.animCont[2].GetComponent<active>());

		// The first garage hit removes _garage1 and leaves 2 on _gText; the second shows
		// destroyed[3], leaves 0 and sets isBg.
		Do("drag -150 0", "tap fire", "wait 0.5");
		Assert.False(Showing("_garage1"));
		Assert.Equal("2", GameObject.Find("_gText").guiText.text);
		Assert.False(Stats.destroyed[3].activeInHierarchy);
		Do("drag -150 0", "tap fire", "wait 0.5");
		Assert.True(Stats.destroyed[3].activeInHierarchy);
		Assert.Equal("0", GameObject.Find("_gText").guiText.text);
		Assert.True(Stats.isBg);

		// The drags so far add up to +300, which aims at enemy_pistol.
		Do("drag 600 0", "tap fire", "wait 0.5");
		Assert.True(GameObject.Find("enemy_pistol").GetComponent<way_pointer>().isDead);
		Assert.Equal("3", Stats.Targettxt.text);
	}

	[Fact]
	public void ExplosionDamagesTheEnemiesItReaches()
	{
		Mission(1);
		// The explosion removes _ws2 and kills animCont[2], and the target count still drops by
		// one, from 5 to 4.
		Do("drag 750 0", "tap fire", "wait 0.5");
		Assert.False(Showing("_ws2"));
		Assert.True(Stats.animCont[2] == null);
		Assert.Equal("4", Stats.Targettxt.text);
	}

	[Fact]
	public void ZoomOpensTheScopeAndMinusToZeroClosesIt()
	{
		Mission(1);
		Do("tap zoom");
		Assert.True(Gun.Zooming);
		Assert.True(Showing("zoomPlus") && Showing("zoomMinus"));
		Assert.False(Showing("zoom"));
		// One plus then one minus keeps the scope open; the second minus closes it and brings the
		// zoom button back.
		Do("tap zoomPlus", "tap zoomMinus");
		Assert.True(Gun.Zooming);
		Do("tap zoomMinus");
		Assert.False(Gun.Zooming);
		Assert.True(Showing("zoom"));
		Assert.False(Showing("zoomPlus") || Showing("zoomMinus"));
	}

	[Fact]
	public void PauseStopsPlayAndItsButtonsWork()
	{
		Mission(1);
		// Pausing also closes the scope and brings the pause interstitial.
		Do("tap zoom", "tap pause");
		Assert.True(Showing("pause_menu"));
		Assert.False(Gun.Zooming);
		Assert.NotNull(GameObject.Find("AdInt_pause").GetComponent<AdmobInterstitial>());
		AnimControler heli = GameObject.Find("Heli").GetComponent<AnimControler>();
		Vector3 at = heli.transform.position;
		string time = Stats.TxtTime.text;
		// While paused, firing, zooming and waiting change nothing: the helicopter stays put, the
		// clock holds and the targets stay at 5.
		Do("tap fire", "tap zoom", "wait 2");
		Assert.Equal(at, heli.transform.position);
		Assert.Equal(time, Stats.TxtTime.text);
		Assert.Equal("5", Stats.Targettxt.text);
		Assert.False(Gun.Zooming);
		Do("tap resume", "wait 1");
		Assert.False(Showing("pause_menu"));
		Assert.True(Showing("radar"));
		Assert.NotEqual(at, heli.transform.position);
		Assert.NotEqual(time, Stats.TxtTime.text);
		Do("tap pause", "tap replay");
		Assert.Equal(1, Application.loadedLevel);
		Assert.False(Showing("pause_menu"));
		Do("wait 0.1", "tap pause", "tap menu");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void WinShowsLevelUpAndUnlocksTheNextLevelOnlyFromTheHighest()
	{
		Mission(1);
		Stats.temp = 0;
		// The level_up screen appears between 1.9 and 2.1 seconds after temp is zeroed, and
		// level_comp goes from 2 to 3.
		Do("wait 1.9");
		Assert.False(Showing("level_up"));
		Do("wait 0.2");
		Assert.True(Showing("level_up"));
		Assert.Equal(3, PlayerPrefs.GetInt("level_comp"));
		Do("tap replay", "wait 0.1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.False(Showing("level_up"));
		Stats.temp = 0;
		Do("wait 2.1");
		// Winning level 1 again leaves 3, because only the highest unlocked level raises it.
		Assert.Equal(3, PlayerPrefs.GetInt("level_comp"));
		Do("tap menu");
		Assert.Equal(0, Application.loadedLevel);

		// Level 3 also wants both garages down.
		Mission(3);
		Stats.temp = 0;
		Do("wait 2.1");
		Assert.False(Showing("level_up"));
		// Zeroing temp alone is not enough here; after both garage shots the win raises level_comp
		// from 4 to 5.
		Do("drag -150 0", "tap fire", "wait 0.3", "drag -150 0", "tap fire", "wait 2.5");
		Assert.True(Showing("level_up"));
		Assert.Equal(5, PlayerPrefs.GetInt("level_comp"));
		Do("tap map", "wait 0.1");
		Assert.True(Showing("map"));
		Assert.False(Showing("level_up"));
		Assert.Equal("unlocked", GameObject.Find("level_4").guiTexture.texture.name);
	}

	// Besides the targets, each mission wants its kinds of building down.
	[Theory]
	[InlineData(2, "")]
	[InlineData(4, "blasted_bws")]
	[InlineData(6, "blasted_bws blasted_bg")]
	[InlineData(8, "blasted_bg blasted_bws blasted_bf")]
	public void EachMissionWantsItsBuildingsDown(int level, string blasts)
	{
		Mission(level);
		Stats.temp = 0;
		foreach (string blast in blasts.Split(' ', StringSplitOptions.RemoveEmptyEntries))
		{
			Do("wait 2.1");
			Assert.False(Showing("level_up"));
			// Each blast message is sent with a count of 2, or 4 for blasted_bf, and level_up is
			// checked to be still hidden before each one; level 2 wins on temp alone.
			GameObject.Find("stats").SendMessage(blast, blast == "blasted_bf" ? 4 : 2);
		}
		Do("wait 2.1");
		Assert.True(Showing("level_up"));
	}

	[Fact]
	public void LossShowsGameOverWhenTimeOrHealthRunsOut()
	{
		Mission(1);
		// Game over comes between 90 and 90.7 seconds into the mission.
		Do("wait 90");
		Assert.False(Showing("game_over"));
		Do("wait 0.7");
		Assert.True(Showing("game_over"));
		Do("tap replay", "wait 0.1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.False(Showing("game_over"));
		// With health below zero, game over comes between 0.4 and 0.6 seconds later.
		Stats.pHealth = -1;
		Do("wait 0.4");
		Assert.False(Showing("game_over"));
		Do("wait 0.2");
		Assert.True(Showing("game_over"));
		Do("tap menu");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void AlertedEnemiesFireAtTheHelicopter()
	{
		Mission(1);
		// Enemies alerted by the shot hit the helicopter within three seconds, leaving health
		// between 90 and 99.9 and shrinking the power bar.
		Do("drag -150 0", "tap fire", "wait 3");
		Assert.InRange(Stats.pHealth, 90, 99.9f);
		Assert.True(Stats.power.transform.localScale.x < 1);
		Assert.Contains("sound: player_hit", Printed());
		Assert.False(Showing("heliSmoke"));
		// At 50.5 health the heliSmoke object shows within a second.
		Stats.pHealth = 50.5f;
		Do("wait 1");
		Assert.True(Showing("heliSmoke"));
	}

	[Fact]
	public void HelicopterLoopsItsWaypointsAndStopsOnStoped()
	{
		Mission(1);
		AnimControler heli = GameObject.Find("Heli").GetComponent<AnimControler>();
		int turns = 0;
		GameObject point = heli.currentPoint;
		// Over 55 seconds currentPoint changes four times and is back at Points[0], so the route
		// wraps around.
		for (int second = 0; second < 55; second++)
		{
			Do("wait 1");
			if (heli.currentPoint != point) turns++;
			point = heli.currentPoint;
		}
		Assert.Equal(4, turns);
		Assert.Same(heli.Points[0], heli.currentPoint);
		// stoped freezes the helicopter in place, and started lets it move again.
		heli.stoped();
		Vector3 at = heli.transform.position;
		Do("wait 1");
		Assert.Equal(at, heli.transform.position);
		heli.started();
		Do("wait 1");
		Assert.NotEqual(at, heli.transform.position);
	}

	[Fact]
	public void PatrolWalksToItsWaypointAndTurnsToTheOther()
	{
		Mission(1);
		way_pointer walker = GameObject.Find("enemy_gunner").GetComponent<way_pointer>();
		float start = Vector3.Distance(walker.transform.position, walker.waypoints[0].position);
		// After half a second the walker is closer to waypoint 0; by two seconds it has moved on
		// to index 1 and hidden waypoint 0.
		Do("wait 0.5");
		Assert.Equal(0, walker.WPindexPointer);
		Assert.True(Vector3.Distance(walker.transform.position, walker.waypoints[0].position) < start);
		Do("wait 1.5");
		Assert.Equal(1, walker.WPindexPointer);
		Assert.False(walker.waypoints[0].gameObject.activeInHierarchy);
		Do("wait 5");
		Assert.Equal(0, walker.WPindexPointer);

		// Idle stands still for five seconds, then walks again; a kill meanwhile ends that.
		walker.gameObject.SendMessage("idle");
		Do("wait 5.1");
		Assert.Equal("Walking", walker.animation.clip.name);
		walker.gameObject.SendMessage("idle");
		// The kill lands before the five idle seconds run out, so the walker stays where it fell
		// and keeps the dying clip.
		Do("wait 4.2", "drag 450 0", "tap fire", "wait 0.3");
		Assert.True(walker.isDead);
		Vector3 at = walker.transform.position;
		Do("wait 2");
		Assert.Equal(at, walker.transform.position);
		Assert.Equal("Daying_on_belt", walker.animation.clip.name);
	}
}
