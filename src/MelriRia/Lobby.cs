/*
 * Holds two shared read-only strings for stage-unlocked and featured-machine names.
 */
namespace MelriRia
{
	public class Lobby
	{
		public static readonly string STAGE_UNLOCKED_STRING = "STAGE_UNLOCKED_";
		public static readonly string FEATURED_MACHINE_STRING = "FEATURED_MACHINE";
	}
}
