using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TrafficAndRulesTests : GameTest
{
	static GameObject Car => Find<hoMove>().gameObject;

	[Fact]
	public void TrafficWaitsForTheBus()
	{
		Play(0);
		Run("drive -8 40", "wait 8");
		float stoppedAt = Car.transform.position.z;
		Run("wait 1");
		Assert.Equal(stoppedAt, Car.transform.position.z);
		Assert.All(Car.GetComponentsInChildren<CarWheelsRotation>(), w => Assert.False(w.enabled));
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
			Host.Start();
			PlayerPrefs.SetInt("BUYBUS" + bus, 1);
			Run("click Play");
			for (int i = 0; i < bus; i++)
				Run("click rightButton");
			Play(0, start: false);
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

	/// <summary>The earlier bus script: its ParkingD1 handler on level 3 raises the stage flag, and ActiveAllPassengersPoints switches those points on.</summary>
	[Fact]
	public void EarlierBusScriptActivatesPassengerPoints()
	{
		GameObject[] points = null;
		PlayerControlScript bus = null;
		EngineLoop.Reset();
		EngineLoop.AddScene("Stop", () =>
		{
			var manager = new GameObject("GameManager").AddComponent<GameManager>();
			manager.enabled = false;
			manager.GameManagerPanels = new[] { new GameObject("panel") };
			GameManager.instance = manager;
			new GameObject("item") { tag = "ParkingMinimapItem" }.AddComponent<bl_MiniMapItem>();
			new GameObject("spawn") { tag = "PassengerInstantiatePos" };
			var stop = new GameObject("stop") { tag = "ParkingD1" }.AddComponent<Collider>();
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
			bus.passenger1BusPickUp = new GameObject("template");
			points = new[] { new GameObject("point1"), new GameObject("point2") };
			foreach (GameObject point in points)
				point.SetActive(false);
			new GameObject("points").AddComponent<ActiveAllPassengersPoints>().level3PassPoints = points;
		});
		EngineLoop.LoadFirst();
		MainMenuScript.levels_counter = 2;
		ParkingPointCheckDir.checkFrontCollider = true;
		Host.Wait(0.05f);
		Assert.True(bus.GetComponent<Rigidbody>().isKinematic);
		Assert.All(points, p => Assert.True(p.activeSelf));
		Assert.False(PlayerControlScript.atL3activeAllPointsPassengers);
	}
}
