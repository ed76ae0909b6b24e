namespace MelriRia
{
	/// <summary>
	/// Turns the side-experience data of a spin into a win to display, or null.
	/// </summary>
	public interface ISideExperienceDirector
	{
		IWin getExperienceWin(ISpinResult spinResult);

		IWin getExperienceWinAfterLines(ISpinResult spinResult);
	}
}
