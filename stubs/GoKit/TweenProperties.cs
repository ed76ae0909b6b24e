// Stand-in for prime31 GoKit's tween properties (the plug-in is not here): each takes its start value from the tween's
// target at the tween's first step and then sets start + (end - start) * eased time. A target that lacks the property
// is logged with Debug.LogWarning and the property skipped.
using System;
using System.Reflection;
using UnityEngine;

public abstract class AbstractTweenProperty
{
	internal GoEaseType? easeType;

	public void setEaseType(GoEaseType easeType) { this.easeType = easeType; }

	// Takes the start value from the target; false when the target has nothing to tween.
	internal abstract bool init(object target);

	internal abstract void tick(float t);

	// Transform properties act on a Transform target, else on the target component's transform.
	internal static Transform transformOf(object target)
	{
		Transform transform = target as Transform ?? (target as Component)?.transform;
		if ((object)transform == null) Debug.LogWarning("GoKit: " + target + " has no transform to tween");
		return transform;
	}
}

// A field or property of the target found by name and value type, moved from its value at the start to the end.
sealed class NamedValue<T>
{
	readonly string name;
	readonly T endValue;
	readonly bool isRelative;
	readonly Func<T, T, T> add;
	readonly Func<T, T, float, T> lerp;
	object target;
	PropertyInfo property;
	FieldInfo field;
	T start, end;

	internal NamedValue(string name, T endValue, bool isRelative, Func<T, T, T> add, Func<T, T, float, T> lerp)
	{
		this.name = name;
		this.endValue = endValue;
		this.isRelative = isRelative;
		this.add = add;
		this.lerp = lerp;
	}

	internal bool init(object target)
	{
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		this.target = target;
		property = target.GetType().GetProperty(name, flags);
		if (property != null && (property.PropertyType != typeof(T) || !property.CanRead || !property.CanWrite)) property = null;
		field = property == null ? target.GetType().GetField(name, flags) : null;
		if (property == null && (field == null || field.FieldType != typeof(T)))
		{
			Debug.LogWarning("GoKit: " + target.GetType().Name + " has no " + typeof(T).Name + " property named " + name + ", so it is not tweened");
			return false;
		}
		start = value;
		end = isRelative ? add(start, endValue) : endValue;
		return true;
	}

	internal T value
	{
		get { return (T)(property != null ? property.GetValue(target) : field.GetValue(target)); }
		set { if (property != null) property.SetValue(target, value); else field.SetValue(target, value); }
	}

	internal void tick(float t) { value = lerp(start, end, t); }
}

public class FloatTweenProperty : AbstractTweenProperty
{
	readonly NamedValue<float> named;

	public FloatTweenProperty(string propertyName, float endValue, bool isRelative)
	{
		named = new NamedValue<float>(propertyName, endValue, isRelative, (a, b) => a + b, (a, b, t) => a + (b - a) * t);
	}

	internal override bool init(object target) { return named.init(target); }
	internal override void tick(float t) { named.tick(t); }
}

public class IntTweenProperty : AbstractTweenProperty
{
	readonly NamedValue<int> named;

	public IntTweenProperty(string propertyName, int endValue, bool isRelative = false)
	{
		named = new NamedValue<int>(propertyName, endValue, isRelative, (a, b) => a + b, (a, b, t) => (int)Math.Round(a + (b - a) * (double)t));
	}

	internal override bool init(object target) { return named.init(target); }
	internal override void tick(float t) { named.tick(t); }
}

public class LongTweenProperty : AbstractTweenProperty
{
	readonly NamedValue<long> named;

	public LongTweenProperty(string propertyName, long endValue, bool isRelative)
	{
		named = new NamedValue<long>(propertyName, endValue, isRelative, (a, b) => a + b, (a, b, t) => a + (long)Math.Round((b - a) * (double)t));
	}

	internal override bool init(object target) { return named.init(target); }
	internal override void tick(float t) { named.tick(t); }
}

public class ColorTweenProperty : AbstractTweenProperty
{
	readonly NamedValue<Color> named;

	public ColorTweenProperty(string propertyName, Color endValue, bool isRelative)
	{
		named = new NamedValue<Color>(propertyName, endValue, isRelative, (a, b) => a + b, Color.LerpUnclamped);
	}

	internal override bool init(object target) { return named.init(target); }
	internal override void tick(float t) { named.tick(t); }
}

public abstract class AbstractVector3TweenProperty : AbstractTweenProperty
{
	readonly Vector3 endValue;
	readonly bool isRelative;
	internal Transform transform;
	Vector3 start, end;

	internal AbstractVector3TweenProperty(Vector3 endValue, bool isRelative)
	{
		this.endValue = endValue;
		this.isRelative = isRelative;
	}

	internal abstract Vector3 value { get; set; }

	internal override bool init(object target)
	{
		if ((object)(transform = transformOf(target)) == null) return false;
		start = value;
		end = isRelative ? start + endValue : endValue;
		return true;
	}

	internal override void tick(float t) { value = Vector3.LerpUnclamped(start, end, t); }
}

public class ScaleTweenProperty : AbstractVector3TweenProperty
{
	public ScaleTweenProperty(Vector3 endValue, bool isRelative) : base(endValue, isRelative) { }

	internal override Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }
}

public class PositionTweenProperty : AbstractVector3TweenProperty
{
	readonly bool useLocalPosition;

	public PositionTweenProperty(Vector3 endValue, bool isRelative, bool useLocalPosition) : base(endValue, isRelative)
	{
		this.useLocalPosition = useLocalPosition;
	}

	internal override Vector3 value
	{
		get { return useLocalPosition ? transform.localPosition : transform.position; }
		set { if (useLocalPosition) transform.localPosition = value; else transform.position = value; }
	}
}

// Turns through the Euler angles, so 360 degrees on z is one full turn.
public class RotationTweenProperty : AbstractVector3TweenProperty
{
	readonly bool useLocalRotation;

	public RotationTweenProperty(Vector3 endValue, bool isRelative, bool useLocalRotation) : base(endValue, isRelative)
	{
		this.useLocalRotation = useLocalRotation;
	}

	internal override Vector3 value
	{
		get { return useLocalRotation ? transform.localEulerAngles : transform.eulerAngles; }
		set { if (useLocalRotation) transform.localEulerAngles = value; else transform.eulerAngles = value; }
	}
}

// Every frameMod-th step puts the position at a random offset within the magnitude, shrinking to nothing by the end,
// where the position is back at its start.
public class ShakeTweenProperty : AbstractTweenProperty
{
	readonly Vector3 shakeMagnitude;
	readonly int frameMod;
	readonly bool useLocalProperties;
	Transform transform;
	Vector3 start;
	int frame;

	public ShakeTweenProperty(Vector3 shakeMagnitude, GoShakeType shakeType, int frameMod, bool useLocalProperties)
	{
		this.shakeMagnitude = shakeMagnitude;
		this.frameMod = frameMod;
		this.useLocalProperties = useLocalProperties;
	}

	internal override bool init(object target)
	{
		if ((object)(transform = transformOf(target)) == null) return false;
		start = useLocalProperties ? transform.localPosition : transform.position;
		return true;
	}

	internal override void tick(float t)
	{
		if (t < 1f && ++frame % frameMod != 0) return;
		Vector3 m = shakeMagnitude * Math.Max(0f, 1f - t);
		Vector3 position = start + new Vector3(UnityEngine.Random.Range(-m.x, m.x), UnityEngine.Random.Range(-m.y, m.y), UnityEngine.Random.Range(-m.z, m.z));
		if (useLocalProperties) transform.localPosition = position;
		else transform.position = position;
	}
}
