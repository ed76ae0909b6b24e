/*
 * Drives one tappable cookie in a bonus screen. Start hides the text and ribbon and routes button
 * clicks to onCookieTouch. CrackOpen reveals a CookieData result as amount text plus ribbon, and
 * ResetToVIP hides it again while a tween chain swaps the button sprite. CookieData is an
 * immutable pair of win amount and type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia.Bonuses
{

	public class Cookie : MonoBehaviour
	{
		public Action onAnimationEnd;
	
		public tk2dUIItem cookieButton;

		public tk2dTextMesh cookieText;
	
		public GameObject ribbonSprite;
		
		public GameObject cookieButtonImage;

		public SpriteRenderer spriteRenderer;
	
		public CookieData cookieData;
		
		public bool isLeft;
		
		private EventHandler cookieTouch;
		public EventHandler onCookieTouch
		{
			get { return this.cookieTouch; }
			set { this.cookieTouch = value; }
		}
	
		private EventHandler cookieAnimationEnd;
		public EventHandler onCookieAnimationEnd
		{
			get { return this.cookieAnimationEnd; }
			set { this.cookieAnimationEnd = value; }
		}
		
		private List<Sprite> _sprites;
		public List<Sprite> sprites 
		{
			get { return this._sprites; }
			set { this._sprites = value; }
		}

		private bool wasInvoked = false;
		/// <summary>
		/// Set only by CrackOpen and not cleared by Reset or ResetToVIP, so a reset cookie still
		/// reports itself as revealed.
		/// </summary>
		public bool wasRevealed 
		{
			get { return this.wasInvoked; }
			protected set { this.wasInvoked = value; }
		}
		
		void Start () 
		{
			cookieText.gameObject.SetActive(false);
			cookieButton.OnClick += OnCookieClick;
			tk2dSprite ribbon = ribbonSprite.GetComponent<tk2dSprite>();
			ribbon.GetComponent<Renderer>().enabled = false;
		}
	
		public void OnCookieClick()
		{
			// The cookie itself is the sender and no event args are passed, so subscribers tell
			// cookies apart by the sender.
			onCookieTouch(this, null);
		}
		
		public void Disable()
		{
			cookieButton.enabled = false;
		}
		
		public void Enable()
		{
			cookieButton.enabled = true;
		}
		
		/// <summary>
		/// Input stays off for the whole 1.5 s chain (1 s shrink plus 0.5 s grow), and Enable runs
		/// from the chain's final callback.
		/// </summary>
		public void ResetToVIP()
		{
			Reset();
			Disable();
			switchToVipCookie(() => {
				Enable();
			});
		}
		
		public void Reset()
		{
				cookieButton.enabled = true;
			
				cookieText.gameObject.SetActive(false);
				tk2dSprite ribbon = ribbonSprite.GetComponent<tk2dSprite>();
				ribbon.GetComponent<Renderer>().enabled = false;
		}
		
		private void switchToVipCookie(Action onCompletion)
		{
			// Captured before tweening so the second tween can grow the image back to its exact
			// original scale after it shrinks to zero.
			Vector3 revertScaleVector = cookieButtonImage.transform.localScale;
			
			GoTweenConfig config = new GoTweenConfig();
			config.setEaseType(GoEaseType.ElasticIn);
			var scaleProperty = new ScaleTweenProperty(new Vector3(0f, 0f, 0f), false );
			var scaleTweenConfig = config.addTweenProperty(scaleProperty);
			// The sprite is swapped in this tween's completion callback, while the image is at
			// zero scale, so the change is not seen; isLeft picks one of two sprite names.
			var tween = new GoTween(cookieButtonImage.transform, 1f, config,(c)=>
				{
					tk2dSprite sprite = cookieButtonImage.GetComponent<tk2dSprite>();
					if(isLeft)
						sprite.SetSprite(A.j.xw(39271));
					else
						sprite.SetSprite(A.j.xw(91655));
				});

			GoTweenConfig config2 = new GoTweenConfig();
			config2.setEaseType(GoEaseType.ElasticOut);
			var scaleProperty2 = new ScaleTweenProperty (revertScaleVector, false );
			var scaleTweenConfig2 = config2.addTweenProperty(scaleProperty2);
			var tween2 = new GoTween(cookieButtonImage.transform, 0.5f, config2, (c) =>
				{
					if (onCompletion != null) 
					{
						onCompletion();
					}
				});
			
			var chain = new GoTweenChain();
			chain.append(tween);
			chain.append(tween2);
			chain.play();
		}
		
		private enum WinSound
		{
			NONE, SPARK, WIN
		}
		
		/// <summary>
		/// The parameter shadows the cookieData field, which is left unchanged; the stored callback
		/// is invoked synchronously at the end, before CrackOpen returns.
		/// </summary>
		public void CrackOpen(CookieData cookieData, Action onAnimationEnd)
		{
			this.onAnimationEnd = onAnimationEnd;
			wasRevealed = true;
			cookieText.gameObject.SetActive(true);
			cookieButton.enabled = false;

			string amountText = string.Empty;
			// Zero or negative amounts leave the text empty, e.g. winAmount 0 shows a ribbon with
			// no number, while 250 shows "250".
			if (0 < cookieData.winAmount)
			{
				amountText = cookieData.winAmount.ToString();
			}
			
			WinSound winSound = WinSound.NONE;
			// VIP maps to SPARK, END to NONE, and every other type to WIN.
			if (cookieData.type == CookieType.VIP)
			{
				winSound = WinSound.SPARK;
			}
			else if (cookieData.type != CookieType.END)
			{
				winSound = WinSound.WIN;
			}
			tk2dSprite ribbon = ribbonSprite.GetComponent<tk2dSprite>();
			ribbon.GetComponent<Renderer>().enabled = true;
			cookieText.text = amountText;
			onAnimationEnd();
		}
	
		void Update () 
		{
		
		}
	}

	public class CookieData
	{
		public CookieData(int winAmount, CookieType type)
		{
			this.type = type;
			this.winAmount = winAmount;
		}
		
		private CookieType _cookieType;
		public CookieType type 
		{
			get { return this._cookieType; }
			private set { this._cookieType = value; }
		}
		
		private int _winAmount;
		public int winAmount 
		{
			get { return this._winAmount; }
			private set { this._winAmount = value; }
		}
	}
	
}
