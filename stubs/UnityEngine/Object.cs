// Stand-in for Unity's UnityEngine.Object, Component, Behaviour, MonoBehaviour and GameObject (the engine is not here):
// plain objects with the engine's lifecycle, run by the frame loop in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string _name;

		public virtual string name { get { return _name; } set { _name = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override string ToString() { return name; }

		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Cloner.Clone(original);
			GameObject go = clone as GameObject ?? ((Component)clone).gameObject;
			go.transform.position = position;
			return clone;
		}

		public static void Destroy(Object obj) { Host.ScheduleDestroy(obj, 0f); }
		public static void Destroy(Object obj, float delay) { Host.ScheduleDestroy(obj, delay); }

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Host.Scene())
			{
				if (typeof(T) == typeof(GameObject)) return go as T;
				T found = go.GetComponent<T>();
				if (found != null && go.activeInHierarchy) return found;
			}
			return null;
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public Component GetComponentInChildren(Type type) { return owner.GetComponentInChildren(type); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		[NonSerialized] bool _enabled = true;

		/// <summary>
		/// Setting enabled only flips the flag here; Unity also calls OnEnable or OnDisable on the
		/// behaviour.
		/// </summary>
		public bool enabled { get { return _enabled; } set { _enabled = value; } }
		public bool isActiveAndEnabled { get { return _enabled && !destroyed && owner.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
		public void StopCoroutine(IEnumerator routine) { Host.StopCoroutine(this, routine); }
		public void Invoke(string methodName, float time) { Host.Invoke(this, methodName, time); }

		internal bool Call(string message, params object[] args)
		{
			MethodInfo method = Messages.Find(GetType(), message, args.Length);
			if (method == null) return false;
			method.Invoke(this, args);
			return true;
		}
	}

	static class Messages
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

		// The most derived declaration first, public or not, as the engine finds message methods.
		public static MethodInfo Find(Type type, string name, int arity)
		{
			var key = (type, name, arity);
			if (cache.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == arity);
			return cache[key] = found;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class HideInInspector : Attribute { }
	public class SerializeField : Attribute { }
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool isAsset;
		[NonSerialized] bool _activeSelf = true;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			isAsset = Host.buildingPrefab;
			components.Add(new Transform { owner = this });
			Host.Register(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy { get { return _activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (_activeSelf == value) return;
			_activeSelf = value;
			// Activation here only runs Awake on behaviours not yet awoken, and deactivation calls
			// nothing; Unity also calls OnEnable and OnDisable.
			if (value) Host.AwakeAll(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(required.type) == null) AddComponent(required.type);
			Component component = (Component)Activator.CreateInstance(type, true);
			component.owner = this;
			components.Add(component);
			if (activeInHierarchy && !isAsset) Host.Awake(component);
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public Component GetComponentInChildren(Type type) { return Hierarchy(false).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType); }
		public T[] GetComponentsInChildren<T>() { return Hierarchy(false).SelectMany(g => g.components.OfType<T>()).ToArray(); }

		// This object and its descendants, depth first; inactive ones only when asked for.
		internal IEnumerable<GameObject> Hierarchy(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform child in transform.children.ToList())
				foreach (GameObject go in child.gameObject.Hierarchy(includeInactive))
					yield return go;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, false); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, true); }

		void SendMessage(string methodName, object value, bool withValue)
		{
			bool received = false;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				received |= withValue ? behaviour.Call(methodName, value) || behaviour.Call(methodName) : behaviour.Call(methodName);
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			// A name containing '/' is compared whole here, while Unity reads it as a path through
			// the hierarchy.
			return Host.Scene().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}
	}
}
