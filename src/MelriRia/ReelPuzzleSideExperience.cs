/*
 * Attaches puzzle-piece objects to reel symbols and removes them on reset. For each puzzle entry,
 * HandleResultSymbol instantiates a prefab, parents it to the symbol's sprite and fills it from
 * the entry's piece and atlas. It records the piece both in _puzzlePieces and on the entry. Pieces
 * stay on screen until Reset destroys everything recorded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class ReelPuzzleSideExperience : ISideExperienceOnReel
	{
		/// <summary>
		/// Holds every spawned piece until Reset. Unity reports destroyed objects as null, which
		/// the check in Reset skips.
		/// </summary>
		private List<GameObject> _puzzlePieces = new List<GameObject>();

		private string _resourceRequestTag = string.Empty;

		public ReelPuzzleSideExperience(string resourceRequestTag)
		{
			_resourceRequestTag = resourceRequestTag;
		}

		public void OnReelMovementStop(int reelIndex)
		{
		}

		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			foreach (ISideExperienceSymbolData sideExperienceSymbolData in symbolData.sideExperiences)
			{
				if (sideExperienceSymbolData.type == SideExperienceDataType.PUZZLE_EXPERIENCE)
				{
					PuzzleSideExperienceSymbolData puzzleSideExperienceSymbolData = (PuzzleSideExperienceSymbolData)sideExperienceSymbolData;
					GameObject original = ResourceManager.sharedManager.LoadPrefab("Prefabs/Bonus_Games/Wilds/PuzzlePiece", PuzzleBag.PUZZLE_BAG_RESOURCE_REQUEST_TAG);
					GameObject gameObject = UnityEngine.Object.Instantiate(original);
					PuzzlePiece component = gameObject.GetComponent<PuzzlePiece>();
					component.gameObject.transform.parent = symbol.sprite.gameObject.transform;
					// Because the piece is parented first, this position is relative to the
					// sprite: centred on it, with a small z offset.
					component.transform.localPosition = new Vector3(0f, 0f, -0.1f);
					component.setPuzzlePiece(puzzleSideExperienceSymbolData.puzzlePiece, puzzleSideExperienceSymbolData.puzzlePieceAtlas);
					// Each puzzle entry spawns its own piece, so two entries on one symbol give
					// two pieces.
					_puzzlePieces.Add(component.gameObject);
					puzzleSideExperienceSymbolData.puzzlePieceObject = component.gameObject;
				}
			}
		}

		public void Reset()
		{
			foreach (GameObject puzzlePiece in _puzzlePieces)
			{
				if (puzzlePiece != null)
				{
					UnityEngine.Object.Destroy(puzzlePiece);
				}
			}
			_puzzlePieces.Clear();
		}

		public bool shouldAnimateReel(ISpinResult previousSpinResult, ISpinResult currentSpinResult, int reelIndex)
		{
			return true;
		}
	}
}
