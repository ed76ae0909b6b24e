/*
 * Wraps Unity's Debug.Log, Debug.LogError and Debug.LogWarning behind one shared instance.
 */
using UnityEngine;

namespace MelriRia
{
	public class LogManager
	{
		public static LogManager sharedManager { get; } = new LogManager();

		public void Log(string message)
		{
			Debug.Log(message);
		}

		public void LogError(string message)
		{
			Debug.LogError(message);
		}

		public void LogWarnning(string message)
		{
			Debug.LogWarning(message);
		}
	}
}
