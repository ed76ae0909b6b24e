/*
 * Holds the resource request tag under which puzzle bag prefabs are loaded.
 */
namespace MelriRia
{
	public class PuzzleBag
	{
		public static readonly string PUZZLE_BAG_RESOURCE_REQUEST_TAG = "PuzzleBag";
	}
}
