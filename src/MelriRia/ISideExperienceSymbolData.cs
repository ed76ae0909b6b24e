namespace MelriRia
{
	/// <summary>
	/// Data a side experience attaches to one result symbol.
	/// </summary>
	public interface ISideExperienceSymbolData
	{
		SideExperienceDataType type { get; }
	}
}
