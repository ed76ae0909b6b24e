using System;
using UnityEngine;

/// <summary>
/// One pickable cloud of a CloudRow; onCloudPress is raised when the player presses it.
/// </summary>
public class Cloud : MonoBehaviour
{
	public Action<Cloud> onCloudPress;

	public void Disable()
	{
		// placeholder: filled by issue 29
	}

	public void Enable()
	{
		// placeholder: filled by issue 29
	}

	public void Display(int win)
	{
		// placeholder: filled by issue 29
	}

	public void ShowSelected(bool isEnabled)
	{
		// placeholder: filled by issue 29
	}
}
