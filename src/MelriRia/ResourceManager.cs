using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Loads prefabs and sounds from Resources; the tag names who asked for them.
	/// </summary>
	public class ResourceManager
	{
		public static ResourceManager sharedManager { get; } = new ResourceManager();

		public GameObject LoadPrefab(string path, string tag)
		{
			return (GameObject)Resources.Load(path);
		}

		public AudioClip LoadSound(string path, string tag)
		{
			return (AudioClip)Resources.Load(path);
		}
	}
}
