/*
 * Closes its Screen with an empty callback when either the close button or the check-it-out button
 * is clicked.
 */
using UnityEngine;

namespace MelriRia{
public class WhatsNewScreen: MonoBehaviour
{		
	//ui
	public tk2dUIItem closeButton;
	public tk2dUIItem checkItOutButton;
	private Screen screen;
	private void Start()
	{
		screen = GetComponent<Screen>();
		closeButton.OnClick += onClose;
		checkItOutButton.OnClick += onClose;

	}

	public void onClose()
	{
		screen.Close(()=>{});
	}
}
}
