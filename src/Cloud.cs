using System;
using UnityEngine;

/// <summary>
/// One pickable cloud of a CloudRow: a press of its button raises onCloudPress; the win is shown on its text, which
/// stays hidden until then.
/// </summary>
public class Cloud : MonoBehaviour
{
	private const float SELECTED_SCALE = 1.2f;

	public Action<Cloud> onCloudPress;

	public tk2dUIItem cloudButton;

	public tk2dTextMesh winText;

	void Awake()
	{
		winText.gameObject.SetActive(false);
		cloudButton.OnClick += OnCloudClick;
	}

	private void OnCloudClick()
	{
		if (onCloudPress != null)
			onCloudPress(this);
	}

	public void Disable()
	{
		cloudButton.enabled = false;
	}

	public void Enable()
	{
		cloudButton.enabled = true;
	}

	public void Display(int win)
	{
		winText.text = win.ToString();
		winText.gameObject.SetActive(true);
	}

	/// <summary>
	/// The highlight: the cloud grows while it is shown as selected.
	/// </summary>
	public void ShowSelected(bool isEnabled)
	{
		transform.localScale = Vector3.one * (isEnabled ? SELECTED_SCALE : 1f);
	}
}
