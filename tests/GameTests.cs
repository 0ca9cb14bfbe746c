/*
 * Runs the game's behaviour through the scenes that Scenes builds and checks the results with
 * xUnit. PlayerPrefs, the scene list and Scenes' static fields are shared by every test, so
 * parallel runs are turned off. The constructor loads level 1 to clear the scene before each test.
 * Played runs frames and hands its argument back, so a step and its check fit in one expression.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game's jobs, played in the scenes that example/ builds.
/// </summary>
public class GameTests
{
	public GameTests() => Application.LoadLevel(1);

	static T Played<T>(T scene, int frames = 1)
	{
		Scenes.Play(frames);
		return scene;
	}

	/// <summary>
	/// A truck counts as stopped only when it is kinematic, its canvas is disabled, the controls
	/// are hidden and the first pad's collider is disabled.
	/// </summary>
	static bool Stopped(ParkingScript t) => t.GetComponent<Rigidbody>().isKinematic && !t.carcanvas.GetComponent<Canvas>().enabled && !Scenes.ui.controls.activeSelf && !t.parkings[0].GetComponent<BoxCollider>().enabled;

	/// <summary>
	/// With totalLevels 3, a saved value of 9 still opens only indices 0 to 3, so the cap includes
	/// totalLevels. Opened buttons also lose their child Image.
	/// </summary>
	[Theory]
	[InlineData(1, 1)]
	[InlineData(9, 3)]
	public void MenuOpensSavedLevelsUpToTotal(int saved, int last)
	{
		PlayerPrefs.SetInt("unlockLevel", saved);
		var buttons = Played(Scenes.Menu()).levels;
		for (int a = 0; a < 5; a++)
			Assert.Equal((a <= last, a <= last), (buttons[a].interactable, buttons[a].transform.GetChild(0).GetComponent<Image>() == null));
	}

	[Fact]
	public void OpenLevelAndBackLoadScenes()
	{
		var menu = Played(Scenes.Menu());
		menu.OpenLevel(2);
		Assert.Equal((2, true, 2), (PlayerPrefs.GetInt("Level"), menu.loading.activeSelf, Application.loadedLevel));
		menu.Back();
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void DrivingThroughTheLevel()
	{
		PlayerPrefs.SetInt("Level", 1);
		PlayerPrefs.SetInt("unlockLevel", 0);
		// Driving to z 10 plays ten frames and passes the bonus at z 5, then sixteen more frames
		// are played on the pad.
		var truck = Played(Scenes.Drive(Scenes.Level(), 0, 10), 16);
		Assert.False(truck.Chicken.activeSelf || GameObject.FindGameObjectWithTag("Bonus") != null);
		Assert.Equal("1", Scenes.ui.scoretext.text);
		// The arrow sits at (5, 3, 0) and faces the first pad at x 0 and z 10. That gives
		// atan2(-5, 10), which is -26.57 degrees. Later the second pad at x 10 gives atan2(5, 10),
		// which is 26.57 degrees.
		Assert.Equal(-26.57, Scenes.arrow.transform.eulerAngles.y, 2);
		Scenes.Play(1);
		Assert.True(Stopped(truck) && truck.Chicken.activeSelf && truck.anim.GetBool("Exit"));
		truck.ObjectiveOK();
		Assert.True(truck.carcanvas.GetComponent<Canvas>().enabled && Scenes.ui.controls.activeSelf && truck.parkings[1].activeSelf);
		Assert.False(truck.GetComponent<Rigidbody>().isKinematic || GameObject.scene.Contains(truck.parkings[0]));
		Played(Scenes.Drive(truck, 10, 10), 20).ObjectiveOK();
		// Success is still hidden after 90 frames but shown by frame 110.
		Assert.False(truck.anim.GetBool("Exit") || Played(Scenes.ui, 90).success.activeSelf);
		Assert.True(Played(Scenes.ui, 20).success.activeSelf);
		Assert.Equal(26.57, Scenes.arrow.transform.eulerAngles.y, 2);
		Assert.Equal(2, PlayerPrefs.GetInt("unlockLevel"));
		// Replaying level 0 with unlockLevel already at 2 must leave unlockLevel at 2.
		PlayerPrefs.SetInt("Level", 0);
		truck.LevelComplete();
		Assert.Equal(2, PlayerPrefs.GetInt("unlockLevel"));
	}

	[Fact]
	public void Park2StopsForPassenger()
	{
		var truck = Scenes.Drive(Scenes.Level(), 0, 10);
		truck.Park2();
		Assert.True(Stopped(truck) && truck.objectivetext.text.Contains("passenger"));
		truck.ObjectiveOK();
		Assert.True(truck.parkings[1].activeSelf);
	}

	[Fact]
	public void SwipeTurnsCamera()
	{
		Scenes.Level();
		var cam = Played(Scenes.swiper).cam.transform;
		Scenes.Touch(100, 100, TouchPhase.Began);
		Assert.Equal("(15, 0, 0)", cam.eulerAngles.ToString());
		// One large move of 40 left and 3000 up is expected to turn the camera to (0, -0.4, -20)
		// once the touch ends.
		Scenes.Touch(60, 3100, TouchPhase.Moved);
		Scenes.Touch(0, 0, TouchPhase.Ended);
		Assert.Equal("(0, -0.4, -20)", cam.eulerAngles.ToString());
	}
}
