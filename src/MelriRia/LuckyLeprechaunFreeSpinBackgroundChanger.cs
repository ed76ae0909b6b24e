/*
 * Swaps the background, reel backdrop and both payline indicators to alternate sprites, and can
 * later swap them back. Awake finds the child renderers by path and records their current sprites.
 * ChangeBackground and RestoreBackground both rely on that having run first. Restore writes back
 * exactly what Awake captured.
 */
using MelriRia;
using UnityEngine;

namespace MelriRia
{
	public class LuckyLeprechaunFreeSpinBackgroundChanger : MonoBehaviour, IBackgroundChanger
	{
		public Sprite backgroundImageToPut;

		private Sprite initialBackgroundImage;

		private SpriteRenderer backgroundSpriteRenderer;

		public Sprite reelsBackgroundToPut;

		private Sprite initialReelsBackgroundImage;

		private SpriteRenderer reelsBackgroundSpriteRenderer;

		public Sprite lineIndicatorToPut;

		private Sprite initialLineIndicatorImage;

		/// <summary>
		/// The right side's original sprite is kept separately, so each indicator returns to its
		/// own starting image even if the two differ.
		/// </summary>
		private Sprite initialRightLineIndicatorImage;

		private SpriteRenderer leftLineIndicatorSpriteRenderer;

		private SpriteRenderer rightLineIndicatorSpriteRenderer;

		private void Awake()
		{
			// Paths are relative to this object; a missing child leaves FindChild returning null,
			// so GetComponent throws here.
			backgroundSpriteRenderer = transform.FindChild("Background").GetComponent<SpriteRenderer>();
			initialBackgroundImage = backgroundSpriteRenderer.sprite;
			reelsBackgroundSpriteRenderer = transform.FindChild("Reels/ReelsBackground").GetComponent<SpriteRenderer>();
			initialReelsBackgroundImage = reelsBackgroundSpriteRenderer.sprite;
			leftLineIndicatorSpriteRenderer = transform.FindChild("Payline_Indicator/Left").GetComponent<SpriteRenderer>();
			rightLineIndicatorSpriteRenderer = transform.FindChild("Payline_Indicator/Right").GetComponent<SpriteRenderer>();
			initialLineIndicatorImage = leftLineIndicatorSpriteRenderer.sprite;
			initialRightLineIndicatorImage = rightLineIndicatorSpriteRenderer.sprite;
		}

		public void ChangeBackground()
		{
			backgroundSpriteRenderer.sprite = backgroundImageToPut;
			reelsBackgroundSpriteRenderer.sprite = reelsBackgroundToPut;
			// One sprite is shared by both indicators.
			leftLineIndicatorSpriteRenderer.sprite = lineIndicatorToPut;
			rightLineIndicatorSpriteRenderer.sprite = lineIndicatorToPut;
		}

		/// <summary>
		/// Calling this without a prior change simply reassigns the captured sprites and leaves the
		/// view unchanged.
		/// </summary>
		public void RestoreBackground()
		{
			backgroundSpriteRenderer.sprite = initialBackgroundImage;
			reelsBackgroundSpriteRenderer.sprite = initialReelsBackgroundImage;
			leftLineIndicatorSpriteRenderer.sprite = initialLineIndicatorImage;
			rightLineIndicatorSpriteRenderer.sprite = initialRightLineIndicatorImage;
		}
	}
}
