// Not a Unity API: the stand-in engine's own host interface. The host registers the scenes in
// build order with the code that lays each out, loads the first and steps frames; each frame runs
// Start, physics messages, Update, invokes and coroutines, then a pending scene load, as Unity's
// player loop would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator body;
			public double until;
			public int frame;
			public bool done;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(string name, Action layout)> scenes = new List<(string, Action)>();
		internal static int current = -1, pendingLoad = -1;
		static KeyCode pendingKey;
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<Collider, int> ids = new Dictionary<Collider, int>();

		public static string SceneName => current < 0 ? "" : scenes[current].name;

		/// <summary>Forgets every scene and object, as a new start of the player.</summary>
		public static void Reset()
		{
			Unload();
			scenes.Clear();
			current = pendingLoad = -1;
			Time.now = 0;
			Time.frameCount = 0;
			Time.timeScale = 1;
		}

		public static void AddScene(string name, Action layout) => scenes.Add((name, layout));

		public static void LoadFirst() => Load(0);

		/// <summary>The key reads as down for the next frame only.</summary>
		public static void PressKey(KeyCode key) => pendingKey = key;

		internal static int IndexOf(string name) => scenes.FindIndex(s => s.name == name);

		static void Load(int index)
		{
			Unload();
			current = index;
			scenes[index].layout();
		}

		static void Unload()
		{
			// Objects are dropped without OnDisable or OnDestroy being sent; Unity sends both when
			// a scene unloads.
			foreach (GameObject go in objects)
				go.destroyed = true;
			objects.Clear();
			routines.Clear();
			invokes.Clear();
			contacts.Clear();
			ids.Clear();
		}

		public static void Step(float realSeconds)
		{
			Time.frameCount++;
			Time.deltaTime = realSeconds * Time.timeScale;
			Time.now += Time.deltaTime;
			Input.down = pendingKey;
			pendingKey = KeyCode.None;
			// Only Start is sent here. Awake and OnEnable are never sent, while Unity calls Awake
			// when a behaviour is created and OnEnable when it becomes active.
			RunStarts();
			Physics();
			foreach (MonoBehaviour behaviour in Behaviours())
				if (behaviour.started && Live(behaviour))
					Send(behaviour, "Update");
			foreach (var invoke in invokes.Where(i => i.due <= Time.now + 1e-6).OrderBy(i => i.due).ToList())
			{
				invokes.Remove(invoke);
				if (!invoke.owner.destroyed && !invoke.owner.gameObject.destroyed)
					Send(invoke.owner, invoke.method);
			}
			foreach (Routine routine in routines.ToList())
				if (!routine.done && Time.frameCount >= routine.frame && Time.now + 1e-6 >= routine.until)
					Advance(routine);
			routines.RemoveAll(r => r.done);
			Input.down = KeyCode.None;
			if (pendingLoad >= 0)
			{
				int index = pendingLoad;
				pendingLoad = -1;
				Load(index);
			}
		}

		static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		static bool Live(MonoBehaviour behaviour) => behaviour.enabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy;

		static void RunStarts()
		{
			List<MonoBehaviour> waiting;
			while ((waiting = Behaviours().Where(b => !b.started && Live(b)).ToList()).Count > 0)
				foreach (MonoBehaviour behaviour in waiting)
					if (!behaviour.started && Live(behaviour))
					{
						behaviour.started = true;
						Send(behaviour, "Start");
					}
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Calls a method by name, private ones too; an exception is written out, as Unity logs it.</summary>
		internal static object Send(MonoBehaviour target, string name, params object[] args)
		{
			var key = (target.GetType(), name);
			if (!methods.TryGetValue(key, out MethodInfo method))
			{
				for (Type type = target.GetType(); method == null && type != null; type = type.BaseType)
					method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
				methods[key] = method;
			}
			try
			{
				return method?.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
				return null;
			}
		}

		static void Report(Exception e) => Console.WriteLine(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay) => invokes.Add((owner, method, Time.now + delay));

		/// <summary>Runs the coroutine to its first yield at once.</summary>
		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body, string name)
		{
			if (body == null)
				return;
			var routine = new Routine { owner = owner, body = body, name = name };
			routines.Add(routine);
			Advance(routine);
		}

		internal static void StopCoroutine(MonoBehaviour owner, string name)
		{
			foreach (Routine routine in routines.Where(r => r.owner == owner && r.name == name))
				routine.done = true;
		}

		internal static void StopInactiveCoroutines()
		{
			foreach (Routine routine in routines.Where(r => !r.owner.gameObject.activeInHierarchy))
				routine.done = true;
		}

		static void Advance(Routine routine)
		{
			bool more;
			try
			{
				more = routine.body.MoveNext();
			}
			catch (Exception e)
			{
				Report(e);
				more = false;
			}
			if (!more || routine.done)
			{
				routine.done = true;
				return;
			}
			// WaitForSeconds counts scaled time; anything else (0, null) waits one frame.
			routine.frame = Time.frameCount + 1;
			routine.until = routine.body.Current is WaitForSeconds wait ? Time.now + wait.seconds : 0;
		}

		internal static void Forget(GameObject go)
		{
			go.destroyed = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children)
				Forget(child.gameObject);
			StopInactiveCoroutines();
		}

		static bool Alive(Collider c) => c.enabled && !c.destroyed && c.gameObject.activeInHierarchy;

		/// <summary>
		/// Overlapping spheres, one side with a Rigidbody on its object or a parent, get
		/// OnTriggerEnter/Stay/Exit when either is a trigger, else OnCollisionEnter.
		/// </summary>
		static void Physics()
		{
			List<Collider> colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToList();
			foreach (Collider c in colliders)
				if (!ids.ContainsKey(c))
					ids[c] = ids.Count;
			colliders.Sort((a, b) => ids[a].CompareTo(ids[b]));
			var touching = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					Rigidbody bodyA = a.attachedRigidbody, bodyB = b.attachedRigidbody;
					// isKinematic is never checked, so a kinematic body touching a collider
					// without a body still gets OnCollisionEnter, which Unity does not send. There
					// is also no OnCollisionStay or OnCollisionExit.
					if ((bodyA == null && bodyB == null) || bodyA == bodyB || !Alive(a) || !Alive(b))
						continue;
					if (Vector3.Distance(a.transform.position, b.transform.position) > a.radius + b.radius)
						continue;
					touching.Add((a, b));
					bool trigger = a.isTrigger || b.isTrigger;
					if (!contacts.Contains((a, b)))
						Dispatch(a, b, trigger ? "OnTriggerEnter" : "OnCollisionEnter");
					else if (trigger)
						Dispatch(a, b, "OnTriggerStay");
				}
			foreach (var (a, b) in contacts)
				if (!touching.Contains((a, b)) && Alive(a) && Alive(b) && (a.isTrigger || b.isTrigger))
					Dispatch(a, b, "OnTriggerExit");
			contacts = touching;
		}

		static void Dispatch(Collider a, Collider b, string message)
		{
			Deliver(a, b, message);
			Deliver(b, a, message);
		}

		// The message goes to the collider's own object and to its Rigidbody's object.
		static void Deliver(Collider self, Collider other, string message)
		{
			if (!Alive(self) || !Alive(other))
				return;
			object argument = message == "OnCollisionEnter" ? new Collision { collider = other } : other;
			List<MonoBehaviour> targets = self.gameObject.components.OfType<MonoBehaviour>().ToList();
			GameObject bodyObject = self.attachedRigidbody?.gameObject;
			if (bodyObject != null && bodyObject != self.gameObject)
				targets.AddRange(bodyObject.components.OfType<MonoBehaviour>());
			foreach (MonoBehaviour target in targets)
				Send(target, message, argument);
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) => Debug.Log(message);
		public void Invoke(string methodName, float time) => EngineLoop.AddInvoke(this, methodName, time);
		public void StartCoroutine(string methodName) => EngineLoop.StartCoroutine(this, EngineLoop.Send(this, methodName) as IEnumerator, methodName);
		public void StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine, null);
		public void StopCoroutine(string methodName) => EngineLoop.StopCoroutine(this, methodName);
	}
}
