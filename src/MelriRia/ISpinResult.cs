/*
 * Read view of a spin: its result set, side-experience wins and a settable big-win tier.
 */
namespace MelriRia
{
	public interface ISpinResult
	{
		ResultSet resultSet { get; }

		long sideExperincesWins { get; }

		BIG_WIN_TYPE bigWinType { get; set; }
	}
}
