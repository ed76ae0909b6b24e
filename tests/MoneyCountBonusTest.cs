/*
 * Runs the money-count bonus from Go through Try Again and Take Win, fixing each count by giving
 * the random range a single value. Roll sets MIN_WIN_AMOUNT to the amount and MAX_WIN_AMOUNT one
 * higher, so with an exclusive maximum every roll returns that amount. ButtonsOn is true only when
 * both choice buttons are active and the disabled-state overlay is hidden. Slot reads a board
 * slot's text.
 */
using MelriRia;
using MelriRia.Bonuses;
using UnityEngine;
using Xunit;

public class MoneyCountBonusTest : EngineTest
{
	int result = -1;
	MoneyCountBonusController bonus;

	// Two board slots; every roll draws MIN_WIN_AMOUNT (the maximum is exclusive).
	void Start(int amount)
	{
		GameObject prefab = Host.Prefab("MoneyCount", p =>
		{
			p.AddComponent<Screen>();
			var c = p.AddComponent<MoneyCountBonusController>();
			c.m_TakeWinButton = Child(p, "take").AddComponent<tk2dUIItem>();
			c.m_TryAgainButton = Child(p, "again").AddComponent<tk2dUIItem>();
			c.m_GoButton = Child(p, "go").AddComponent<tk2dUIItem>();
			c.m_TakeWinDisableState = Child(p, "takeOff");
			c.m_TryAgainDisableState = Child(p, "againOff");
			c.m_Instructions = Child(p, "instructions");
			c.m_ScoreAmountTextObject = Text(p, "amount");
			c.m_DarkenPanel = Child(p, "darken");
			c.m_Machine = Child(p, "machine");
			c.m_countAnimation = Child(p, "count").AddComponent<tk2dSpriteAnimator>();
			c.m_moneyPileSprite = Child(p, "pile").AddComponent<tk2dSprite>();
			c.BILLS_PILE_SPRITE_NAMES = new[] { "pile0", "pile1", "pile2" };
			c.m_moneyPileSprite.Collection = new tk2dSpriteCollectionData().Add("pile0", Vector3.one).Add("pile1", Vector3.one).Add("pile2", Vector3.one);
			c.m_moneyCountBoardCountItems = new MoneyCountBoardCountItem[2];
			for (int i = 0; i < 2; i++)
			{
				var slot = c.m_moneyCountBoardCountItems[i] = Child(p, "slot").AddComponent<MoneyCountBoardCountItem>();
				slot.m_amountTextObject = Text(slot.gameObject, "text");
				slot.m_redLine = Child(slot.gameObject, "line");
			}
		});
		bonus = Object.Instantiate(prefab).GetComponent<MoneyCountBonusController>();
		Roll(amount);
		// 100 is passed to StartBonus, but the tests expect the callback to report the rolled
		// amount instead.
		bonus.StartBonus(100, s => result = s);
		Host.Step();
	}

	void Roll(int amount) { bonus.MIN_WIN_AMOUNT = amount; bonus.MAX_WIN_AMOUNT = amount + 1; }

	bool ButtonsOn() { return bonus.m_TakeWinButton.isActiveAndEnabled && bonus.m_TryAgainButton.isActiveAndEnabled && !bonus.m_TakeWinDisableState.activeSelf; }

	string Slot(int i) { return bonus.m_moneyCountBoardCountItems[i].m_amountTextObject.GetComponent<ITextComponent>().text; }

	[Fact]
	public void GoCountsIntoTheFirstSlotTryAgainStrikesItOutAndTheLastSlotTakesTheWin()
	{
		Start(260);
		Assert.False(ButtonsOn());
		bonus.m_GoButton.Press();
		Assert.False(bonus.m_Instructions.activeSelf);
		// Counting 260 ends between 1.3 s and 1.65 s. Only then does the first slot show the
		// amount and the choice buttons come on.
		Host.Run(1.3f);
		Assert.False(ButtonsOn());
		Assert.Equal("", Slot(0));
		Host.Run(0.35f);
		Assert.True(ButtonsOn());
		Assert.Equal("260", Slot(0));
		Assert.Equal("260", bonus.m_ScoreAmountTextObject.GetComponent<ITextComponent>().text);

		Roll(310);
		// Try Again strikes out the first slot at once and disables the choices while 310 is
		// counted into the second and last slot.
		bonus.m_TryAgainButton.Press();
		Assert.True(bonus.m_moneyCountBoardCountItems[0].m_redLine.activeSelf);
		Assert.False(ButtonsOn());
		Host.Run(1.25f);
		Assert.Equal("310", Slot(1));
		// The pile sprite for 310 is pile2; for 299 the second test expects pile1.
		Assert.Equal("pile2", bonus.m_moneyPileSprite.GetCurrentSpriteDef().name);
		Assert.False(ButtonsOn());
		// With no slot left, the darken panel shows and the machine scales to 1.5. 310 is paid 2.5
		// s later, and the bonus is gone 0.35 s after that.
		Host.Run(1.5f);
		Assert.True(bonus.m_DarkenPanel.activeSelf);
		Assert.Equal(new Vector3(1.5f, 1.5f, 1f), bonus.m_Machine.transform.localScale);
		Host.Run(2.5f);
		Assert.Equal(310, result);
		Host.Run(0.35f);
		Assert.True(bonus == null);
	}

	[Fact]
	public void TakeWinAfterAOneLoopCountPaysThatAmountWithoutStrikingItOut()
	{
		Start(299);
		bonus.m_GoButton.Press();
		Host.Run(1.65f);
		Assert.Equal("pile1", bonus.m_moneyPileSprite.GetCurrentSpriteDef().name);
		// Taking the win after one count disables the choices and pays 299 between 3.95 s and 4.05
		// s after the press. The first slot keeps no red line and the second stays empty.
		bonus.m_TakeWinButton.Press();
		Assert.False(ButtonsOn());
		Host.Run(3.95f);
		Assert.Equal(-1, result);
		Host.Run(0.1f);
		Assert.Equal(299, result);
		Assert.False(bonus.m_moneyCountBoardCountItems[0].m_redLine.activeSelf);
		Assert.Equal("", Slot(1));
	}
}
