// The start: plays the engine's part. It registers the two scenes, loads "MainMenu" and turns
// typed commands, one a line, into clicks, keys, driving and waiting, printing a status line after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// Every host step advances this many real seconds; EngineLoop.Step multiplies it by
	/// Time.timeScale to get Time.deltaTime.
	/// </summary>
	const float Frame = 1 / 60f;
	/// <summary>
	/// Set by the Application.quitting handler. Main stops reading commands once it is true.
	/// </summary>
	public static bool quit;

	public static void Start()
	{
		// Start can run more than once. Reset drops the earlier scenes, so AddScene does not
		// register duplicates, and removing Quit before adding it keeps exactly one subscription.
		EngineLoop.Reset();
		EngineLoop.AddScene("MainMenu", Scenes.MainMenu);
		EngineLoop.AddScene("GamePlay", Scenes.GamePlay);
		Application.quitting -= Quit;
		Application.quitting += Quit;
		quit = false;
		Advertisement.nextVideo = null;
		// MainMenu was registered first, so it is index 0. The single step then runs Start on its
		// behaviours before the first status line.
		EngineLoop.LoadFirst();
		EngineLoop.Step(Frame);
	}

	static void Quit() => quit = true;

	public static void Wait(float seconds)
	{
		// The frame count is rounded with Math.Round, which rounds halves to even. One second
		// gives 60 frames, 0.01 s gives round(0.6) = 1, 1/120 s gives round(0.5) = 0, and a
		// negative time gives none.
		for (int i = 0; i < Math.Round(seconds / Frame); i++)
			EngineLoop.Step(Frame);
	}

	/// <summary>Carries out one command and answers with the status line.</summary>
	public static string Run(string line)
	{
		// Runs of spaces collapse, so an empty or blank line gives no words and falls through to
		// the help text below.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 1 && words[0] == "screen")
			return Screen() + Status();
		// Any single word other than "screen" also gets the help text.
		if (words.Length < 2)
			return "commands: screen, click WORD, level N, key Escape, tap METHOD, wait S, drive TAG, drive X Z, ad finished|skipped|failed|none";
		// A MainMenuScript only exists while the menu scene is loaded. Its presence decides
		// whether the menu or the GameManager receives the click.
		var menu = UnityEngine.Object.FindObjectOfType<MainMenuScript>();
		switch (words[0])
		{
			case "click":
				if (menu != null)
					menu.ButtonsFunctionality(words[1]);
				else
					UnityEngine.Object.FindObjectOfType<GameManager>()?.ButtonsFunctionality(words[1]);
				break;
			case "level":
				// A word that is not a number throws FormatException. Nothing in Run or Main
				// catches it.
				int index = int.Parse(words[1]);
				// The level is selected only if its button exists among contentLevels' children
				// and is interactable. Otherwise the command silently just waits two frames.
				if (menu != null && index < menu.contentLevels.transform.childCount && menu.contentLevels.transform.GetChild(index).GetComponent<Button>().interactable)
					menu.LevelSelect(index);
				break;
			case "key":
				// The key name must match a KeyCode member exactly, or Enum.Parse throws.
				EngineLoop.PressKey(Enum.Parse<KeyCode>(words[1]));
				break;
			case "tap":
				// Picks the first enabled behaviour, in object order, that has a public
				// parameterless instance method with that name. Any return value is discarded.
				var target = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled)
					.Select(b => (behaviour: b, method: b.GetType().GetMethod(words[1], BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes)))
					.FirstOrDefault(t => t.method != null);
				// If no behaviour matches, the default tuple has a null method and nothing is
				// called.
				target.method?.Invoke(target.behaviour, null);
				break;
			case "wait":
				// InvariantCulture makes "0.5" parse the same under every locale. Unlike click,
				// key and tap, this returns without the extra two frames.
				Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
				return Status();
			case "drive":
				Drive(words);
				return Status();
			case "ad":
				// The result name is matched ignoring case, so "Skipped" works. "none" clears the
				// queued result.
				Advertisement.nextVideo = words[1] == "none" ? null : Enum.Parse<ShowResult>(words[1], true);
				return Status();
			default:
				return "unknown command: " + words[0];
		}
		// A click, key or tap is followed by two frames, so the next scene, if one loads, has started.
		Wait(2 * Frame);
		return Status();
	}

	/// <summary>Steers the bus toward the tagged object or the point at up to its top speed, until it is there or parked.</summary>
	static void Drive(string[] words)
	{
		// Only the GamePlay bus carries this tag. In the menu the command returns without stepping
		// any frame.
		GameObject bus = GameObject.FindGameObjectWithTag("Player");
		if (bus == null)
			return;
		var body = bus.GetComponent<Rigidbody>();
		// maxspeed is divided by 3.6 as if it were in km/h. For example, 72 becomes 20 m/s, which
		// is about 0.33 m per frame at timescale 1.
		float speed = bus.GetComponent<RCC_CarControllerV3>().maxspeed / 3.6f;
		// The cap is 120 s of frames, i.e. 7200. The loop also ends as soon as the bus's Rigidbody
		// turns kinematic.
		for (int frame = 0; frame < 120 / Frame && !body.isKinematic; frame++)
		{
			Vector3 target;
			// The target is read again every frame, so a moving tagged object is followed. If the
			// tagged object disappears, the drive stops.
			if (words.Length > 2)
				target = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), 0, float.Parse(words[2], CultureInfo.InvariantCulture));
			else if (GameObject.FindGameObjectWithTag(words[1]) is GameObject tagged)
				target = tagged.transform.position;
			else
			{
				Console.WriteLine("no active object tagged " + words[1]);
				return;
			}
			// Flattening the target to the bus's height keeps LookRotation level and the distance
			// horizontal.
			target.y = bus.transform.position.y;
			Vector3 toTarget = target - bus.transform.position;
			if (toTarget.magnitude < 0.01f)
				return;
			bus.transform.rotation = Quaternion.LookRotation(toTarget);
			// The step is scaled by timeScale. At timescale 0 the bus never moves, and the loop
			// runs all 7200 frames.
			bus.transform.position = Vector3.MoveTowards(bus.transform.position, target, speed * Frame * Time.timeScale);
			EngineLoop.Step(Frame);
		}
	}

	/// <summary>
	/// MainMenuScript panels take priority over GameManager panels. With neither, an empty array
	/// makes Screen list only the sound line and Status show panel "-".
	/// </summary>
	static GameObject[] Panels() =>
		UnityEngine.Object.FindObjectOfType<MainMenuScript>()?.MainMenuPanels ?? UnityEngine.Object.FindObjectOfType<GameManager>()?.GameManagerPanels ?? new GameObject[0];

	/// <summary>What a player sees: each active object under the Canvas, a line each, with its text, value or colour; then the sound.</summary>
	static string Screen()
	{
		var lines = new List<string>();
		GameObject[] panels = Panels();
		// Scenes creates every panel under the Canvas, so the first panel's parent is the Canvas
		// itself.
		if (panels.Length > 0)
			Show(panels[0].transform.parent, "", lines);
		var playing = UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying).Select(s => s.gameObject.name);
		lines.Add($"sound: volume={AudioListener.volume.ToString(CultureInfo.InvariantCulture)} playing={string.Join(",", playing)}");
		return string.Join(Environment.NewLine, lines) + Environment.NewLine;
	}

	static void Show(Transform parent, string indent, List<string> lines)
	{
		for (int i = 0; i < parent.childCount; i++)
		{
			GameObject child = parent.GetChild(i).gameObject;
			if (!child.activeSelf)
				continue;
			// Only the first of Text, Slider or Image is shown. Because of the continue above, an
			// inactive object hides its whole subtree.
			string shown = child.GetComponent<Text>() is Text text ? " \"" + text.text + "\""
				: child.GetComponent<Slider>() is Slider slider ? " " + slider.value.ToString("F1", CultureInfo.InvariantCulture)
				: child.GetComponent<Image>() is Image image ? FormattableString.Invariant($" colour=({image.color.r:F2}, {image.color.g:F2}, {image.color.b:F2})") : "";
			lines.Add(indent + child.name + shown);
			Show(child.transform, indent + "  ", lines);
		}
	}

	public static string Status()
	{
		var driver = UnityEngine.Object.FindObjectOfType<NewLevelDesignG>();
		GameObject[] panels = Panels();
		// Only the first active panel in array order is named, even when several are active.
		string panel = panels.FirstOrDefault(p => p.activeSelf)?.name ?? "-";
		string fuel = driver == null ? "" : " fuel=" + driver.fuelShow.value.ToString("F1", CultureInfo.InvariantCulture);
		string cars = string.Join(",", UnityEngine.Object.FindObjectsOfType<hoMove>().Select(m => FormattableString.Invariant($"({m.transform.position.x:F1} {m.transform.position.z:F1})")));
		// Preference keys that were never set read 0 in the in-memory PlayerPrefs.
		return $"scene={SceneManager.GetActiveScene().name} panel={panel} bus={MainMenuScript.counterCars} score={PlayerPrefs.GetInt("TOTALSCORESHOW")} " +
			$"unlocked={PlayerPrefs.GetInt("UNLOCKLEVELS")} level={MainMenuScript.levels_counter}{fuel} timescale={Time.timeScale.ToString(CultureInfo.InvariantCulture)}" +
			(cars == "" ? "" : " cars=" + cars);
	}
}

public static class Program
{
	public static void Main()
	{
		Host.Start();
		Console.WriteLine(Host.Status());
		string line;
		// The loop ends at end of input, where ReadLine returns null, or once quit is set.
		while (!Host.quit && (line = Console.ReadLine()) != null)
			Console.WriteLine(Host.Run(line));
	}
}
