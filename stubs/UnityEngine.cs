// Stand-in for the Unity engine's core API (namespace UnityEngine), written for this project from
// what the game's scripts call: objects, components, transforms, math, time, input, prefs and
// the few components the scenes carry. It is not Unity; EngineLoop.cs runs its frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// == is not overloaded, so a destroyed object does not compare equal to null as it does in
	/// Unity. Only the internal destroyed flag marks it.
	/// </summary>
	public class Object
	{
		/// <summary>
		/// A component's name is its own field and AddComponent leaves it null, whereas Unity's
		/// Component.name returns its GameObject's name.
		/// </summary>
		public string name;
		internal bool destroyed;

		/// <summary>Copies the whole hierarchy and its components to the scene's root.</summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<object, object>();
			GameObject copy = CloneTree(original, null, map);
			foreach (object clone in map.Values.ToList())
				if (clone is Component c && !(c is Transform))
					Remap(c, map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject CloneTree(GameObject original, Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name) { tag = original.tag };
			copy.SetActive(original.activeSelf);
			map[original] = copy;
			map[original.transform] = copy.transform;
			if (parent != null)
			{
				copy.transform.parent = parent;
				copy.transform.localPosition = original.transform.localPosition;
				copy.transform.localRotation = original.transform.localRotation;
			}
			foreach (Component component in original.components.Skip(1))
			{
				Component clone = component.CloneFor(copy);
				copy.components.Add(clone);
				map[component] = clone;
			}
			foreach (Transform child in original.transform.children)
				CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		// References into the copied hierarchy point at the copies, and arrays are not shared.
		static void Remap(Component clone, Dictionary<object, object> map)
		{
			for (Type type = clone.GetType(); type != typeof(Object); type = type.BaseType)
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = field.GetValue(clone);
					if (value is Object && map.TryGetValue(value, out object mapped))
						field.SetValue(clone, mapped);
					else if (value is Array array && typeof(Object).IsAssignableFrom(field.FieldType.GetElementType()))
					{
						var copy = (Array)array.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) is object item && map.TryGetValue(item, out object m))
								copy.SetValue(m, i);
						field.SetValue(clone, copy);
					}
				}
		}

		public static void Destroy(Object obj)
		{
			// The object is detached and removed at once, where Unity waits until the end of the
			// current frame.
			if (obj is GameObject go)
			{
				go.transform.parent = null;
				EngineLoop.Forget(go);
			}
			else if (obj is Component c)
			{
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
		}

		public static T FindObjectOfType<T>() where T : class => FindObjectsOfType<T>().FirstOrDefault();

		public static T[] FindObjectsOfType<T>() where T : class =>
			EngineLoop.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform { get; }
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			EngineLoop.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			// No OnEnable or OnDisable is sent, unlike Unity.
			active = value;
			if (!value)
				EngineLoop.StopInactiveCoroutines();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		public T[] GetComponentsInChildren<T>() where T : class
		{
			var found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> found) where T : class
		{
			if (!go.activeInHierarchy)
				return;
			found.AddRange(go.components.OfType<T>());
			foreach (Transform child in go.transform.children)
				Collect(child.gameObject, found);
		}

		/// <summary>The first active object with the tag, else null.</summary>
		public static GameObject FindGameObjectWithTag(string tag) => EngineLoop.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

		public static GameObject[] FindGameObjectsWithTag(string tag) => EngineLoop.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool started;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() where T : class => gameObject.GetComponentsInChildren<T>();

		internal virtual Component CloneFor(GameObject owner)
		{
			var clone = (Component)MemberwiseClone();
			clone.gameObject = owner;
			clone.started = false;
			return clone;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
			set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
		}

		public Quaternion rotation
		{
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);

		public void LookAt(Transform target)
		{
			if (target != null)
				rotation = Quaternion.LookRotation(target.position - position);
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 toTarget = target - current;
			float distance = toTarget.magnitude;
			return distance <= maxDistanceDelta || distance == 0 ? target : current + toTarget / distance * maxDistanceDelta;
		}

		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		static Quaternion AngleAxis(float degrees, float ax, float ay, float az)
		{
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
		}

		/// <summary>Unity's order: about z, then x, then y.</summary>
		public static Quaternion Euler(float x, float y, float z) => AngleAxis(y, 0, 1, 0) * AngleAxis(x, 1, 0, 0) * AngleAxis(z, 0, 0, 1);

		public static Quaternion LookRotation(Vector3 forward)
		{
			if (forward.magnitude == 0)
				return identity;
			double yaw = Math.Atan2(forward.x, forward.z) * 180 / Math.PI;
			double pitch = -Math.Asin(forward.y / forward.magnitude) * 180 / Math.PI;
			return Euler((float)pitch, (float)yaw, 0);
		}

		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			if (a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0)
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			var q = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
			float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red => new Color(1, 0, 0);
		public static Color green => new Color(0, 1, 0);
		public static Color blue => new Color(0, 0, 1);
		public static Color white => new Color(1, 1, 1);

		public static Color Lerp(Color from, Color to, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		}
	}

	public static class Mathf
	{
		public static float Clamp01(float value) => value < 0 ? 0 : value > 1 ? 1 : value;

		public static float PingPong(float t, float length)
		{
			float cycle = t % (2 * length);
			return length - Math.Abs(cycle - length);
		}
	}

	public static class Time
	{
		internal static double now;
		/// <summary>The last frame's real time multiplied by timeScale.</summary>
		public static float deltaTime { get; internal set; }
		public static float time => (float)now;
		public static float timeScale = 1;
		public static int frameCount { get; internal set; }
	}

	/// <summary>Kept in memory; a missing key reads 0.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void DeleteAll() => values.Clear();
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		internal static KeyCode down;
		/// <summary>
		/// GetKeyDown(KeyCode.None) is true on every frame with no key pressed, where Unity returns
		/// false.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) => down == key;
	}

	public static class Application
	{
		public static event Action quitting;
		public static int loadedLevel => EngineLoop.current;
		/// <summary>The load happens at the end of the frame.</summary>
		public static void LoadLevel(int index) => EngineLoop.pendingLoad = index;
		/// <summary>
		/// An unknown name gives index −1, which leaves no load pending, so nothing happens and
		/// nothing is logged; Unity logs an error.
		/// </summary>
		public static void LoadLevel(string name) => LoadLevel(EngineLoop.IndexOf(name));
		/// <summary>
		/// Only prints the address instead of opening it.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("[url] " + url);
		/// <summary>
		/// Only raises quitting; the process keeps running until Host sees its quit flag, where a
		/// Unity player exits.
		/// </summary>
		public static void Quit() => quitting?.Invoke();
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// isPlaying stays true until Stop is called, since no clip ever ends; in Unity it turns
		/// false when the clip finishes.
		/// </summary>
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class Animator : Behaviour
	{
		Dictionary<string, int> integers = new Dictionary<string, int>();
		public void SetInteger(string name, int value) => integers[name] = value;
		public int GetInteger(string name) => integers.TryGetValue(name, out int value) ? value : 0;

		internal override Component CloneFor(GameObject owner)
		{
			var clone = (Animator)base.CloneFor(owner);
			clone.integers = new Dictionary<string, int>(integers);
			return clone;
		}
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// There is no gravity or velocity, so a body moves only when code sets its transform,
		/// unlike Unity's simulated Rigidbody.
		/// </summary>
		public bool isKinematic;
	}

	/// <summary>A sphere round the object's position.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public float radius = 0.5f;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>() is Rigidbody body)
						return body;
				return null;
			}
		}
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject => collider.gameObject;
	}

	public class Canvas : Behaviour { }

	public class Texture : Object { }

	public class Sprite : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class MeshRenderer : Component
	{
		public Material[] materials = { new Material() };
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
