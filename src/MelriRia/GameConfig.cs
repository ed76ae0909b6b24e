using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// The game's configuration, filled by whoever starts the game.
	/// </summary>
	public class GameConfig
	{
		public static GameConfig data { get; } = new GameConfig();

		public string FIRST_STAGE;
		public List<StageRequirements> STAGES_REQUIREMENTS = new List<StageRequirements>();
	}
}
