/*
 * Collects the Cloud children into a row where pressing one disables them all, remembers the
 * pressed cloud and reports the row through onCloudSelect; Display then acts on that cloud, while
 * Enable, Disable and ShowSelected act on every cloud.
 */
using System;
using UnityEngine;

public class CloudRow : MonoBehaviour
{
	private Cloud[] cloudList;
	public Action<CloudRow> onCloudSelect;
	private Cloud selectedCloud;

	private void Awake()
	{
		this.cloudList = GetComponentsInChildren<Cloud>();
		foreach (Cloud cloud in this.cloudList)
		{
			cloud.onCloudPress += this.OnCloudPressed;
		}
	}

	private void OnCloudPressed(Cloud pressedCloud)
	{
		foreach (Cloud cloud in this.cloudList)
		{
			if (cloud != pressedCloud)
				cloud.Disable();
		}
		pressedCloud.Disable();
		this.selectedCloud = pressedCloud;
		// A listener must be attached before any press, because Invoke on a null delegate throws.
		this.onCloudSelect.Invoke(this);
	}

	public void Display(int win)
	{
		// Needs a prior press; until then selectedCloud is null.
		this.selectedCloud.Display(win);
	}

	public void Enable()
	{
		foreach (Cloud cloud in this.cloudList)
		{
			cloud.Enable();
		}
	}

	public void Disable()
	{
		foreach (Cloud cloud in this.cloudList)
		{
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

	public void ShowSelected(bool isEnabled)
	{
		foreach (Cloud cloud in this.cloudList)
		{
			cloud.ShowSelected(isEnabled);
		}
	}

	private void Update()
	{
	}
}
