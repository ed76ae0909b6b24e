/*
 * Tests for small scene components: collision relays on the jar and the lion coin, the free-spin
 * background swap and its restore, and the timed respin popup animation. Time moves only through
 * the host, one frame at a time with Host.Step or by seconds with Host.Run.
 */
using System.Collections.Generic;
using MelriRia;
using TMPro;
using UnityEngine;
using Xunit;

public class SceneComponentsTest : EngineTest
{
	[Fact]
	public void JarReportsEveryCollisionAndLionCoinOnlyTheFirstAfterThirtyFrames()
	{
		GameObject coin = new GameObject("coin");
		var jarHits = new List<GameObject>();
		var lionHits = new List<GameObject>();
		// The jar forwards every collision to onCoinHit, so two hits give two entries.
		new GameObject("jar").AddComponent<Jar>().onCoinHit = jarHits.Add;
		LionCoin lion = new GameObject("lion").AddComponent<LionCoin>();
		lion.onCoinHit = lionHits.Add;

		for (int i = 0; i < 2; i++) GameObject.Find("jar").SendMessage("OnCollisionEnter2D", new Collision2D(coin));
		Assert.Equal(new[] { coin, coin }, jarHits);

		// After 30 stepped frames the lion coin still ignores a hit. After the 31st frame it
		// accepts one, and a second hit straight after is dropped.
		for (int frame = 0; frame < 30; frame++) Host.Step();
		lion.SendMessage("OnCollisionEnter2D", new Collision2D(coin));
		Assert.Empty(lionHits);
		Host.Step();
		lion.SendMessage("OnCollisionEnter2D", new Collision2D(coin));
		lion.SendMessage("OnCollisionEnter2D", new Collision2D(coin));
		Assert.Equal(new[] { coin }, lionHits);
	}

	[Fact]
	public void BackgroundChangerPutsFreeSpinArtAndRestoresEachOriginal()
	{
		// The original sprites are kept as references so Assert.Same can prove the restore puts
		// back those exact objects.
		Sprite background = new Sprite("bg"), reels = new Sprite("reels"), left = new Sprite("left"), right = new Sprite("right");
		GameObject root = Host.Prefab("Machine", prefab =>
		{
			Child(prefab, "Background").AddComponent<SpriteRenderer>().sprite = background;
			Child(Child(prefab, "Reels"), "ReelsBackground").AddComponent<SpriteRenderer>().sprite = reels;
			GameObject indicators = Child(prefab, "Payline_Indicator");
			Child(indicators, "Left").AddComponent<SpriteRenderer>().sprite = left;
			Child(indicators, "Right").AddComponent<SpriteRenderer>().sprite = right;
			var changer = prefab.AddComponent<LuckyLeprechaunFreeSpinBackgroundChanger>();
			changer.backgroundImageToPut = new Sprite("freeBg");
			changer.reelsBackgroundToPut = new Sprite("freeReels");
			changer.lineIndicatorToPut = new Sprite("freeLine");
		});
		// The changer runs on an instantiated copy and finds its renderers by child path, so the
		// hierarchy names built above must match the paths checked below.
		GameObject machine = Object.Instantiate(root);
		var changer = machine.GetComponent<LuckyLeprechaunFreeSpinBackgroundChanger>();
		SpriteRenderer Renderer(string path) => machine.transform.Find(path).GetComponent<SpriteRenderer>();

		// Both the left and the right payline indicator get the single lineIndicatorToPut sprite.
		changer.ChangeBackground();
		Assert.Equal("freeBg", Renderer("Background").sprite.name);
		Assert.Equal("freeReels", Renderer("Reels/ReelsBackground").sprite.name);
		Assert.Equal("freeLine", Renderer("Payline_Indicator/Left").sprite.name);
		Assert.Equal("freeLine", Renderer("Payline_Indicator/Right").sprite.name);

		changer.RestoreBackground();
		Assert.Same(background, Renderer("Background").sprite);
		Assert.Same(reels, Renderer("Reels/ReelsBackground").sprite);
		Assert.Same(left, Renderer("Payline_Indicator/Left").sprite);
		Assert.Same(right, Renderer("Payline_Indicator/Right").sprite);
	}

	[Fact]
	public void RespinPopupShowsItsSpriteShinesAndFadesOut()
	{
		GameObject popupObject = new GameObject("popup");
		popupObject.SetActive(false);
		RespinPopup popup = popupObject.AddComponent<RespinPopup>();
		popup.background = Child(popupObject, "background");
		// The background starts fully transparent, so the alpha of 1 seen after 0.3 s comes from
		// the popup's fade-in.
		popup.background.AddComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
		popup.spinsObject = Child(popupObject, "spins");
		TextMeshPro text = popup.spinsObject.AddComponent<TextMeshPro>();
		popup.firstSpinSprite = new Sprite("first");
		popup.respinsLeftSprite = new Sprite("left");
		popup.lastSpinSprite = new Sprite("last");
		popupObject.SetActive(true);
		SpriteRenderer background = popup.background.GetComponent<SpriteRenderer>();

		// The count of 3 is shown at once as the popup text, next to the first-spin sprite.
		popup.numOfSpinsLeft = 3;
		popup.StartCoroutine(popup.runFirstSpinAnimation());
		Assert.Equal("first", background.sprite.name);
		Assert.Equal("3", text.text);
		Host.Run(0.3f);
		Assert.Equal(1f, background.color.a, 2);
		// At 1.1 s into the animation the text shine has moved its light angle to 2.25 and its
		// specular power to 2.5. By 3.1 s the background has faded back to alpha 0.
		Host.Run(0.8f);
		Assert.Equal(2.25f, text.fontMaterial.GetFloat("_LightAngle"), 2);
		Assert.Equal(2.5f, text.fontMaterial.GetFloat("_SpecularPower"), 2);
		Host.Run(2f);
		Assert.Equal(0f, background.color.a, 2);

		// The last-spin animation swaps to the last sprite, hides the spins text and sets the
		// light angle to 4.5 straight away, with no time passing.
		popup.StartCoroutine(popup.runLastSpinAnimation());
		Assert.Equal("last", background.sprite.name);
		Assert.False(popup.spinsObject.activeSelf);
		Assert.Equal(4.5f, text.fontMaterial.GetFloat("_LightAngle"), 2);
	}
}
