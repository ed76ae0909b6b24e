/*
 * Animates a respin popup. Each run coroutine resets the number's shine, picks one of three
 * background sprites, fades and scales the popup in, plays a shader shine on the number and then
 * starts the fade out. setLightAngle and setLightPower expose two float properties of the text's
 * font material, so GoTween can animate them by name. Awake caches the sprite renderer and text
 * mesh that the other members use, so it must run before numOfSpinsLeft is set or an animation
 * starts. The run methods yield nested StartCoroutine calls on this component, so they advance
 * only when run as coroutines.
 */
using UnityEngine;
using System.Collections;
using TMPro;

public class RespinPopup : MonoBehaviour {

	private const string SHADER_LIGHT_ANGLE = "_LightAngle";
	private const string SHADER_LIGHT_POWER = "_SpecularPower";

	public Sprite firstSpinSprite;
	public Sprite lastSpinSprite;
	public Sprite respinsLeftSprite;
	public GameObject background;
	public GameObject spinsObject;
	/// <summary>
	/// Base shine values. resetShine restores them before each animation, and shineNumber tweens
	/// the angle to half of 4.5, that is 2.25.
	/// </summary>
	private float startLightAngle = 4.5f;
	private float startLightPower =	2.25f;
	
	private SpriteRenderer backgroundSpriteRenderer;
	private TextMeshPro spinsTextMesh;
	private int displayedNumOfSpinsLeft;
	
	private void Awake() {
		backgroundSpriteRenderer = background.GetComponent<SpriteRenderer>();
		spinsTextMesh = spinsObject.GetComponent<TextMeshPro>();
		numOfSpinsLeft = 0;
	}

	/// <summary>
	/// The FloatTweenProperty in shineNumber reaches this property by its name.
	/// </summary>
	public float setLightAngle {
		get { return spinsTextMesh.fontMaterial.GetFloat(SHADER_LIGHT_ANGLE); }
		set { spinsTextMesh.fontMaterial.SetFloat(SHADER_LIGHT_ANGLE,value); }
	}

	public float setLightPower {
		get { return spinsTextMesh.fontMaterial.GetFloat (SHADER_LIGHT_POWER); }
		set { spinsTextMesh.fontMaterial.SetFloat(SHADER_LIGHT_POWER,value); }
	}

	/// <summary>
	/// Setting the count also rewrites the text, so the number shown and the field stay equal.
	/// </summary>
	public int numOfSpinsLeft {
		get { return displayedNumOfSpinsLeft; }
		set {
			displayedNumOfSpinsLeft = value;
			spinsTextMesh.text = displayedNumOfSpinsLeft.ToString();
		}
	}

	public IEnumerator runSpinsLeftAnimation() {
		resetShine();
		backgroundSpriteRenderer.sprite = respinsLeftSprite;
		spinsTextMesh.text = numOfSpinsLeft.ToString();
		yield return StartCoroutine( fadeIn (0.2f));
		yield return StartCoroutine (shineNumber (1f));
		yield return StartCoroutine (fadeOut());
	}

	public IEnumerator runFirstSpinAnimation() {	
		spinsTextMesh.gameObject.SetActive(true);
		resetShine ();
		backgroundSpriteRenderer.sprite = firstSpinSprite;
		spinsTextMesh.text = numOfSpinsLeft.ToString();
		yield return StartCoroutine(fadeIn (0.2f));
		yield return StartCoroutine(shineNumber(2f));
		yield return StartCoroutine (fadeOut());
	}

	/// <summary>
	/// Hides the number so that only the last-spin sprite shows. runFirstSpinAnimation turns it
	/// back on, and runSpinsLeftAnimation does not change it.
	/// </summary>
	public IEnumerator runLastSpinAnimation() {
		spinsTextMesh.gameObject.SetActive(false);
		resetShine();
		backgroundSpriteRenderer.sprite = lastSpinSprite;
		yield return StartCoroutine(fadeIn (0.2f));
		yield return StartCoroutine (shineNumber(1f));
		yield return StartCoroutine(fadeOut());
	}

	/// <summary>
	/// Fades the sprite and text to alpha 1 over 0.3 s and bounces the scale up to 0.9 over 0.3 s,
	/// then down to 0.6 over 0.075 s. The yield lasts only timeToWait, so with 0.2 the caller moves
	/// on about 0.1 s before the fade ends and the shine overlaps it.
	/// </summary>
	private IEnumerator fadeIn(float timeToWait) {
		GoTweenConfig backgroundGoTweenConfig = new GoTweenConfig();
		ColorTweenProperty backgroundColorTweenProperty = new ColorTweenProperty("color",new Color(1,1,1,1), false);
		backgroundGoTweenConfig.addTweenProperty( backgroundColorTweenProperty );
		GoTween backgroundGoTween = new GoTween(backgroundSpriteRenderer, 0.3f, backgroundGoTweenConfig, (goTween) => {
		});

		
		GoTweenConfig spinsTextMeshGoTweenConfig = new GoTweenConfig();
		ColorTweenProperty spinsTextColorTweenProperty = new ColorTweenProperty("color",new Color(1,1,1,1), false);
		spinsTextMeshGoTweenConfig.addTweenProperty( spinsTextColorTweenProperty );
		GoTween spinsTextGoTween = new GoTween (spinsTextMesh, 0.3f, spinsTextMeshGoTweenConfig, (goTween) => {
		});
		
		GoTween popUpBackgroundScaleUpGoTween = transform.scaleTo (0.3f, new Vector3 (0.9f, 0.9f, 0.9f),false);
		GoTween popUpBackgroundScaleBackDownGoTween = transform.scaleTo (0.075f, new Vector3 (0.6f, 0.6f, 0.6f), false);

		GoTweenChain popUpBackgroundChain = new GoTweenChain ();
		popUpBackgroundChain.append (popUpBackgroundScaleUpGoTween);
		popUpBackgroundChain.append (popUpBackgroundScaleBackDownGoTween);
		popUpBackgroundChain.play ();

		Go.addTween(backgroundGoTween);
		Go.addTween (spinsTextGoTween);

		yield return new WaitForSeconds (timeToWait);
	}

	/// <summary>
	/// Starts both fade-to-zero tweens over 0.3 s and ends at once, so the run coroutine finishes
	/// while the popup is still fading.
	/// </summary>
	private IEnumerator fadeOut() {
		GoTweenConfig backgroundGoTweenConfig = new GoTweenConfig();
		ColorTweenProperty lightsColorTweenProperty = new ColorTweenProperty("color",new Color(1,1,1,0), false);
		backgroundGoTweenConfig.addTweenProperty( lightsColorTweenProperty );
		GoTween backgroundGoTween = new GoTween(backgroundSpriteRenderer,0.3f, backgroundGoTweenConfig, (goTween) => {
		});
		
		GoTweenConfig spinsTextMeshGoTweenConfig = new GoTweenConfig();
		ColorTweenProperty spinTextColorTweenProperty = new ColorTweenProperty("color",new Color(1,1,1,0), false);
		spinsTextMeshGoTweenConfig.addTweenProperty( spinTextColorTweenProperty );
		GoTween spinsTextGoTween = new GoTween(spinsTextMesh, 0.3f, spinsTextMeshGoTweenConfig, (goTween) => {
		});

		Go.addTween(backgroundGoTween);
		Go.addTween(spinsTextGoTween);
		
		yield break ;
	}

	/// <summary>
	/// The angle moves from 4.5 to 2.25 over 0.75 s while the power rises to 4 in 0.375 s and falls
	/// to 2.5 in 0.375 s, so both end together. timeToWait then sets how long the caller waits: 1
	/// s, or 2 s for the first spin.
	/// </summary>
	private IEnumerator shineNumber(float timeToWait) {
		GoTweenConfig lightAngleGoTweenConfig =	new GoTweenConfig();
		FloatTweenProperty lightAngleFloatTweenProperty = new FloatTweenProperty( "setLightAngle", startLightAngle/2, false );
		lightAngleGoTweenConfig.addTweenProperty( lightAngleFloatTweenProperty );
		GoTween moveUpLightAngleGoTween = new GoTween( this, 0.75f, lightAngleGoTweenConfig, (goTween) => {
		});
		
		GoTweenConfig lightPowerGoTweenConfig =	new GoTweenConfig();
		FloatTweenProperty lightPowerFloatTweenProperty = new FloatTweenProperty( "setLightPower", 4f, false );
		lightPowerGoTweenConfig.addTweenProperty( lightPowerFloatTweenProperty );
		GoTween moveUpLightPowerGoTween = new GoTween(this, 0.375f, lightPowerGoTweenConfig,  (goTween) => {
		});
		
		GoTweenConfig lightPowerDownGoTweenConfig = new GoTweenConfig();
		FloatTweenProperty lightPowerDownFloatTweenProperty = new FloatTweenProperty( "setLightPower", 2.5f, false );
		lightPowerDownGoTweenConfig.addTweenProperty( lightPowerDownFloatTweenProperty );
		GoTween moveDownLightPowerGoTween = new GoTween(this, 0.375f, lightPowerDownGoTweenConfig, (goTween) => {
		});
		
	
		GoTweenChain shineNumberLightPowerGoTween = new GoTweenChain();
		shineNumberLightPowerGoTween.append (moveUpLightPowerGoTween);
		shineNumberLightPowerGoTween.append (moveDownLightPowerGoTween);
		shineNumberLightPowerGoTween.play ();
		
		Go.addTween (moveUpLightAngleGoTween );

		yield return new WaitForSeconds (timeToWait);
	}

	/// <summary>
	/// Without this, the tweens would start from where the previous run left them, at angle 2.25
	/// and power 2.5, and the angle would not move at all.
	/// </summary>
	private void resetShine() {
		setLightAngle = startLightAngle;
		setLightPower = startLightPower;
	}
	
	
}
