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
	}
}
