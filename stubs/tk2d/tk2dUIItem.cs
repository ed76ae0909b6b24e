// Stand-in for 2D Toolkit's tk2dUIItem (the plug-in is not here): a touchable item raising OnDown, OnUp and OnClick.
// The host presses it, as the UI camera would on a tap.
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public event System.Action OnDown;
	public event System.Action OnUp;
	public event System.Action OnClick;

	// Host side: a tap, raising OnDown, OnUp and OnClick; nothing happens while the item is disabled or inactive.
	public void Press()
	{
		if (!isActiveAndEnabled) return;
		if (OnDown != null) OnDown();
		if (OnUp != null) OnUp();
		if (OnClick != null) OnClick();
	}
}
