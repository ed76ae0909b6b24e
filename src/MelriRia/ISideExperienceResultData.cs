namespace MelriRia
{
	/// <summary>
	/// Data a side experience attaches to a whole result set.
	/// </summary>
	public interface ISideExperienceResultData
	{
		SideExperienceDataType type { get; }
	}
}
