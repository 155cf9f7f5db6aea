/*
 * Drives the bus game through whole levels with scripted commands, then checks the scene, panels,
 * score, fuel, analytics and ad log lines that follow. Each test starts a level with Play and
 * feeds commands such as click, drive, wait and ad to Run. It reads the status string Run returns,
 * whose panel part Panel picks out. Scores and unlocks come from PlayerPrefs and log lines from
 * Output, so a check made after a wait covers everything printed up to that moment.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
	/// <summary>
	/// Looked up on each use, so it always refers to the GameManager of the scene loaded at that
	/// moment.
	/// </summary>
	static GameManager Manager => Find<GameManager>();

	[Fact]
	public void LevelStart()
	{
		// Play and then rightButton twice move the bus choice to index 2, which the checks below
		// see as texture bus3, top speed 230 and the line bus_bus3selected.
		Run("click Play", "click rightButton", "click rightButton");
		// Level index 3 reaches analytics one-based, as bus_level4selected; start: false leaves
		// the instructions panel up.
		string status = Play(3, start: false);
		Assert.StartsWith("scene=GamePlay panel=instructions", status);
		Assert.Equal("bus3", Manager.BusMat.materials[0].mainTexture.name);
		Assert.Equal(230, Bus.GetComponent<RCC_CarControllerV3>().maxspeed);
		Assert.Equal(Manager.allStartPositions.transform.GetChild(3).position.z, Bus.transform.position.z);
		Assert.True(Manager.AllLevels.transform.GetChild(3).gameObject.activeInHierarchy);
		var typing = Find<Typetext>();
		// Right after loading, the message is still being typed, so the shown text is a proper
		// prefix of it; five seconds later it is complete.
		Assert.NotEqual(typing.message, typing.textComp.text);
		Assert.StartsWith(typing.textComp.text, typing.message);
		Run("wait 5");
		Assert.Equal(typing.message, typing.textComp.text);
		Assert.Contains("[analytics] bus_bus3selected", Output);
		Assert.Contains("[analytics] bus_level4selected", Output);
	}

	[Fact]
	public void StartDriving()
	{
		Play(0, start: false);
		Assert.False(Driver.minimap_obj.GetComponent<Canvas>().enabled);
		// Until startorskip is clicked the minimap canvas stays off; the click brings up the HUD
		// and minimap and aims the arrow at the stop.
		Assert.Equal("panel=hud", Panel(Run("click startorskip")));
		Assert.True(Driver.minimap_obj.GetComponent<Canvas>().enabled);
		Assert.Same(Tagged("ParkingMinimapItem").transform, LookAtArrowShow.instance.target_arrow);
		Run("wait 1");
		// Level 0 starts with 80 fuel and one second leaves about 79, so fuel falls by roughly one
		// unit per second.
		Assert.InRange(Fuel, 78.9f, 79.1f);
	}

	[Fact]
	public void PauseAndResume()
	{
		Play(0);
		string status = Run("click Pause");
		Assert.Equal("panel=pause", Panel(status));
		// Pause slows time to 0.001 rather than stopping it, and Resume restores 1.
		Assert.Equal(0.001f, Time.timeScale);
		Assert.Contains("[ads] showPauseCompleteFail", Output);
		Assert.False(Driver.minimap_obj.GetComponent<Canvas>().enabled);
		Assert.Equal("panel=hud", Panel(Run("click Resume")));
		Assert.Equal(1, Time.timeScale);
		Assert.True(Driver.minimap_obj.GetComponent<Canvas>().enabled);
		// With Removeads set, a second pause and resume must add no [ads] line, checked by
		// counting those lines before and after.
		PlayerPrefs.SetInt("Removeads", 1);
		int adLines = Output.Split('\n').Count(l => l.StartsWith("[ads]"));
		Run("click Pause", "click Resume");
		Assert.Equal(adLines, Output.Split('\n').Count(l => l.StartsWith("[ads]")));
	}

	[Fact]
	public void SevenPassengerStop()
	{
		Play(0);
		Run("drive ParkingD1");
		// Entering the stop's trigger makes the bus kinematic, holding it still while passengers
		// board.
		Assert.True(Bus.GetComponent<Rigidbody>().isKinematic);
		Run("wait 10");
		Assert.Null(Tagged("PassengerSit4"));
		Assert.Empty(Object.FindObjectsOfType<PassengersMoveTowardsTP>());
		// The trailing space keeps a count such as 70 from matching 7.
		Assert.Contains("show me some values : 7 ", Output);
		Assert.Equal(250, PlayerPrefs.GetInt("TOTALSCORESHOW"));
		Assert.False(NewLevelDesignG.camlerpBoolafterflash);
		Assert.Equal("panel=complete", Panel(Run("wait 3")));
	}

	[Fact]
	public void DropOffStop()
	{
		Play(1);
		Run("drive ParkingD", "wait 5");
		// Five seconds after the drop-off, two passengers still idle at the stop; four seconds
		// later none do, and all four child figures are hidden.
		Assert.Equal(2, PassengerIdleAtStop.passengerIdleCounter);
		Run("wait 4");
		Assert.Equal(0, PassengerIdleAtStop.passengerIdleCounter);
		Assert.Equal(250, PlayerPrefs.GetInt("TOTALSCORESHOW"));
		Assert.All(Enumerable.Range(0, 4), i => Assert.False(Find<PassengerIdleAtStop>().transform.GetChild(i).gameObject.activeSelf));
		Assert.Equal("panel=complete", Panel(Run("wait 3")));
	}

	[Fact]
	public void DropOffClearsDummiesAndLowersTheCameraFlag()
	{
		Play(1);
		Run("drive ParkingD", "wait 8");
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("dummy"));
		Run("wait 0.7");
		// The camera flag rises by 8.7 seconds after arrival, once the dummies are gone, and falls
		// again within two seconds.
		Assert.True(NewLevelDesignG.camlerpBoolafterflash);
		Assert.Empty(GameObject.FindGameObjectsWithTag("dummy"));
		Run("wait 2");
		Assert.False(NewLevelDesignG.camlerpBoolafterflash);
	}

	[Fact]
	public void PickUpStop()
	{
		Play(2);
		Run("drive Parking", "wait 9");
		Assert.Null(Tagged("PassengerSit4"));
		// Boarding earns 250; by the time the complete panel shows, the total is 1250, so another
		// 1000 is added at level end.
		Assert.Equal(250, PlayerPrefs.GetInt("TOTALSCORESHOW"));
		Assert.Equal("panel=complete", Panel(Run("wait 3")));
		Assert.Equal(1250, PlayerPrefs.GetInt("TOTALSCORESHOW"));
	}

	[Fact]
	public void PickAndDropStop()
	{
		Play(3);
		Run("drive ParkingPickDrop", "wait 8");
		Assert.Null(Tagged("PassengerSit4"));
		// At a pick-and-drop stop nothing is earned on boarding: at 8 seconds the score is 0 with
		// the drop-off point lit, and the 250 arrives five seconds later.
		Assert.Equal(0, PlayerPrefs.GetInt("TOTALSCORESHOW"));
		Assert.True(Tagged("level11point1").transform.GetChild(0).gameObject.activeSelf);
		Run("wait 5");
		Assert.Equal(250, PlayerPrefs.GetInt("TOTALSCORESHOW"));
		Run("wait 0.5");
		Assert.False(Tagged("level11point1").transform.GetChild(0).gameObject.activeSelf);
		Assert.Empty(GameObject.FindGameObjectsWithTag("dummy"));
		Assert.Equal("panel=complete", Panel(Run("wait 3")));
	}

	[Fact]
	public void LevelOfSeveralStops()
	{
		Play(4);
		GameObject firstItem = Tagged("ParkingMinimapItem");
		Run("drive Parking", "wait 9");
		// After the first stop the checkpoint count is 1, a new minimap item replaces the first,
		// and the bus is free to drive on under the HUD.
		Assert.Equal(1, NewLevelDesignG.checkPoints);
		Assert.True(Tagged("ActiveTheDropPassPoint").transform.GetChild(0).gameObject.activeSelf);
		GameObject secondItem = Tagged("ParkingMinimapItem");
		Assert.NotSame(firstItem, secondItem);
		Assert.Same(secondItem.GetComponent<bl_MiniMapItem>(), Driver.hide_minimap_item);
		Assert.Same(secondItem.transform, LookAtArrowShow.instance.target_arrow);
		Assert.False(Bus.GetComponent<Rigidbody>().isKinematic);
		Assert.Equal("panel=hud", Panel(Host.Status()));
		Run("drive Parking", "wait 9");
		Assert.Equal(500, PlayerPrefs.GetInt("TOTALSCORESHOW"));
		Assert.Equal("panel=complete", Panel(Run("wait 3")));
	}

	[Fact]
	public void WrongSideShowsTheParkingNote()
	{
		Play(0);
		// Arriving from 10, 40 instead of straight in shows the parking note and leaves the stop
		// in place and the bus free; the note is still up at 2.5 seconds and gone by 3.5.
		Run("drive 10 40", "drive ParkingD1");
		Assert.True(Driver.parkingNote.activeSelf);
		Assert.NotNull(Tagged("ParkingD1"));
		Assert.False(Bus.GetComponent<Rigidbody>().isKinematic);
		Run("wait 2.5");
		Assert.True(Driver.parkingNote.activeSelf);
		Run("wait 1");
		Assert.False(Driver.parkingNote.activeSelf);
	}

	[Fact]
	public void FuelRunsDryAndFails()
	{
		Play(0);
		// With 80 fuel burning at about one unit per second, the HUD is still up at 79 seconds and
		// outOfFuel appears by 80.1.
		Assert.Equal("panel=hud", Panel(Run("wait 79")));
		Assert.Equal("panel=outOfFuel", Panel(Run("wait 1.1")));
		Assert.Equal(0.001f, Time.timeScale);
		Assert.Equal("panel=fail", Panel(Run("click justSkip")));
		Assert.Contains("[analytics] bus_level1fail", Output);
		// ad finished marks the video as watched, so skipLevel loads the next level (level=1) with
		// its 95 fuel budget.
		string status = Run("ad finished", "click skipLevel");
		Assert.StartsWith("scene=GamePlay panel=instructions", status);
		Assert.Contains("level=1 ", status);
		Assert.Equal(95, Fuel);
	}

	[Fact]
	public void RefuelInThePetrolTrigger()
	{
		Play(0);
		// Ten seconds burn about 10 of the 80 fuel before the bus moves into the petrol trigger at
		// 12, 0.
		Run("wait 10", "drive 12 0", "wait 1");
		Assert.False(GameManager.instrucitonsPanelStartBool);
		Assert.True(Driver.refuelingShow.activeSelf);
		Assert.Equal("Refueling....", Driver.refuelingShow.GetComponent<Text>().text);
		Assert.InRange(Fuel, 73, 75.5f);
		Run("wait 2");
		// Refueling fills up to the level budget of 80 and stops there.
		Assert.Equal(80, Fuel);
		Assert.Equal("Refueling Done.", Driver.refuelingShow.GetComponent<Text>().text);
		Run("drive 0 0");
		Assert.False(Driver.refuelingShow.activeSelf);
		Assert.True(GameManager.instrucitonsPanelStartBool);
	}

	[Fact]
	public void CrashCostsFifty()
	{
		// A crash takes 50 off the score, so 100 becomes 50.
		PlayerPrefs.SetInt("TOTALSCORESHOW", 100);
		Play(0);
		Run("drive 12 15");
		Assert.Equal(50, PlayerPrefs.GetInt("TOTALSCORESHOW"));
		Assert.True(Driver.crashPointsToast.activeSelf);
		Run("tap hidePointsAll");
		Assert.False(Driver.crashPointsToast.activeSelf);
	}

	[Fact]
	public void LevelComplete()
	{
		Play(0);
		Run("drive ParkingD1", "wait 12");
		Assert.Equal(1250, PlayerPrefs.GetInt("TOTALSCORESHOW"));
		Assert.Equal(1, PlayerPrefs.GetInt("UNLOCKLEVELS"));
		Assert.Contains("[analytics] bus_level1complete", Output);
		// The complete-screen ad is not logged at once, only within the next ten seconds.
		Assert.DoesNotContain("[ads] showPauseCompleteFail", Output);
		Run("wait 10");
		Assert.Contains("[ads] showPauseCompleteFail", Output);
		string status = Run("click Next");
		Assert.StartsWith("scene=GamePlay panel=instructions", status);
		Assert.Contains("level=1 ", status);
		Assert.Equal(95, Fuel);
		Run("click startorskip", "wait 1");
		// Restart must reload the same level (level=1) with the full 95; otherwise the assertion
		// sees -1.
		Assert.Equal(95, Run("click Restart") is string s && s.Contains("level=1 ") ? Fuel : -1);
		Assert.StartsWith("scene=MainMenu panel=main", Run("click Home"));
	}

	[Fact]
	public void NextOrSkipOnTheLastLevelGoesHome()
	{
		// Index 14 is the last of fifteen levels, so both Next and a skip after a watched video
		// return to the main menu with no exception logged.
		Play(14, start: false);
		Assert.StartsWith("scene=MainMenu", Run("click Next"));
		Play(14);
		Assert.StartsWith("scene=MainMenu", Run("click justSkip", "ad finished", "click skipLevel"));
		Assert.DoesNotContain("Exception", Output);
	}

	[Fact]
	public void CamerasFollowTheStop()
	{
		Play(0);
		Run("drive ParkingD1");
		Transform camera = Driver.mainCamera.transform;
		float before = Vector3.Distance(camera.position, Driver.cameraLerpForParkingTrig.transform.position);
		Run("wait 1");
		// One second after parking, the main camera has covered more than half its distance to the
		// parking view; after the flag rises it settles within 2 units of the post-flash view.
		Assert.True(Vector3.Distance(camera.position, Driver.cameraLerpForParkingTrig.transform.position) < before / 2);
		Run("wait 8.5");
		Assert.True(NewLevelDesignG.camlerpBoolafterflash);
		Run("wait 1");
		Assert.True(Vector3.Distance(camera.position, Driver.camLerpAfterFlash.transform.position) < 2);
	}
}
