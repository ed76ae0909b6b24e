/*
 * Builds a Cookie prefab with a button, a win text, a ribbon whose Renderer flag counts as shown,
 * and an image sprite whose collection holds "cookie" plus the definitions under A.j.xw(39271) and
 * A.j.xw(91655). The tests press the button, crack the cookie open with a win, and step time after
 * ResetToVIP to see when the art swaps and the button returns.
 */
using MelriRia.Bonuses;
using UnityEngine;
using Xunit;

public class CookieTest : EngineTest
{
	/// <summary>
	/// xUnit makes a new instance of the test class for each fact, so this starts false in both
	/// tests.
	/// </summary>
	bool called;

	/// <summary>
	/// isLeft is set on the prefab before instantiation; the Host.Step at the end runs Start on the
	/// clone's behaviours.
	/// </summary>
	Cookie Start(bool isLeft)
	{
		GameObject prefab = Host.Prefab("Cookie", p =>
		{
			var c = p.AddComponent<Cookie>();
			c.isLeft = isLeft;
			c.cookieButton = Child(p, "button").AddComponent<tk2dUIItem>();
			c.cookieText = Child(p, "text").AddComponent<tk2dTextMesh>();
			c.ribbonSprite = Child(p, "ribbon");
			c.ribbonSprite.AddComponent<tk2dSprite>();
			c.ribbonSprite.AddComponent<Renderer>();
			c.cookieButtonImage = Child(p, "image");
			c.cookieButtonImage.AddComponent<tk2dSprite>().Collection = new tk2dSpriteCollectionData()
				.Add("cookie", Vector3.one).Add(A.j.xw(39271), Vector3.one).Add(A.j.xw(91655), Vector3.one);
		});
		Cookie cookie = Object.Instantiate(prefab).GetComponent<Cookie>();
		Host.Step();
		return cookie;
	}

	static bool RibbonShown(Cookie c) { return c.ribbonSprite.GetComponent<Renderer>().enabled; }

	/// <summary>
	/// Reads the name of the definition the image sprite currently shows, which is "cookie", the
	/// first definition, until SetSprite picks another.
	/// </summary>
	static string Art(Cookie c) { return c.cookieButtonImage.GetComponent<tk2dSprite>().GetCurrentSpriteDef().name; }

	[Fact]
	public void AClickReportsCrackOpenShowsTheWinAndResetToVipSwapsTheArtWhileShrunk()
	{
		Cookie cookie = Start(true);
		object touched = null;
		cookie.onCookieTouch = (sender, args) => touched = sender;
		Assert.False(cookie.cookieText.gameObject.activeSelf || RibbonShown(cookie));
		cookie.cookieButton.Press();
		Assert.Same(cookie, touched);

		cookie.CrackOpen(new CookieData(250, CookieType.VIP), () => called = true);
		Assert.True(called && cookie.wasRevealed && RibbonShown(cookie) && cookie.cookieText.gameObject.activeSelf);
		Assert.Equal("250", cookie.cookieText.text);
		Assert.False(cookie.cookieButton.enabled);

		// ResetToVIP hides the text and ribbon and locks the button; the asserts below require the
		// art swap between 0.95 s and 1.05 s after this call, and the button's return between 1.05
		// s and 1.55 s, with the scale back at one.
		cookie.ResetToVIP();
		Assert.False(cookie.cookieText.gameObject.activeSelf || RibbonShown(cookie) || cookie.cookieButton.enabled);
		Host.Run(0.95f);
		Assert.Equal("cookie", Art(cookie));
		Host.Run(0.1f);
		Assert.Equal(A.j.xw(39271), Art(cookie));
		Assert.False(cookie.cookieButton.enabled);
		Host.Run(0.5f);
		Assert.True(cookie.cookieButton.enabled);
		Assert.Equal(Vector3.one, cookie.cookieButtonImage.transform.localScale);
	}

	[Fact]
	public void AZeroWinShowsNoNumberAndARightCookieGetsTheRightArt()
	{
		Cookie cookie = Start(false);
		cookie.CrackOpen(new CookieData(0, CookieType.END), () => called = true);
		Assert.True(called && RibbonShown(cookie));
		// A win of 0 must leave the text empty rather than "0", while the ribbon still shows.
		Assert.Equal("", cookie.cookieText.text);

		cookie.ResetToVIP();
		Host.Run(1.55f);
		// With isLeft false, the swap must land on the A.j.xw(91655) definition instead of
		// A.j.xw(39271).
		Assert.Equal(A.j.xw(91655), Art(cookie));
		Assert.True(cookie.cookieButton.enabled);
	}
}
