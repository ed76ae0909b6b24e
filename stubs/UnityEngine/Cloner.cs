// Stand-in for Unity's Object.Instantiate (the engine is not here): clones a hierarchy with its components and their
// serialized fields (public or [SerializeField]; every field of the engine's own components), delegates left out.
// References to objects inside the cloned hierarchy, also in arrays and lists, point at the clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	static class Cloner
	{
		public static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			bool wasBuilding = Host.buildingPrefab;
			Host.buildingPrefab = true;
			GameObject clone;
			try { clone = CloneTree(source, null, map); }
			finally { Host.buildingPrefab = wasBuilding; }
			clone.name = source.name + "(Clone)";
			foreach (var pair in map.Where(p => p.Key is Component).ToList()) CopyFields(pair.Key, pair.Value, map);
			foreach (GameObject go in map.Values.OfType<GameObject>()) go.isAsset = false;
			Host.AwakeAll(clone);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			map[source] = copy;
			if (!source.activeSelf) copy.SetActive(false);
			copy.transform._parent = parent;
			if (parent != null) parent.children.Add(copy.transform);
			map[source.transform] = copy.transform;
			foreach (Component c in source.components.Skip(1))
			{
				Component added = (Component)Activator.CreateInstance(c.GetType(), true);
				added.owner = copy;
				copy.components.Add(added);
				map[c] = added;
			}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsNotSerialized || field.IsInitOnly || typeof(Delegate).IsAssignableFrom(field.FieldType)) continue;
					if (t.Assembly != typeof(Object).Assembly && !field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) continue;
					field.SetValue(to, Map(field.GetValue(from), map));
				}
		}

		static object Map(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : value;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(Map(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Map(item, map));
				return copy;
			}
			// Any other reference, such as an instance of a plain serializable class, is shared by
			// the original and the clone, whereas Unity serializes such objects by value and gives
			// the clone its own copy.
			return value;
		}
	}
}
