/*
 * Checks the main menu through commands: panel navigation, the sound toggle, bus choice and
 * purchase, rewarded-video cash, the level list and rate-us. Each test reads the returned status,
 * PlayerPrefs, fields of the menu script and Output. Menu is looked up on each access, so it
 * follows whichever scene is loaded.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Game state is static, as in Unity, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests : GameTest
{
	static MainMenuScript Menu => Find<MainMenuScript>();

	[Fact]
	public void MenuNavigation()
	{
		// Escape returns to main from busSelect and levels, but from main it opens the exit panel;
		// Play and Store share the busSelect panel.
		Assert.Equal("panel=busSelect", Panel(Run("click Play")));
		Assert.Equal("panel=main", Panel(Run("key Escape")));
		Assert.Equal("panel=busSelect", Panel(Run("click Store")));
		Assert.Equal("panel=levels", Panel(Run("click Mode1")));
		Assert.Equal("panel=main", Panel(Run("click backforall")));
		Assert.Equal("panel=levels", Panel(Run("click selectSelectionButton")));
		Assert.Equal("panel=main", Panel(Run("key Escape")));
		Assert.Equal("panel=privacy", Panel(Run("click privacyPolicy")));
		Assert.Equal("panel=main", Panel(Run("click privacyPolicyback")));
		Assert.Equal("panel=exit", Panel(Run("key Escape")));
		Assert.Equal("panel=main", Panel(Run("click No")));
		Assert.Equal("panel=exit", Panel(Run("click Exit")));
		// Host.quit turns true only on Yes, not on No or on opening the exit panel.
		Assert.False(Host.quit);
		Run("click Yes");
		Assert.True(Host.quit);
	}

	[Fact]
	public void SoundOnOff()
	{
		// After SoundOn the stored SoundValue is 1 and volume is 0; SoundOff brings volume back to
		// 1, and the two buttons swap visibility each time.
		Run("click SoundOn");
		Assert.Equal(1, PlayerPrefs.GetInt("SoundValue"));
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(new[] { false, true }, Menu.soundButtons.Select(b => b.activeSelf));
		Run("click SoundOff");
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal(new[] { true, false }, Menu.soundButtons.Select(b => b.activeSelf));
	}

	[Fact]
	public void BusChoiceWrapsAndEasesTheSliders()
	{
		// Left from bus 0 wraps to index 3 (bus4), and right from 3 wraps to 0; the ability
		// sliders ease toward their new values, so they are read after three seconds.
		Run("click Play", "click leftButton");
		Assert.Equal(3, MainMenuScript.counterCars);
		Assert.Equal(new[] { "bus4" }, Menu.busesAll.Where(b => b.activeSelf).Select(b => b.name));
		Host.Wait(3);
		Assert.Equal(new float[] { 50, 40, 55 }, Menu.forCarsAblility.Select(s => s.value));
		Assert.True(Menu.buyBusBtn.activeSelf);
		Assert.True(Menu.lockImageForBus.gameObject.activeSelf);
		Assert.Equal("20000$", Menu.showBusPrices.text);
		Run("click rightButton", "wait 3");
		Assert.Equal(0, MainMenuScript.counterCars);
		Assert.Equal(new[] { "bus1" }, Menu.busesAll.Where(b => b.activeSelf).Select(b => b.name));
		Assert.Equal(new float[] { 40, 50, 30 }, Menu.forCarsAblility.Select(s => s.value));
		Assert.False(Menu.buyBusBtn.activeSelf);
	}

	[Fact]
	public void BuyBusAtTheShownPrice()
	{
		// A score of 10000 equals the price of bus index 1, so buying leaves exactly 0; the next
		// bus costs more and its purchase is refused.
		PlayerPrefs.SetInt("TOTALSCORESHOW", 10000);
		Run("click Play", "click rightButton");
		Assert.Equal("10000$", Menu.showBusPrices.text);
		string status = Run("click buyButton");
		Assert.Contains("score=0 ", status);
		Assert.Equal(1, PlayerPrefs.GetInt("BUYBUS1"));
		Assert.True(Menu.playButtonOnBusSelect.activeSelf);
		Assert.False(Menu.buyBusBtn.activeSelf);
		Run("click rightButton", "click buyButton");
		Assert.Equal(0, PlayerPrefs.GetInt("BUYBUS2"));
		Assert.True(Menu.cashNotEnoughMsg.activeSelf);
		Assert.Equal("Not enough cash to buy this bus.", Menu.cashNotEnoughMsg.GetComponent<Text>().text);
		// The refusal message stays up for two seconds: still shown at 1.9, gone at 2.0.
		Run("wait 1.9");
		Assert.True(Menu.cashNotEnoughMsg.activeSelf);
		Run("wait 0.1");
		Assert.False(Menu.cashNotEnoughMsg.activeSelf);
	}

	[Fact]
	public void FreeCashForAWatchedVideo()
	{
		// One finished ad pays 300 once; a second click without a new ad pays nothing and shows
		// the no-video message for two seconds. On busSelect that message goes to cashNotEnoughMsg
		// instead. Every click logs bus_freecashbtn, hence the count of 3.
		Run("ad finished", "click freecashGet");
		Assert.Equal(300, PlayerPrefs.GetInt("TOTALSCORESHOW"));
		Run("click freecashGet");
		Assert.Equal(300, PlayerPrefs.GetInt("TOTALSCORESHOW"));
		Assert.True(Menu.NovideoShowMsg.activeSelf);
		Run("wait 2");
		Assert.False(Menu.NovideoShowMsg.activeSelf);
		Run("click Play", "click freecashGet");
		Assert.Equal("There is no video available at the moment.", Menu.cashNotEnoughMsg.GetComponent<Text>().text);
		Assert.Equal(3, Output.Split('\n').Count(l => l.Trim() == "[analytics] bus_freecashbtn"));
	}

	[Fact]
	public void SkippedOrFailedVideoGivesNothing()
	{
		Run("ad skipped", "click freecashGet", "ad failed", "click freecashGet");
		Assert.Equal(0, PlayerPrefs.GetInt("TOTALSCORESHOW"));
		Assert.Contains("[ads] rewardedVideo Skipped", Output);
		Assert.Contains("[ads] rewardedVideo Failed", Output);
		Play(0);
		// A skipped ad leaves the level index and HUD unchanged; a skipLevel click with no ad
		// shows textShowNotVideo for two seconds.
		Run("ad skipped", "click skipLevel");
		Assert.Equal(0, MainMenuScript.levels_counter);
		Assert.Equal("panel=hud", Panel(Host.Status()));
		Run("click skipLevel");
		Assert.True(Find<GameManager>().textShowNotVideo.activeSelf);
		Run("wait 2");
		Assert.False(Find<GameManager>().textShowNotVideo.activeSelf);
	}

	[Fact]
	public void LevelListOpensTheUnlockedLevels()
	{
		PlayerPrefs.SetInt("UNLOCKLEVELS", 2);
		Run("click Mode1");
		// UNLOCKLEVELS 2 makes buttons 0 to 2 usable and 3 locked, one more usable button than the
		// stored value.
		Assert.Equal(new[] { true, true, true, false }, Enumerable.Range(0, 4).Select(i => Menu.contentLevels.transform.GetChild(i).GetComponent<Button>().interactable));
		Assert.Equal("panel=levels", Panel(Run("level 3")));
		// Loading shows within 0.1 seconds while the scene is still MainMenu, and the game scene
		// arrives after one more 0.1-second wait.
		Assert.Equal("panel=loading", Panel(Run("level 2", "wait 0.1")));
		Assert.StartsWith("scene=MainMenu", Host.Status());
		string status = Run("wait 0.1");
		Assert.StartsWith("scene=GamePlay panel=instructions", status);
		Assert.Contains("level=2 ", status);
		PlayerPrefs.SetInt("UNLOCKLEVELS", 15);
		Run("click Home", "click Mode1");
		Assert.All(Enumerable.Range(0, 15), i => Assert.True(Menu.contentLevels.transform.GetChild(i).GetComponent<Button>().interactable));
	}

	[Fact]
	public void RateUsAndScore()
	{
		PlayerPrefs.SetInt("TOTALSCORESHOW", 4321);
		Run("click RateUs");
		Assert.Contains("[url] https://play.google.com/store/apps/details?id=", Output);
		Assert.Equal("4321", Menu.showTotalScore.text);
	}
}
