/*
 * Adds a second close button that also sends remindLater and closes the window.
 */
using UnityEngine;

namespace MelriRia
{
	public class RateWindowWithTwoCloseButtons : RateWindow
	{	
		public tk2dUIItem secondCloseBtn;

		void Start()
		{
			base.Start();
			secondCloseBtn.OnClick += this.onClose;
		}
	}
}
