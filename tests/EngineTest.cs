using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene: the engine stand-in is static, so tests run one at a time.</summary>
public abstract class EngineTest : IDisposable
{
	protected EngineTest() { Dispose(); }

	/// <summary>The ad stand-in keeps no video unless a test makes one available.</summary>
	public void Dispose()
	{
		Host.Reset();
		ChartboostSDK.Chartboost.hasRewardedVideo = false;
	}

	/// <summary>A new object under the given parent, as a prefab would hold it.</summary>
	protected static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform, false);
		return child;
	}

	/// <summary>A new child that shows text through the project's TextComponent.</summary>
	protected static GameObject Text(GameObject parent, string name)
	{
		GameObject text = Child(parent, name);
		text.AddComponent<MelriRia.TextComponent>();
		return text;
	}
}
