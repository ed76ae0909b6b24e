using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The extra graphic shown with sticky symbols.
	/// </summary>
	public class StickySymbolSideExperienceAdditionalGraphicsScript : MonoBehaviour
	{
		public void startAnimation()
		{
			// placeholder: filled by issue 7
		}

		public void endAnimation()
		{
			// placeholder: filled by issue 7
		}
	}
}
