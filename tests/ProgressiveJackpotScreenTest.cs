/*
 * Checks that the jackpot picker shows the bet and amount for each listed tier, updates amounts
 * from the Player while open, and completes with the picked tier's minimum bet. The one-argument
 * Text here reads a text component, while the inherited two-argument Text creates one. The first
 * is used for asserting, the second for building the prefab.
 */
using MelriRia;
using UnityEngine;
using Xunit;

public class ProgressiveJackpotScreenTest : EngineTest
{
	static string Text(GameObject text) { return text.GetComponent<ITextComponent>().text; }

	[Fact]
	public void InitShowsListedTiersLiveAndPickingOneCompletesWithItsMinimumBetAndCloses()
	{
		GameObject prefab = Host.Prefab("ProgressiveJackpotScreen", root =>
		{
			root.AddComponent<Screen>();
			ProgressiveJackpotScreen s = root.AddComponent<ProgressiveJackpotScreen>();
			s.m_BronzeBet = Text(root, "bronzeBet"); s.m_SilverBet = Text(root, "silverBet"); s.m_GoldBet = Text(root, "goldBet");
			s.m_BronzeAmount = Text(root, "bronze"); s.m_SilverAmount = Text(root, "silver"); s.m_GoldAmount = Text(root, "gold");
			s.m_BronzeButton = Child(root, "bronzeButton").AddComponent<tk2dUIItem>();
			s.m_SilverButton = Child(root, "silverButton").AddComponent<tk2dUIItem>();
			s.m_GoldButton = Child(root, "goldButton").AddComponent<tk2dUIItem>();
			s.jackpotsSprite = new[] { Child(root, "icon1").AddComponent<tk2dSprite>(), Child(root, "icon2").AddComponent<tk2dSprite>() };
		});
		ProgressiveJackpotScreen screen = Object.Instantiate(prefab).GetComponent<ProgressiveJackpotScreen>();
		// The symbol object is built inactive and activated only after its sprite and collection
		// are set.
		GameObject symbolObject = new GameObject("symbol");
		symbolObject.SetActive(false);
		Symbol symbol = symbolObject.AddComponent<Symbol>();
		symbol.sprite = Child(symbolObject, "sprite").AddComponent<tk2dSprite>();
		symbol.sprite.Collection = new tk2dSpriteCollectionData().Add("jackpot", Vector3.one);
		symbolObject.SetActive(true);
		Player player = new Player { BronzeJackpot = 12345, GoldJackpot = 7654321 };
		int chosenBet = 0;

		// REGULAR is expected to log an unknown-type error. Silver is not listed, so its bet text
		// stays null.
		screen.init(new[] {
			new ProgressiveJackpotParams { jackpotType = eJackpotType.BRONZE, minimumBet = 1000 },
			new ProgressiveJackpotParams { jackpotType = eJackpotType.GOLD, minimumBet = 5000 },
			new ProgressiveJackpotParams { jackpotType = eJackpotType.REGULAR, minimumBet = 1 } },
			player, symbol, bet => chosenBet = bet);
		Assert.Equal("1,000", Text(screen.m_BronzeBet));
		Assert.Equal("12,345", Text(screen.m_BronzeAmount));
		Assert.Equal("5,000", Text(screen.m_GoldBet));
		Assert.Equal("7,654,321", Text(screen.m_GoldAmount));
		Assert.Null(Text(screen.m_SilverBet));
		// Every jackpot icon takes the collection of the symbol's sprite.
		Assert.All(screen.jackpotsSprite, sprite => Assert.Same(symbol.sprite.Collection, sprite.Collection));
		Assert.Contains("Error: Unknown progressive jackpot type", Host.Log);

		// A new bronze amount on the player shows after the next step. By then the symbol object
		// passed to init has been destroyed.
		player.BronzeJackpot = 20000;
		Host.Step();
		Assert.True(symbol == null);
		Assert.Equal("20,000", Text(screen.m_BronzeAmount));
		// Pressing silver, an unlisted tier, leaves the bet at 0. Pressing gold completes with its
		// 5000 minimum, and the screen closes within 0.4 s.
		screen.m_SilverButton.Press();
		Assert.Equal(0, chosenBet);
		screen.m_GoldButton.Press();
		Assert.Equal(5000, chosenBet);
		Host.Run(0.4f);
		Assert.True(screen == null);
	}
}
