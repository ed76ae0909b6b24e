// Stand-in for prime31 GoKit's tweens (the plug-in is not here): a GoTween moves its properties on one target; chains
// and flows drive their tweens on one timeline. Time comes from Go's frame tick or from complete() and goToAndPlay().
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Fewer curves than GoKit, whose ease types go well beyond these nine.
/// </summary>
public enum GoEaseType { Linear, SineInOut, QuadOut, ExpoIn, ExpoOut, ElasticIn, ElasticOut, BackIn, BackOut }
/// <summary>
/// GoKit also has PingPong; here the constructor never reads a config's loopType, so each new
/// iteration starts from the beginning.
/// </summary>
public enum GoLoopType { RestartFromBeginning }
/// <summary>
/// GoKit can also shake scale and rotation; here Position is the only choice.
/// </summary>
public enum GoShakeType { Position }
public enum GoTweenState { Running, Paused, Complete, Destroyed }

public abstract class AbstractGoTween
{
	// Frame times add up in floats: a tween this close to its end is at its end.
	internal const float epsilon = 1e-5f;

	public GoTweenState state { get; internal set; }
	public bool autoRemoveOnComplete = true;
	internal float duration, elapsed;
	internal int iterations = 1;
	int iteration;
	Action<AbstractGoTween> onComplete;

	internal float totalDuration { get { return iterations < 0 ? float.PositiveInfinity : duration * iterations; } }

	public void setOnCompleteHandler(Action<AbstractGoTween> onComplete) { this.onComplete = onComplete; }

	public void play() { if (state == GoTweenState.Paused) state = GoTweenState.Running; }

	// Jumps to the end, which runs the completion handlers; an endless tween never completes.
	public void complete() { if (iterations >= 0 && state != GoTweenState.Destroyed) goTo(totalDuration); }

	public void destroy() { state = GoTweenState.Destroyed; }

	/// <summary>
	/// skipDelay is ignored because these tweens have no start delay, unlike GoKit's, which can
	/// wait before running.
	/// </summary>
	public void goToAndPlay(float time, bool skipDelay = true)
	{
		if (state == GoTweenState.Destroyed) return;
		restart();
		goTo(time);
	}

	internal void restart()
	{
		state = GoTweenState.Running;
		iteration = 0;
	}

	// Sets the time since the start (all iterations); each iteration left behind is first played to its end.
	internal void goTo(float time)
	{
		bool end = time >= totalDuration - epsilon;
		elapsed = end ? totalDuration : time;
		int reached = end || duration <= 0f ? iteration : (int)(time / duration);
		if (end || reached > iteration) apply(duration);
		if (!end && state != GoTweenState.Destroyed) apply(time - reached * duration);
		iteration = reached;
		if (end && state != GoTweenState.Complete && state != GoTweenState.Destroyed)
		{
			state = GoTweenState.Complete;
			if (onComplete != null) onComplete(this);
		}
	}

	// Shows the state at this time within one iteration.
	internal abstract void apply(float time);

	internal abstract void kill(object target);

	internal static float ease(GoEaseType type, float t)
	{
		const float back = 1.70158f, period = 0.3f;
		if (t >= 1f) return 1f;
		switch (type)
		{
			case GoEaseType.SineInOut: return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
			case GoEaseType.QuadOut: return -t * (t - 2f);
			case GoEaseType.ExpoIn: return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
			case GoEaseType.ExpoOut: return 1f - Mathf.Pow(2f, -10f * t);
			case GoEaseType.ElasticIn: return t <= 0f ? 0f : -Mathf.Pow(2f, 10f * (t - 1f)) * Mathf.Sin((t - 1f - period / 4f) * 2f * Mathf.PI / period);
			case GoEaseType.ElasticOut: return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t - period / 4f) * 2f * Mathf.PI / period) + 1f;
			case GoEaseType.BackIn: return t * t * ((back + 1f) * t - back);
			case GoEaseType.BackOut: t -= 1f; return t * t * ((back + 1f) * t + back) + 1f;
			default: return t;
		}
	}
}

public class GoTween : AbstractGoTween
{
	public GoEaseType easeType;
	readonly object target;
	List<AbstractTweenProperty> properties;
	bool prepared;

	public GoTween(object target, float duration, GoTweenConfig config, Action<AbstractGoTween> onComplete = null)
	{
		this.target = target;
		this.duration = duration;
		iterations = config.iterations;
		easeType = config.easeType;
		properties = config.tweenProperties.ToList();
		setOnCompleteHandler(onComplete);
	}

	internal override void apply(float time)
	{
		if (target is UnityEngine.Object o && o == null)
		{
			destroy();
			return;
		}
		if (!prepared)
		{
			prepared = true;
			properties = properties.Where(p => p.init(target)).ToList();
		}
		float t = duration > 0f ? time / duration : 1f;
		foreach (AbstractTweenProperty property in properties) property.tick(ease(property.easeType ?? easeType, t));
	}

	internal override void kill(object target)
	{
		if (ReferenceEquals(target, this.target)) destroy();
	}
}

public abstract class AbstractGoTweenCollection : AbstractGoTween
{
	readonly List<(float start, AbstractGoTween tween)> items = new List<(float, AbstractGoTween)>();

	protected AbstractGoTweenCollection(GoTweenCollectionConfig config)
	{
		iterations = config.iterations;
		state = GoTweenState.Paused;
		Go.addTween(this);
	}

	// The tween leaves Go: from now on this collection's timeline drives it.
	protected void add(float start, AbstractGoTween tween)
	{
		Go.removeTween(tween);
		tween.play();
		items.Insert(items.FindLastIndex(item => item.start <= start) + 1, (start, tween));
		duration = Math.Max(duration, start + tween.totalDuration);
	}

	internal override void apply(float time)
	{
		foreach (var (start, tween) in items.ToList())
		{
			if (time < start || tween.state == GoTweenState.Destroyed) continue;
			float local = Math.Min(time - start, tween.totalDuration);
			if (tween.state == GoTweenState.Complete)
			{
				if (local >= tween.totalDuration - epsilon) continue;
				tween.restart();
			}
			tween.goTo(local);
		}
	}

	internal override void kill(object target)
	{
		foreach (var item in items) item.tween.kill(target);
	}
}

public class GoTweenChain : AbstractGoTweenCollection
{
	public GoTweenChain() : this(new GoTweenCollectionConfig()) { }
	public GoTweenChain(GoTweenCollectionConfig config) : base(config) { }

	public GoTweenChain append(AbstractGoTween tween)
	{
		add(duration, tween);
		return this;
	}
}

public class GoTweenFlow : AbstractGoTweenCollection
{
	public GoTweenFlow() : base(new GoTweenCollectionConfig()) { }

	public GoTweenFlow insert(float startTime, AbstractGoTween tween)
	{
		add(startTime, tween);
		return this;
	}
}

public class GoTweenConfig
{
	public GoLoopType loopType;
	internal readonly List<AbstractTweenProperty> tweenProperties = new List<AbstractTweenProperty>();
	internal int iterations = 1;
	internal GoEaseType easeType;

	public GoTweenConfig addTweenProperty(AbstractTweenProperty property)
	{
		tweenProperties.Add(property);
		return this;
	}

	public GoTweenConfig setEaseType(GoEaseType easeType)
	{
		this.easeType = easeType;
		return this;
	}

	// -1 repeats endlessly.
	public GoTweenConfig setIterations(int iterations)
	{
		this.iterations = iterations;
		return this;
	}
}

public class GoTweenCollectionConfig
{
	internal int iterations = 1;

	// -1 repeats endlessly.
	public GoTweenCollectionConfig setIterations(int iterations)
	{
		this.iterations = iterations;
		return this;
	}
}
