using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// A puzzle piece shown over a reel symbol.
	/// </summary>
	[RequireComponent(typeof(tk2dSprite))]
	public class PuzzlePiece : MonoBehaviour
	{
		/// <summary>
		/// Shows the named piece of the atlas, a prefab of the puzzle bag whose sprite holds the
		/// atlas' collection.
		/// </summary>
		public void setPuzzlePiece(string puzzlePiece, string puzzlePieceAtlas)
		{
			GameObject atlas = ResourceManager.sharedManager.LoadPrefab(puzzlePieceAtlas, PuzzleBag.PUZZLE_BAG_RESOURCE_REQUEST_TAG);
			GetComponent<tk2dSprite>().SetSprite(atlas.GetComponent<tk2dSprite>().Collection, puzzlePiece);
		}
	}
}
