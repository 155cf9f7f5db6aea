// What Unity's scene files would hold: the objects of "MainMenu" and "GamePlay", with the
// components and Inspector fields the game's scripts use, laid out in code.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each layout runs right after EngineLoop has unloaded the previous scene. Every GameObject
/// constructed here registers itself with the loop, so creating it is what puts it in the scene.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The parent is set before localPosition, so x and z are relative to the parent. y is always
	/// 0. An inactive object, and everything below it, gets no Start, Update or physics until it is
	/// activated.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0, float z = 0, string tag = "Untagged", bool active = true)
	{
		var go = new GameObject(name) { tag = tag };
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, 0, z);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// The stub's Collider is a sphere. A trigger only reports overlaps, while a solid one produces
	/// OnCollisionEnter when a Rigidbody is involved.
	/// </summary>
	static Collider Sphere(GameObject go, float radius, bool trigger)
	{
		Collider collider = go.AddComponent<Collider>();
		collider.radius = radius;
		collider.isTrigger = trigger;
		return collider;
	}

	static T With<T>(GameObject go) where T : Component, new() => go.AddComponent<T>();

	/// <summary>
	/// Children start inactive, so the caller activates whichever one should show first.
	/// </summary>
	static GameObject[] Children(GameObject parent, params string[] names) => names.Select(n => Make(n, parent.transform, active: false)).ToArray();

	public static void MainMenu()
	{
		var menu = With<MainMenuScript>(Make("MainMenu"));
		GameObject canvas = Make("Canvas");
		// The order matters. Index 0, "main", is the panel shown at start, and index 3, "levels",
		// holds the level buttons.
		menu.MainMenuPanels = Children(canvas, "main", "busSelect", "mode", "levels", "loading", "exit", "privacy");
		menu.MainMenuPanels[0].SetActive(true);
		menu.contentLevels = Make("contentLevels", menu.MainMenuPanels[3].transform);
		// All 15 buttons start locked. Host's "level N" only selects a button once its
		// interactable flag has been set.
		for (int i = 0; i < 15; i++)
			With<Button>(Make("level" + (i + 1), menu.contentLevels.transform)).interactable = false;
		menu.soundButtons = new[] { Make("soundOn", canvas.transform), Make("soundOff", canvas.transform) };
		menu.NovideoShowMsg = Make("NovideoShowMsg", canvas.transform, active: false);
		menu.cashNotEnoughMsg = Make("cashNotEnoughMsg", canvas.transform, active: false);
		With<Text>(menu.cashNotEnoughMsg);
		menu.removeadsBtn = Make("removeadsBtn", canvas.transform);
		menu.levelUnlockBtn = Make("levelUnlockBtn", canvas.transform);
		menu.lockImageForBus = With<Image>(Make("lockImageForBus", canvas.transform));
		menu.buyBusBtn = Make("buyBusBtn", canvas.transform);
		menu.priceShowBusImg = Make("priceShowBusImg", canvas.transform);
		menu.playButtonOnBusSelect = Make("playButtonOnBusSelect", canvas.transform);
		menu.showBusPrices = With<Text>(Make("showBusPrices", canvas.transform));
		menu.showTotalScore = With<Text>(Make("showTotalScore", canvas.transform));
		menu.forCarsAblility = new Slider[3];
		for (int i = 0; i < 3; i++)
		{
			menu.forCarsAblility[i] = With<Slider>(Make("ability" + i, canvas.transform));
			// Slider values range up to 100.
			menu.forCarsAblility[i].maxValue = 100;
		}
		// The menu camera starts exactly at posStart, 10 units behind the origin.
		menu.cameraMainMenu = Make("MenuCamera", x: 0, z: -10);
		menu.posStart = Make("posStart", x: 0, z: -10);
		menu.posBus = Make("posBus", x: 5, z: -4);
		// posBus is turned −30° about y, facing the bus position.
		menu.posBus.transform.rotation = Quaternion.Euler(0, -30, 0);
		menu.cam_position_speed = menu.cam_rotation_speed = 2;
		GameObject buses = Make("buses");
		menu.busesAll = Children(buses, "bus1", "bus2", "bus3", "bus4");
		// Only bus1 starts visible.
		menu.busesAll[0].SetActive(true);
	}

	public static void GamePlay()
	{
		var manager = With<GameManager>(Make("GameManager"));
		GameObject canvas = Make("Canvas");
		// None of these panels is active after layout, so Status reports panel "-" until a script
		// activates one.
		manager.GameManagerPanels = Children(canvas, "instructions", "hud", "pause", "fail", "complete", "outOfFuel");
		var typetext = With<Typetext>(Make("instructionText", manager.GameManagerPanels[0].transform));
		typetext.textComp = With<Text>(typetext.gameObject);
		// Typetext gets the text and a 0.02 s pause per letter.
		typetext.message = "Drive the bus to the stop, from the side the arrow shows.";
		typetext.letterPause = 0.02f;
		manager.textShowNotVideo = Make("textShowNotVideo", canvas.transform, active: false);
		manager.tutorialHand = Make("tutorialHand", canvas.transform, active: false);
		// The texture names bus1…bus4 match the menu's bus objects by index.
		manager.busesMat = Enumerable.Range(1, 4).Select(i => new Texture { name = "bus" + i }).ToArray();

		// The "Player" tag is how Host.Drive finds the bus. Its Rigidbody also counts for the
		// colliders on its children, since attachedRigidbody walks up the parents.
		GameObject bus = Make("Bus", tag: "Player");
		With<Rigidbody>(bus);
		// This solid sphere of radius 2 is the bus body. It collides with "newcar" and
		// "EnvCollision" objects.
		Sphere(bus, 2, false);
		manager.BusMat = With<MeshRenderer>(bus);
		With<RCC_CarControllerV3>(bus);
		manager.busesAll = bus;
		// The front trigger sits 3 units ahead of the bus centre with tag FrontCollider. It shares
		// the bus's Rigidbody, so it never contacts the bus's own sphere.
		Sphere(Make("front", bus.transform, 0, 3, "FrontCollider"), 0.5f, true).gameObject.AddComponent<BusFrontColliderForParking>();
		var driver = With<NewLevelDesignG>(bus);
		// The targets are at local (1, 0) and (1, −1), and the drop points at x −3.5, so both move
		// with the bus.
		driver.bus_Target_Position = new[] { Make("target1", bus.transform, 1, 0).transform, Make("target2", bus.transform, 1, -1).transform };
		driver.busLeftDrop1 = Make("leftDrop1", bus.transform, -3.5f, 1);
		driver.busLeftDrop2 = Make("leftDrop2", bus.transform, -3.5f, -1);
		driver.cameraLerpForParkingTrig = Make("parkingView", bus.transform, 8, 0);
		driver.camLerpAfterFlash = Make("afterFlashView", bus.transform, 0, -15);
		With<LookAtArrowShow>(Make("arrow", bus.transform));

		GameObject hud = manager.GameManagerPanels[1];
		driver.fuelShow = With<Slider>(Make("fuel", hud.transform));
		// Background and Fill Area/Fill form a slider's usual hierarchy. Screen prints the Fill
		// Image's colour under the fuel slider.
		Make("Background", driver.fuelShow.transform);
		With<Image>(Make("Fill", Make("Fill Area", driver.fuelShow.transform).transform));
		driver.fuelAlert = With<AudioSource>(Make("fuelAlert"));
		driver.refuelingShow = Make("refuelingShow", canvas.transform, active: false);
		With<Text>(driver.refuelingShow);
		driver.parkingPointsToast = Make("parkingPointsToast", canvas.transform, active: false);
		driver.crashPointsToast = Make("crashPointsToast", canvas.transform, active: false);
		driver.parkingNote = Make("parkingNote", canvas.transform, active: false);
		driver.engineOnOffButton = Make("engineOnOffButton", hud.transform);
		// One sprite for each engine state.
		driver.engineOnOffImages = new[] { new Sprite(), new Sprite() };
		var toasts = With<HideCrashAndPoints>(Make("toasts"));
		toasts.hideCrashOrPoints = driver.crashPointsToast;
		toasts.hideRewardPoints = driver.parkingPointsToast;
		driver.minimap_obj = Make("minimap");
		// The minimap Canvas starts disabled.
		With<Canvas>(driver.minimap_obj).enabled = false;
		driver.mainCamera = Make("Main Camera", x: 0, z: -10);
		With<RCC_Camera>(driver.mainCamera);
		var lerp = With<CameraLerp>(driver.mainCamera);
		lerp.cam_position_speed = lerp.cam_rotation_speed = 2;

		// The parent is inactive, so these passengers stay out of Start, Update and physics
		// wherever they sit.
		GameObject templates = Make("passengerTemplates", active: false);
		GameObject[] drop = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// Drop passengers have their "park" trigger active and are tagged DropPass1…DropPass4.
			drop[i] = Passenger<PassengersMoveTowardsTP>("passenger" + (i + 1), templates.transform, 0, 0, "DropPass" + (i + 1), true);
			drop[i].GetComponent<PassengersMoveTowardsTP>().speed_Passenger = 3;
		}
		driver.passengerDrop1 = drop[0];
		driver.passengerDrop2 = drop[1];
		driver.passengerDrop3 = drop[2];
		driver.passengerDrop4 = drop[3];

		With<AllLevelsGameParkingObjects>(Make("AllLevelsGameParkingObjects"));
		manager.petrolPumps = Make("petrolPumps");
		// Both containers are inactive. Each holds 15 children whose index i is level i+1. Every
		// start point is at z −5, behind the stops at z 30.
		manager.allStartPositions = Make("allStartPositions", active: false);
		manager.AllLevels = Make("AllLevels", active: false);
		for (int i = 0; i < 15; i++)
		{
			Make("start" + (i + 1), manager.allStartPositions.transform, 0, -5, active: false);
			GameObject level = Make("level" + (i + 1), manager.AllLevels.transform, active: false);
			// Levels 6 to 15 get only a minimap stop marker at z 30. Levels 1 to 5 are built
			// below.
			if (i > 4)
				Make("stop", level.transform, 0, 30, "ParkingMinimapItem").AddComponent<bl_MiniMapItem>();
		}
		Level1(Stop(0, "ParkingD1"));
		Level2(Stop(1, "ParkingD"));
		// Level 3 (index 2) has a plain stop and waiting passengers only.
		WaitingPassengers(Stop(2, "Parking"), 0);
		Level4(Stop(3, "ParkingPickDrop"));
		Transform level5 = Stop(4, "Parking");
		WaitingPassengers(level5, 0);
		// Level 5's second stop hangs under "next", tagged ActiveTheDropPassPoint, and starts
		// inactive. Its stop is at z 70 and its passengers at z 67 to 71.5.
		GameObject next = Make("next", level5, tag: "ActiveTheDropPassPoint");
		GameObject second = Make("secondStop", next.transform, active: false);
		StopAt(second.transform, "Parking", 70);
		WaitingPassengers(second.transform, 40);
	}

	static GameObject Passenger<T>(string name, Transform parent, float x, float z, string tag, bool triggerActive) where T : Component, new()
	{
		GameObject passenger = Make(name, parent, x, z, tag);
		With<Animator>(passenger);
		With<Rigidbody>(passenger);
		With<T>(passenger);
		// The "park" child is a 0.5 trigger tagged passangers_park. Waiting passengers get it
		// inactive, drop passengers active.
		Sphere(Make("park", passenger.transform, tag: "passangers_park", active: triggerActive), 0.5f, true);
		return passenger;
	}

	// A level's stop at z 30 with its direction check before it, a petrol trigger and an obstacle off the road.
	static Transform Stop(int index, string kind)
	{
		// GamePlay must already have built GameManager and AllLevels. GetChild works even though
		// AllLevels is inactive; only the search for GameManager needs an active object.
		Transform level = GameObject.FindObjectOfType<GameManager>().AllLevels.transform.GetChild(index);
		StopAt(level, kind, 30);
		// The petrol trigger sits beside the start at x 12. The solid obstacle has no Rigidbody,
		// so it only ever reports contacts with bodies such as the bus.
		Sphere(Make("petrol", level, 12, 0, "particle_effect_Trigger"), 2, true);
		Sphere(Make("obstacle", level, 12, 15, "EnvCollision"), 1, false);
		return level;
	}

	static void StopAt(Transform parent, string kind, float z)
	{
		// The direction check lies 10 units before the stop, at z 20 for a stop at 30, so a bus
		// driving up the road crosses it first.
		Sphere(Make("checkDir", parent, 0, z - 10), 1, true).gameObject.AddComponent<ParkingPointCheckDir>();
		Sphere(Make("stop", parent, 0, z, kind), 1, true);
		// The minimap item shares the stop's position.
		Make("minimapItem", parent, 0, z, "ParkingMinimapItem").AddComponent<bl_MiniMapItem>();
	}

	static void WaitingPassengers(Transform parent, float offset)
	{
		// Positions are z = offset + 27 + 1.5·i, at x 5: with offset 0 that is 27, 28.5, 30 and
		// 31.5, alongside the stop at 30.
		for (int i = 0; i < 4; i++)
			Passenger<PassengersMoveTowardsStand>("waiting" + (i + 1), parent, 5, offset + 27 + 1.5f * i, "PassengerSit" + (i + 1), false)
				.GetComponent<PassengersMoveTowardsStand>().speed_Passenger = 3;
	}

	// Where passengers leaving by the left doors walk to and are counted.
	static void DropOff(Transform level)
	{
		// DropPos1…4 lie at x −12 and z 22, 24.5, 27 and 29.5, on the far side from the waiting
		// passengers.
		for (int i = 0; i < 4; i++)
			Make("DropPos" + (i + 1), level, -12, 22 + 2.5f * i, "DropPos" + (i + 1));
		GameObject idle = Make("idleStop", level, -12, 26);
		// The 3.5 trigger around the idle stop reaches from z 22.5 to 29.5.
		Sphere(idle, 3.5f, true);
		idle.AddComponent<PassengerIdleAtStop>();
		for (int i = 0; i < 4; i++)
			Make("waitingFigure" + (i + 1), idle.transform, -1, 2 * i - 3);
	}

	static void Level1(Transform level)
	{
		WaitingPassengers(level, 0);
		// The spawn point is just past the stop, at (5, 36).
		Make("spawn", level, 5, 36, "PassengerInstantiatePos");
		TrafficCar("car1", level, 0);
		// car2 starts 15 units behind car1 on the same lane.
		TrafficCar("car2", level, -15);
	}

	// A traffic car in the lane at x -8, going up it and back down the lane at x -14, round one loop.
	static void TrafficCar(string name, Transform level, float z)
	{
		GameObject car = Make(name, level, -8, z, "newcar");
		// The kinematic Rigidbody lets the car's spheres report contacts while hoMove alone sets
		// its position.
		With<Rigidbody>(car).isKinematic = true;
		Sphere(car, 1.5f, false);
		var mover = With<hoMove>(car);
		// The loop rectangle is x −8 to −14 and z −20 to 60, passing the stop at z 30 in the next
		// lane.
		mover.points = new[] { new Vector3(-8, 0, 60), new Vector3(-14, 0, 60), new Vector3(-14, 0, -20), new Vector3(-8, 0, -20) };
		mover.speed = 5;
		for (int i = 0; i < 4; i++)
			With<CarWheelsRotation>(Make("wheel" + (i + 1), car.transform, i < 2 ? -1 : 1, i % 2 == 0 ? 1.5f : -1.5f));
		// The front trigger is 3 ahead with radius 1.5, so it meets the bus sphere (radius 2) when
		// their centres are within 3.5.
		Sphere(Make("frontTrigger", car.transform, 0, 3), 1.5f, true).gameObject.AddComponent<FrontTrigger>();
	}

	static void Level2(Transform level) => DropOff(level);

	static void Level4(Transform level)
	{
		WaitingPassengers(level, 0);
		// A "level11point1" marker with an inactive child is the only addition over the other
		// stops.
		Make("child", Make("level11point1", level, tag: "level11point1").transform, active: false);
		DropOff(level);
	}
}
