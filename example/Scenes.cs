/*
 * Builds a level-select menu and a one-truck parking level out of bare game objects, then runs
 * them frame by frame through Host.Frame at 0.02 seconds a step. Main plays a whole session: it
 * opens the menu and picks level 0, then drives the truck over the bonus and both parking pads. It
 * then waits for success, swipes the camera and reopens the menu, printing what it sees. Level
 * sets the static arrow, swiper and ui fields so Main and the tests can read them later. Menu and
 * Level only add objects; clearing the old ones is left to Application.LoadLevel, which OpenMenu
 * calls first.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start, in the Unity editor's and player's place: builds the scenes and plays them.
/// </summary>
public static class Scenes
{
	public static LookAtTarget arrow;
	public static Swiper swiper;
	public static InGameUI ui;

	/// <summary>
	/// Each new GameObject adds itself to the scene list in its constructor, so the object is live
	/// as soon as it is made.
	/// </summary>
	static GameObject Make(float x = 0, float y = 0, float z = 0, string tag = "Untagged", bool active = true)
	{
		var g = new GameObject { tag = tag };
		g.transform.position = new(x, y, z);
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// Depth is set equal to width, so the footprint is square: Box(g, 4, 0.2f) gives a 4 by 0.2 by
	/// 4 pad.
	/// </summary>
	static GameObject Box(GameObject g, float width, float height, bool trigger = false)
	{
		var box = g.AddComponent<BoxCollider>();
		box.size = new(width, height, width);
		box.isTrigger = trigger;
		return g;
	}

	public static LevelSelection Menu()
	{
		Make().AddComponent<GameManager>();
		var menu = Make().AddComponent<LevelSelection>();
		menu.totalLevels = 3;
		menu.loading = Make(active: false);
		menu.aud = menu.gameObject.AddComponent<AudioSource>();
		menu.clp = new AudioClip();
		// There are five buttons although totalLevels is 3. Each button gets a child Image so the
		// tests can check GetChild(0) for it.
		menu.levels = new Button[5];
		for (int a = 0; a < 5; a++)
		{
			menu.levels[a] = Make().AddComponent<Button>();
			menu.levels[a].interactable = false;
			Make().AddComponent<Image>().transform.SetParent(menu.levels[a].transform);
		}
		return menu;
	}

	public static ParkingScript Level()
	{
		// The slab is centred at y -0.5 and is 1 high, so its top is at y 0.
		Box(Make(0, -0.5f), 100, 1);
		ui = Make(tag: "GameUI").AddComponent<InGameUI>();
		ui.controls = Make();
		ui.success = Make(active: false);
		ui.scoretext = Make().AddComponent<Text>();
		// This trigger is 1 wide and 2 high around (0, 1, 5), so it spans z 4.5 to 5.5 and y 0 to
		// 2. The truck's point at y 1 falls inside it while passing z 5.
		Box(Make(0, 1, 5, "Bonus"), 1, 2, true);
		var truck = Make(0, 1).AddComponent<ParkingScript>();
		var t = truck.gameObject;
		t.AddComponent<Rigidbody>();
		truck.anim = t.AddComponent<Animator>();
		truck.aud = t.AddComponent<AudioSource>();
		truck.clp = truck.diamond = new AudioClip();
		truck.parkslider = Make().AddComponent<Slider>().gameObject;
		truck.carcanvas = Make().AddComponent<Canvas>().gameObject;
		truck.objectivetext = Make().AddComponent<Text>();
		truck.Chicken = Make(active: false);
		// The first pad covers x -2 to 2 and z 8 to 12. The second pad starts inactive and is read
		// later through truck.parkings.
		truck.parkings = new[] { Box(Make(0, 0.1f, 10, "Parking"), 4, 0.2f), Box(Make(10, 0.1f, 10, "Parking", false), 4, 0.2f) };
		arrow = Make(5, 3).AddComponent<LookAtTarget>();
		swiper = Make().AddComponent<Swiper>();
		swiper.cam = Make();
		swiper.cam.transform.eulerAngles = new(15, 0, 0);
		return truck;
	}

	public static void Play(int frames)
	{
		for (int f = 0; f < frames; f++)
			Host.Frame(0.02f);
	}

	public static ParkingScript Drive(ParkingScript truck, float x, float z)
	{
		// Each axis moves at most 1 unit before a frame is played. Driving from z 0 to z 10
		// therefore takes ten steps and ten frames. A truck already at the target plays no frame.
		for (var p = truck.transform; p.position.x != x || p.position.z != z; Play(1))
			p.position += new Vector3(Mathf.Clamp(x - p.position.x, -1, 1), 0, Mathf.Clamp(z - p.position.z, -1, 1));
		return truck;
	}

	public static void Touch(float x, float y, TouchPhase phase)
	{
		// The touch is set for exactly one frame and then emptied, so later frames see no touch.
		Input.touches = new[] { new Touch(new Vector2(x, y), phase) };
		Play(1);
		Input.touches = new Touch[0];
	}

	static void Say(object what) => Console.WriteLine(what);

	static LevelSelection OpenMenu()
	{
		// Loading level 1 first clears every object left from the level, so none of them gets
		// Update once the menu is rebuilt.
		Application.LoadLevel(1);
		var menu = Menu();
		Play(1);
		// This prints the indices of the buttons the first frame's Start left interactable.
		Say("Open levels: " + string.Join(" ", Enumerable.Range(0, 5).Where(a => menu.levels[a].interactable)));
		return menu;
	}

	static void Main()
	{
		// Resetting unlockLevel to 0 means only the first level should open.
		PlayerPrefs.SetInt("unlockLevel", 0);
		OpenMenu().OpenLevel(0);
		Say($"Level {PlayerPrefs.GetInt("Level")} picked, scene {Application.loadedLevel} loaded");
		var truck = Drive(Level(), 0, 5);
		Say("Diamonds: " + ui.scoretext.text);
		foreach (var spot in truck.parkings)
		{
			Drive(truck, spot.transform.position.x, spot.transform.position.z);
			Say($"Arrow heading {arrow.transform.eulerAngles.y:0}");
			Play(20);
			Say(truck.objectivetext.text);
			truck.ObjectiveOK();
		}
		// A hundred frames of 0.02 seconds is 2 seconds of game time after the last ObjectiveOK.
		Play(100);
		Say($"Success: {ui.success.activeSelf}, unlockLevel {PlayerPrefs.GetInt("unlockLevel")}");
		Touch(100, 100, TouchPhase.Began);
		// Eight moves of 20 left and 10 up take the touch from (100, 100) to (-60, 180) before it
		// ends at the origin.
		for (int f = 1; f < 9; f++)
			Touch(100 - 20 * f, 100 + 10 * f, TouchPhase.Moved);
		Touch(0, 0, TouchPhase.Ended);
		Say("Camera: " + swiper.cam.transform.eulerAngles);
		OpenMenu();
	}
}
