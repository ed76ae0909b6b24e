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
public abstract class NamedTweenProperty<T> : AbstractTweenProperty
{
	readonly string name;
	readonly T endValue;
	readonly bool isRelative;
	object target;
	PropertyInfo property;
	FieldInfo field;
	T start, end;

	internal NamedTweenProperty(string name, T endValue, bool isRelative)
	{
		this.name = name;
		this.endValue = endValue;
		this.isRelative = isRelative;
	}

	internal abstract T add(T a, T b);

	internal abstract T lerp(T a, T b, float t);

	internal override bool init(object target)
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

	internal override void tick(float t) { value = lerp(start, end, t); }
}

public class FloatTweenProperty : NamedTweenProperty<float>
{
	public FloatTweenProperty(string propertyName, float endValue, bool isRelative) : base(propertyName, endValue, isRelative) { }

	internal override float add(float a, float b) { return a + b; }
	internal override float lerp(float a, float b, float t) { return a + (b - a) * t; }
}

public class IntTweenProperty : NamedTweenProperty<int>
{
	public IntTweenProperty(string propertyName, int endValue, bool isRelative = false) : base(propertyName, endValue, isRelative) { }

	internal override int add(int a, int b) { return a + b; }
	internal override int lerp(int a, int b, float t) { return (int)Math.Round(a + (b - a) * (double)t); }
}

public class LongTweenProperty : NamedTweenProperty<long>
{
	public LongTweenProperty(string propertyName, long endValue, bool isRelative) : base(propertyName, endValue, isRelative) { }

	internal override long add(long a, long b) { return a + b; }
	internal override long lerp(long a, long b, float t) { return a + (long)Math.Round((b - a) * (double)t); }
}

public class ColorTweenProperty : NamedTweenProperty<Color>
{
	public ColorTweenProperty(string propertyName, Color endValue, bool isRelative) : base(propertyName, endValue, isRelative) { }

	internal override Color add(Color a, Color b) { return a + b; }
	internal override Color lerp(Color a, Color b, float t) { return Color.LerpUnclamped(a, b, t); }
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
