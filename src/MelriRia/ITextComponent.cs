using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// A text on a game object, whatever draws it.
	/// </summary>
	public interface ITextComponent
	{
		string text { get; set; }

		GameObject gameObject { get; }
	}
}
