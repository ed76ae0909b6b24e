using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// A puzzle piece shown over a reel symbol.
	/// </summary>
	public class PuzzlePiece : MonoBehaviour
	{
		public void setPuzzlePiece(string puzzlePiece, string puzzlePieceAtlas)
		{
			// placeholder: filled by issue 5
		}
	}
}
