namespace MelriRia
{
	/// <summary>
	/// Marks odds that can be switched to debug odds. It declares no members, because
	/// SymbolSideBarSideExperienceOdds lists it without having SetOddsToDebug or ResetOddsToOriginal.
	/// </summary>
	public interface ISideExperienceOddsDebug
	{
	}
}
