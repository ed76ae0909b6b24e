using System;
using UnityEngine;

/// <summary>
/// Row of Cloud children; a press locks every cloud, records it as the selection and raises
/// onCloudSelect once.
/// </summary>
public class CloudRow : MonoBehaviour
{
	private Cloud[] cloudList;
	public Action<CloudRow> onCloudSelect;
	private Cloud selectedCloud;

	private void Awake()
	{
		// Only children present at Awake are wired; clouds added later never report presses.
		this.cloudList = base.GetComponentsInChildren<Cloud>();
		Cloud[] array = this.cloudList;
		for (int i = 0; i < array.Length; i++)
		{
			Cloud cloud = array[i];
			cloud.onCloudPress = (Action<Cloud>)Delegate.Combine(cloud.onCloudPress, new Action<Cloud>(this.OnCloudPressed));
		}
	}

	private void OnCloudPressed(Cloud pressedCloud)
	{
		Cloud[] array = this.cloudList;
		for (int i = 0; i < array.Length; i++)
		{
			Cloud cloud = array[i];
			if (cloud != pressedCloud)
				cloud.Disable();
		}
		pressedCloud.Disable();
		this.selectedCloud = pressedCloud;
		// Throws if nothing subscribed, after the selection is already recorded.
		this.onCloudSelect.Invoke(this);
	}

	public void Display(int win)
	{
		// Valid only after a press; before that selectedCloud is null.
		this.selectedCloud.Display(win);
	}

	public void Enable()
	{
		Cloud[] array = this.cloudList;
		for (int i = 0; i < array.Length; i++)
		{
			Cloud cloud = array[i];
			cloud.Enable();
		}
	}

	public void Disable()
	{
		Cloud[] array = this.cloudList;
		for (int i = 0; i < array.Length; i++)
		{
			Cloud cloud = array[i];
			cloud.Disable();
		}
	}

	public Cloud GetSelectedCloud()
	{
		return this.selectedCloud;
	}

	public Cloud[] getAllClouds()
	{
		return this.cloudList;
	}

	/// <summary>
	/// Applies the highlight state to every cloud, not just the selected one.
	/// </summary>
	public void ShowSelected(bool isEnabled)
	{
		Cloud[] array = this.cloudList;
		for (int i = 0; i < array.Length; i++)
		{
			Cloud cloud = array[i];
			cloud.ShowSelected(isEnabled);
		}
	}

	private void Update()
	{
	}
}
