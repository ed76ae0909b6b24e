using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Configuration of one machine, filled by whoever builds the machine.
	/// </summary>
	public class MachineSettings
	{
		public MachineSettingsData data = new MachineSettingsData();
		public string MACHINE_TAG;
		public bool HAS_SCATTER_SOUND;
		public LineQuantity NUMBER_OF_LINES;
		public HeightConfiguration HEIGHT_CONFIGURATION = new HeightConfiguration();
		public SymbolSpritesDefinitions SYMBOL_SPRITES_DEFINITIONS = new SymbolSpritesDefinitions();
		public int NUMBER_OF_REELS;
		public int NUMBER_OF_ROWS;
		/// <summary>Each payline as the row it takes on every reel, left to right.</summary>
		public int[][] PAYLINES = new int[0][];
		/// <summary>By symbol identifier, the pay per line bet indexed by run length.</summary>
		public Dictionary<int, int[]> PAY_TABLE = new Dictionary<int, int[]>();
		/// <summary>Free spins given for a number of scatters.</summary>
		public Dictionary<int, int> FREE_SPINS_PER_SCATTERS = new Dictionary<int, int>();
	}
}
