using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The panel every screen sits on: it slides in from the side when it starts and then raises
	/// onFinishSlideIn; Close slides it back out, calls onClose and destroys the screen's object.
	/// </summary>
	public class Screen : MonoBehaviour
	{
		private const float SLIDE_TIME = 0.3f;
		private static readonly Vector3 SLIDE_OFFSET = new Vector3(20f, 0f, 0f);

		public event Action onFinishSlideIn;

		void Start()
		{
			Vector3 shownPosition = transform.localPosition;
			transform.localPosition = shownPosition + SLIDE_OFFSET;
			transform.localPositionTo(SLIDE_TIME, shownPosition).setOnCompleteHandler(tween => {
				if (onFinishSlideIn != null) onFinishSlideIn();
			});
		}

		public void Close(Action onClose = null)
		{
			transform.localPositionTo(SLIDE_TIME, transform.localPosition + SLIDE_OFFSET).setOnCompleteHandler(tween => {
				if (onClose != null) onClose();
				Destroy(gameObject);
			});
		}
	}
}
