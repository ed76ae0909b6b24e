/*
 * Puzzle data for one result cell: a piece name, its atlas and a scene object, typed as
 * PUZZLE_EXPERIENCE.
 */
using UnityEngine;

namespace MelriRia
{
	public class PuzzleSideExperienceSymbolData : ISideExperienceSymbolData
	{
		public string puzzlePiece;
		public string puzzlePieceAtlas;
		public GameObject puzzlePieceObject;

		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.PUZZLE_EXPERIENCE; }
		}
	}
}
