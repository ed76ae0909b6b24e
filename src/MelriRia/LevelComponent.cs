using System.Collections.Generic;

namespace MelriRia
{
	public class LevelComponent
	{
		/// <summary>
		/// The levels at which a higher bet unlocks, filled from the game's configuration.
		/// </summary>
		public static List<int> betUnlockLevels = new List<int>();

		public static bool hasBetUnlock(int level)
		{
			return betUnlockLevels.Contains(level);
		}
	}
}
