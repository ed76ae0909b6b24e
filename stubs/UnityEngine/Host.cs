// Stand-in for the Unity engine's player loop (the engine is not here). The host side that Unity itself would play:
// tests and the example step frames by a given time, reset the scene between runs and register prefab assets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal float resumeAt;
		internal int waitFrame;
		internal Coroutine waitingOn;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Host
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(MonoBehaviour behaviour, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<(Object target, float at)> destroys = new List<(Object, float)>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static bool buildingPrefab;
		static bool inFrame;
		static int frameCount;

		/// <summary>Every Debug.Log, LogWarning and LogError line, in order.</summary>
		public static readonly List<string> Log = new List<string>();

		/// <summary>Physics' gravity on Rigidbody2D, in world units per second squared.</summary>
		public static Vector2 gravity = new Vector2(0f, -9.81f);

		internal static void Register(GameObject go) { objects.Add(go); }
		internal static IEnumerable<GameObject> Scene() { return objects.Where(go => !go.isAsset && !go.destroyed).ToList(); }

		/// <summary>Builds a prefab asset: objects created inside build take no lifecycle until instantiated.</summary>
		public static GameObject Prefab(string resourcePath, Action<GameObject> build)
		{
			bool wasBuilding = buildingPrefab;
			buildingPrefab = true;
			try
			{
				GameObject root = new GameObject(resourcePath.Split('/').Last());
				build?.Invoke(root);
				resources[resourcePath] = root;
				return root;
			}
			finally { buildingPrefab = wasBuilding; }
		}

		/// <summary>Registers any asset (an AudioClip, a Sprite) for Resources.Load.</summary>
		public static void AddResource(string resourcePath, Object asset) { resources[resourcePath] = asset; }

		/// <summary>Destroys every object and clears time, input, player preferences, resources and the log.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToList())
			{
				try { Destroy(go); }
				catch (Exception) { }
			}
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			resources.Clear();
			Log.Clear();
			PlayerPrefs.DeleteAll();
			Input.Clear();
			Time.time = Time.deltaTime = 0f;
			frameCount = 0;
			inFrame = buildingPrefab = false;
		}

		/// <summary>Steps frames of 1/60 s for the given time.</summary>
		public static void Run(float seconds)
		{
			for (float left = seconds; left > 1e-5f; left -= 1f / 60f) Step(Math.Min(left, 1f / 60f));
		}

		/// <summary>Advances the clock by seconds and runs one frame.</summary>
		public static void Step(float seconds = 1f / 60f)
		{
			inFrame = true;
			try
			{
				frameCount++;
				Time.deltaTime = seconds;
				Time.time += seconds;
				RunStarts();
				// Exactly one FixedUpdate and one physics step run per Step, using the frame's own
				// delta; Unity runs FixedUpdate on a fixed timestep, zero or more times per frame.
				foreach (MonoBehaviour b in Running()) b.Call("FixedUpdate");
				foreach (Rigidbody2D body in Scene().Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<Rigidbody2D>()).ToList()) body.Simulate(seconds);
				RunStarts();
				foreach (MonoBehaviour b in Running()) b.Call("Update");
				foreach (Coroutine c in coroutines.ToList()) if (Ready(c)) Advance(c);
				coroutines.RemoveAll(c => c.done);
				foreach (var invoke in invokes.Where(i => i.at <= Time.time).ToList())
				{
					invokes.Remove(invoke);
					if (invoke.behaviour != null && !invoke.behaviour.Call(invoke.method))
						Debug.LogError("Trying to Invoke method: " + invoke.behaviour.GetType().Name + "." + invoke.method + " couldn't be called.");
				}
				foreach (var pending in destroys.Where(d => d.at <= Time.time).ToList())
				{
					destroys.Remove(pending);
					Destroy(pending.target);
				}
			}
			finally { inFrame = false; }
		}

		static List<MonoBehaviour> Running()
		{
			return Scene().SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => b.started && b.isActiveAndEnabled).ToList();
		}

		static void RunStarts()
		{
			List<MonoBehaviour> due;
			while ((due = Scene().SelectMany(go => go.components.OfType<MonoBehaviour>())
				.Where(b => b.awoken && !b.started && b.isActiveAndEnabled).ToList()).Count > 0)
				foreach (MonoBehaviour b in due)
				{
					b.started = true;
					b.Call("Start");
				}
		}

		internal static void Awake(Component component)
		{
			if (component is MonoBehaviour b && !b.awoken)
			{
				b.awoken = true;
				b.Call("Awake");
			}
		}

		internal static void AwakeAll(GameObject root)
		{
			if (root.isAsset) return;
			foreach (GameObject go in root.Hierarchy(false).ToList())
				foreach (Component c in go.components.ToList()) if (go.activeInHierarchy) Awake(c);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner && c.routine == routine)) c.done = true;
		}

		static bool Ready(Coroutine c)
		{
			if (c.done) return false;
			if (c.owner == null || !c.owner.gameObject.activeInHierarchy) { c.done = true; return false; }
			if (c.waitingOn != null) return c.waitingOn.done;
			return frameCount > c.waitFrame && Time.time >= c.resumeAt - 1e-5f;
		}

		static void Advance(Coroutine c)
		{
			c.waitingOn = null;
			if (!c.routine.MoveNext()) { c.done = true; return; }
			c.waitFrame = frameCount;
			c.resumeAt = 0f;
			switch (c.routine.Current)
			{
				case WaitForSeconds wait: c.resumeAt = Time.time + wait.seconds; break;
				case Coroutine other: c.waitingOn = other; break;
				case IEnumerator nested: c.waitingOn = StartCoroutine(c.owner, nested); break;
			}
		}

		internal static void Invoke(MonoBehaviour behaviour, string method, float delay)
		{
			invokes.Add((behaviour, method, Time.time + delay));
		}

		internal static void ScheduleDestroy(Object target, float delay)
		{
			if ((object)target == null || target.destroyed) return;
			// Outside a Step, a Destroy with no delay takes effect at once here; Unity always
			// defers it until after the current frame's update loop.
			if (delay > 0f || inFrame) destroys.Add((target, Time.time + delay));
			else Destroy(target);
		}

		// As in the engine, every OnDestroy of a destroyed hierarchy runs while its objects are still there.
		static void Destroy(Object target)
		{
			if ((object)target == null || target.destroyed) return;
			if (target is GameObject go)
			{
				List<GameObject> dying = go.Hierarchy(true).ToList();
				foreach (GameObject g in dying) g.destroyed = true;
				foreach (MonoBehaviour b in dying.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList()) if (b.awoken) b.Call("OnDestroy");
				foreach (GameObject g in dying)
				{
					foreach (Component c in g.components) c.destroyed = true;
					objects.Remove(g);
				}
				go.transform.SetParent(null, false);
			}
			else if (target is Component component)
			{
				if (component is MonoBehaviour b && b.awoken) b.Call("OnDestroy");
				component.destroyed = true;
				// A destroyed Transform is only flagged and kept on its GameObject here; Unity
				// refuses to destroy a Transform and logs an error instead.
				if (!(component is Transform)) component.gameObject.components.Remove(component);
			}
			else target.destroyed = true;
		}
	}
}
