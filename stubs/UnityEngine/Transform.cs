// Stand-in for Unity's UnityEngine.Transform (the engine is not here): parent and children, local and world
// position, scale and Euler angles. World values compose by offset and scale only; rotation does not move children.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform _parent;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Transform parent { get { return _parent; } set { SetParent(value, true); } }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public Vector3 lossyScale
		{
			get
			{
				Vector3 scale = _parent == null ? Vector3.one : _parent.lossyScale;
				return new Vector3(scale.x * localScale.x, scale.y * localScale.y, scale.z * localScale.z);
			}
		}

		public Vector3 position
		{
			get
			{
				if (_parent == null) return localPosition;
				Vector3 scale = _parent.lossyScale;
				return _parent.position + new Vector3(localPosition.x * scale.x, localPosition.y * scale.y, localPosition.z * scale.z);
			}
			set
			{
				if (_parent == null) { localPosition = value; return; }
				Vector3 scale = _parent.lossyScale, offset = value - _parent.position;
				localPosition = new Vector3(Divide(offset.x, scale.x), Divide(offset.y, scale.y), Divide(offset.z, scale.z));
			}
		}

		public Vector3 eulerAngles
		{
			// Parent and local angles add component by component with no wrapping, so 350 plus 20
			// gives 370 here; Unity composes the rotations and reports angles from 0 to 360.
			get { return _parent == null ? localEulerAngles : _parent.eulerAngles + localEulerAngles; }
			set { localEulerAngles = _parent == null ? value : value - _parent.eulerAngles; }
		}

		public Quaternion rotation { get { return Quaternion.Euler(eulerAngles); } set { eulerAngles = value.eulerAngles; } }

		static float Divide(float value, float by) { return by == 0f ? 0f : value / by; }

		public void SetParent(Transform newParent) { SetParent(newParent, true); }

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 worldPosition = position, worldAngles = eulerAngles;
			if (_parent != null) _parent.children.Remove(this);
			_parent = newParent;
			if (newParent != null) newParent.children.Add(this);
			if (worldPositionStays)
			{
				position = worldPosition;
				eulerAngles = worldAngles;
			}
			if (gameObject.activeInHierarchy) Host.AwakeAll(gameObject);
		}

		public Transform Find(string path)
		{
			Transform current = this;
			foreach (string part in path.Split('/'))
			{
				current = current.children.FirstOrDefault(c => c.gameObject.name == part);
				if (current == null) return null;
			}
			return current;
		}

		public Transform FindChild(string path) { return Find(path); }
	}
}
