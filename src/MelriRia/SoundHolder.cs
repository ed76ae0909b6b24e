using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Carries the sound that belongs to its object.
	/// </summary>
	public class SoundHolder : MonoBehaviour
	{
		public AudioClip sound;
	}
}
