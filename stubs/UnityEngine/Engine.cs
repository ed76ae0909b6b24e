// Stand-in for the rest of Unity's UnityEngine surface the scripts use (the engine is not here): Time, Debug, Input,
// Resources, PlayerPrefs (kept in memory) and plain components that keep their state so a test can read it: audio,
// particles, sprites, materials, animator, camera and 2D physics (Rigidbody2D moves under gravity each frame;
// collisions and triggers are reported by the host with SendMessage).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Log.Add(message?.ToString()); }
		public static void LogWarning(object message) { Host.Log.Add("Warning: " + message); }
		public static void LogError(object message) { Host.Log.Add("Error: " + message); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
	}

	/// <summary>Set by the host: the touches and the mouse of the current frame.</summary>
	public static class Input
	{
		public static readonly List<Touch> touches = new List<Touch>();
		public static Vector3 mousePosition { get; set; }
		public static bool mouseButtonDown, mouseButton, mouseButtonUp;

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		/// <summary>
		/// Only button 0 can read as pressed; other indexes give false, while Unity also reports
		/// the right and middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseButtonDown; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseButton; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseButtonUp; }

		internal static void Clear()
		{
			touches.Clear();
			mousePosition = Vector3.zero;
			mouseButtonDown = mouseButton = mouseButtonUp = false;
		}
	}

	public static class Resources
	{
		public static Object Load(string path) { return Host.resources.TryGetValue(path, out Object asset) ? asset : null; }
	}

	/// <summary>
	/// Values live only in memory, whereas Unity writes PlayerPrefs to disk so they outlast the
	/// process.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();

		public static void SetString(string key, string value) { values[key] = value; }
		public static string GetString(string key) { return values.TryGetValue(key, out string value) ? value : ""; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 3.84f;
		public int pixelWidth = 1024, pixelHeight = 768;

		/// <summary>Orthographic: the screen's centre is the camera's position, pixelHeight spans twice orthographicSize.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unitsPerPixel = 2f * orthographicSize / pixelHeight;
			Vector3 center = transform.position;
			// z passes through unchanged, whereas Unity reads it as distance in front of the
			// camera.
			return new Vector3(center.x + (position.x - pixelWidth / 2f) * unitsPerPixel, center.y + (position.y - pixelHeight / 2f) * unitsPerPixel, position.z);
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop, isPlaying;

		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		public float time;
		public bool isPlaying;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear() { time = 0f; }
	}

	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class Texture2D : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public float GetFloat(string name) { return floats.TryGetValue(name, out float value) ? value : 0f; }
		public void SetFloat(string name, float value) { floats[name] = value; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Animator : Behaviour
	{
		public readonly List<string> triggers = new List<string>();

		/// <summary>
		/// Names only pile up here, whereas Unity resets a trigger once a transition consumes it.
		/// </summary>
		public void SetTrigger(string name) { triggers.Add(name); }
	}

	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1f, gravityScale = 1f;

		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			velocity += force * (mode == ForceMode2D.Impulse ? 1f / mass : Time.deltaTime / mass);
		}

		internal void Simulate(float seconds)
		{
			velocity += Host.gravity * (gravityScale * seconds);
			transform.position += (Vector3)(velocity * seconds);
		}
	}

	public class HingeJoint2D : Behaviour { }
	public class Collider2D : Behaviour { }

	public class Collision2D
	{
		public Collision2D(GameObject other) { gameObject = other; }

		public GameObject gameObject { get; }
	}
}
