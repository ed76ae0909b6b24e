namespace MelriRia
{
	/// <summary>
	/// Odds that symbols are swapped after a spin, and weights for swapping 1, 2, ... symbols.
	/// </summary>
	public class SymbolSwappingSideExperienceOdds : ISideExperienceOdds
	{
		public float symbolSwappingOdds;
		public int[] oddsPerNumberOfSymbols = new int[0];

		public SymbolSwappingSideExperienceOdds(MachineSettings machineSettings)
		{
			// placeholder: filled by issue 4
		}

		public void Parse(JSONObject jsonObject)
		{
			// placeholder: filled by issue 4
		}

		public string getOddsUniqueName()
		{
			return SideExperienceDataType.SYMBOL_SWAPPING_EXPERIENCE.ToString();
		}

		public SideExperienceDataType getDataType()
		{
			return SideExperienceDataType.SYMBOL_SWAPPING_EXPERIENCE;
		}
	}
}
