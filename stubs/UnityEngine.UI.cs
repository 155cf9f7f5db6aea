// Stand-in for Unity's UI components (UnityEngine.UI) and scene manager
// (UnityEngine.SceneManagement): only what the game's scripts and the host use.
using UnityEngine;

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		float fill = 1;
		public Color color = Color.white;
		public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
	}

	/// <summary>The value is kept within minValue..maxValue.</summary>
	public class Slider : Behaviour
	{
		float min, max = 1, current;
		public float minValue { get => min; set { min = value; this.value = current; } }
		public float maxValue { get => max; set { max = value; this.value = current; } }
		public float value { get => current; set => current = value < min ? min : value > max ? max : value; }
	}

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	/// <summary>The scenes are registered in build order through EngineLoop.AddScene.</summary>
	public static class SceneManager
	{
		public static Scene GetActiveScene() => new Scene { name = EngineLoop.SceneName, buildIndex = Application.loadedLevel };
	}
}
