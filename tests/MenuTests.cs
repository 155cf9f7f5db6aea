using System.Linq;
using UnityEngine;
using Xunit;

// Game state is static, as in Unity, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
	public MenuTests()
	{
		PlayerPrefs.DeleteAll();
		Host.Start();
	}

	static MainMenuScript Menu => Object.FindObjectOfType<MainMenuScript>();

	[Fact]
	public void BusChoiceWrapsAndEasesTheSliders()
	{
		Host.Run("click Play");
		Host.Run("click leftButton");
		Assert.Equal(3, MainMenuScript.counterCars);
		Assert.Equal(new[] { "bus4" }, Menu.busesAll.Where(b => b.activeSelf).Select(b => b.name));
		Host.Wait(3);
		Assert.Equal(new float[] { 50, 40, 55 }, Menu.forCarsAblility.Select(s => s.value));
		Assert.True(Menu.buyBusBtn.activeSelf);
		Assert.True(Menu.lockImageForBus.gameObject.activeSelf);
		Assert.Equal("20000$", Menu.showBusPrices.text);
		Host.Run("click rightButton");
		Host.Wait(3);
		Assert.Equal(0, MainMenuScript.counterCars);
		Assert.Equal(new float[] { 40, 50, 30 }, Menu.forCarsAblility.Select(s => s.value));
		Assert.False(Menu.buyBusBtn.activeSelf);
	}
}
