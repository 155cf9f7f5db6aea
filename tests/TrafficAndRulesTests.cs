/*
 * Checks traffic cars, fuel budgets, bus stats and the low-fuel alert through commands, then
 * drives the earlier PlayerControlScript in hand-built scenes. EarlierBus resets EngineLoop and
 * registers a one-scene setup holding a disabled GameManager, a stop trigger and a bus with the
 * references it needs. A callback lets each test add its own objects before EarlierBus loads the
 * scene and returns the bus captured inside the setup. The tests then set static level counters
 * and wait in short steps, so trigger events fire in a fixed order.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TrafficAndRulesTests : GameTest
{
	/// <summary>
	/// The first hoMove found, treated as the lead car.
	/// </summary>
	static GameObject Car => Find<hoMove>().gameObject;

	[Fact]
	public void TrafficWaitsForTheBus()
	{
		Play(0);
		// Parking at -8, 40 puts the bus in the car's path; within eight seconds the car halts and
		// its wheels stop.
		Run("drive -8 40", "wait 8");
		float stoppedAt = Car.transform.position.z;
		Run("wait 1");
		Assert.Equal(stoppedAt, Car.transform.position.z);
		Assert.All(Car.GetComponentsInChildren<CarWheelsRotation>(), w => Assert.False(w.enabled));
		// After the bus moves off, the car still waits at 2.8 seconds and is moving by 3.2.
		Run("drive 0 40", "wait 2.8");
		Assert.Equal(stoppedAt, Car.transform.position.z);
		Run("wait 0.4");
		Assert.True(Car.transform.position.z > stoppedAt);
		Assert.All(Car.GetComponentsInChildren<CarWheelsRotation>(), w => Assert.True(w.enabled));
	}

	[Fact]
	public void TrafficWaitsForACarInFront()
	{
		Play(0);
		Run("drive -8 40", "wait 10");
		// The second car queues 5 to 7 units behind the first and starts only between 7.8 and 8.4
		// seconds after the bus clears, well after the first car moves.
		GameObject second = Object.FindObjectsOfType<hoMove>()[1].gameObject;
		float firstAt = Car.transform.position.z, secondAt = second.transform.position.z;
		Run("wait 1");
		Assert.Equal(secondAt, second.transform.position.z);
		Assert.InRange(firstAt - secondAt, 5, 7);
		Assert.All(second.GetComponentsInChildren<CarWheelsRotation>(), w => Assert.False(w.enabled));
		Run("drive 0 40", "wait 3.2");
		Assert.True(Car.transform.position.z > firstAt);
		Run("wait 4.6");
		Assert.Equal(secondAt, second.transform.position.z);
		Run("wait 0.6");
		Assert.True(second.transform.position.z > secondAt);
		Assert.All(second.GetComponentsInChildren<CarWheelsRotation>(), w => Assert.True(w.enabled));
	}

	[Fact]
	public void FuelBudgetPerLevel()
	{
		// Budget per level index: level 0 gets 80 and level 14 gets 290. Next advances one level
		// per pass, and both the slider maximum and the starting fuel must match.
		int[] budget = { 80, 95, 110, 125, 140, 155, 165, 175, 190, 200, 220, 230, 250, 270, 290 };
		Play(0, start: false);
		for (int level = 0; level < 15; level++)
		{
			Assert.Equal(budget[level], Driver.fuelShow.maxValue);
			Assert.Equal(budget[level], Fuel);
			Run("click Next");
		}
	}

	[Fact]
	public void TopSpeedAndTexturePerBus()
	{
		for (int bus = 0; bus < 4; bus++)
		{
			// Each pass restarts the host, buys only that bus and clicks right once per index to
			// select it.
			Host.Start();
			PlayerPrefs.SetInt("BUYBUS" + bus, 1);
			Run("click Play");
			for (int i = 0; i < bus; i++)
				Run("click rightButton");
			Play(0, start: false);
			// Top speed grows by 20 per bus: index 0 gives 190 and index 3 gives 250; texture
			// names and analytics are one-based.
			Assert.Equal(190 + 20 * bus, Bus.GetComponent<RCC_CarControllerV3>().maxspeed);
			Assert.Equal("bus" + (bus + 1), Find<GameManager>().BusMat.materials[0].mainTexture.name);
			Assert.Contains("[analytics] bus_bus" + (bus + 1) + "selected", Output);
		}
	}

	[Fact]
	public void LowFuelBlinksAndSounds()
	{
		Play(0);
		Image fill = Driver.fuelShow.transform.GetChild(1).GetChild(0).GetComponent<Image>();
		Run("wait 0.1");
		Assert.Equal(Color.green, fill.color);
		Assert.False(Driver.fuelAlert.isPlaying);
		// Setting the slider straight to 29 starts the alert, and while it blinks the colour
		// changes with a green part of 0; 50 restores steady green and silence.
		Driver.fuelShow.value = 29;
		Run("wait 0.1");
		Assert.True(Driver.fuelAlert.isPlaying);
		Color first = fill.color;
		Run("wait 0.5");
		Assert.NotEqual(first, fill.color);
		Assert.Equal(0, fill.color.g);
		Driver.fuelShow.value = 50;
		Run("wait 0.1");
		Assert.Equal(Color.green, fill.color);
		Assert.False(Driver.fuelAlert.isPlaying);
	}

	/// <summary>Loads a scene with the earlier bus script on a bus at the origin, inside a stop with the given tag; scene adds the rest.</summary>
	static PlayerControlScript EarlierBus(string stopTag, System.Action scene)
	{
		// Assigned inside the scene setup, which runs only when LoadFirst loads the scene.
		PlayerControlScript bus = null;
		EngineLoop.Reset();
		EngineLoop.AddScene("Stop", () =>
		{
			var manager = new GameObject("GameManager").AddComponent<GameManager>();
			// Disabled so the manager's own per-frame logic stays off, while instance still points
			// at it for the bus script.
			manager.enabled = false;
			manager.GameManagerPanels = new[] { new GameObject("panel") };
			GameManager.instance = manager;
			new GameObject("item") { tag = "ParkingMinimapItem" }.AddComponent<bl_MiniMapItem>();
			new GameObject("spawn") { tag = "PassengerInstantiatePos" };
			// The bus sits inside this trigger from the start, tagged by the caller as the stop
			// under test.
			var stop = new GameObject("stop") { tag = stopTag }.AddComponent<Collider>();
			stop.isTrigger = true;
			var go = new GameObject("bus") { tag = "Player" };
			go.AddComponent<Rigidbody>();
			go.AddComponent<Collider>();
			bus = go.AddComponent<PlayerControlScript>();
			bus.fuel_value = go.AddComponent<Slider>();
			bus.minimap_obj = new GameObject("minimap");
			bus.mainCamera = new GameObject("camera");
			bus.mainCamera.AddComponent<RCC_Camera>();
			bus.loading_object = new GameObject("loading");
			new GameObject("bar").AddComponent<Image>().transform.parent = bus.loading_object.transform;
			bus.passenger1BusPickUp = new GameObject("template");
			scene();
		});
		EngineLoop.LoadFirst();
		// Set once the scene is loaded, before any Wait runs the bus script.
		ParkingPointCheckDir.checkFrontCollider = true;
		return bus;
	}

	/// <summary>The earlier bus script: its ParkingD1 handler on level 3 raises the stage flag, and ActiveAllPassengersPoints switches those points on.</summary>
	[Fact]
	public void EarlierBusScriptActivatesPassengerPoints()
	{
		GameObject[] points = null;
		PlayerControlScript bus = EarlierBus("ParkingD1", () =>
		{
			points = new[] { new GameObject("point1"), new GameObject("point2") };
			foreach (GameObject point in points)
				point.SetActive(false);
			new GameObject("points").AddComponent<ActiveAllPassengersPoints>().level3PassPoints = points;
		});
		// levels_counter 2 is the zero-based index of level 3.
		MainMenuScript.levels_counter = 2;
		Host.Wait(0.05f);
		Assert.True(bus.GetComponent<Rigidbody>().isKinematic);
		Assert.All(points, p => Assert.True(p.activeSelf));
		// The bus ends held kinematic, with both points active and the stage flag back to false.
		Assert.False(PlayerControlScript.atL3activeAllPointsPassengers);
	}

	/// <summary>The earlier bus script on level 12: four riders boarding at its third stop free the bus and light the drop-off.</summary>
	[Fact]
	public void EarlierBusScriptFreesTheBusAtLevel12sThirdStop()
	{
		GameObject riders = null, nextStop = null;
		PlayerControlScript bus = EarlierBus("Parking", () =>
		{
			new GameObject("arrow").AddComponent<LookAtArrowShow>().target_arrow = new GameObject("target").transform;
			nextStop = new GameObject("dropOff");
			nextStop.transform.parent = new GameObject("next") { tag = "ActiveTheDropPassPoint2" }.transform;
			nextStop.transform.localPosition = new Vector3(50, 0, 0);
			new GameObject("stop") { tag = "ParkingD" }.transform.parent = nextStop.transform;
			new GameObject("item") { tag = "ParkingMinimapItem" }.AddComponent<bl_MiniMapItem>().transform.parent = nextStop.transform;
			nextStop.SetActive(false);
			riders = new GameObject("riders");
			for (int i = 0; i < 4; i++)
			{
				var rider = new GameObject("rider" + i);
				rider.transform.parent = riders.transform;
				var trigger = new GameObject("park") { tag = "passangers_park" }.AddComponent<Collider>();
				trigger.isTrigger = true;
				trigger.transform.parent = rider.transform;
			}
			riders.SetActive(false);
		});
		// Index 11 is level 12. The stop is off for one step so dropPassangerCounterL6 can be set
		// to 2 first; turning it back on gives the bus a fresh entry as its third stop.
		MainMenuScript.levels_counter = 11;
		GameObject stop = Tagged("Parking");
		stop.SetActive(false);
		Host.Wait(0.05f);
		PlayerControlScript.dropPassangerCounterL6 = 2;
		stop.SetActive(true);
		Host.Wait(0.05f);
		Assert.True(bus.GetComponent<Rigidbody>().isKinematic);
		// Activating the four riders places their passangers_park triggers around the bus, which
		// frees it, shows the drop-off and resets counter_passenger to 0.
		riders.SetActive(true);
		Host.Wait(0.05f);
		Assert.False(bus.GetComponent<Rigidbody>().isKinematic);
		Assert.True(nextStop.activeSelf);
		Assert.Equal(0, PlayerControlScript.counter_passenger);
	}
}
