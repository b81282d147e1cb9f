/*
 * Tests for the double-up card game. Each test deals the DoubleUpGame scene with 4,000 credits and
 * a win of 100 carried in. Pick writes chosen values into the game's private FiveCards array
 * before clicking a card, so the outcome is fixed. The tests then click buttons through Play and
 * read labels, card sprites, sounds and the Console log that Play.Start captures.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class CardGameTests
{
	static CardGame Deal(int seed = 1)
	{
		// The set-up runs after Play.Start has set its defaults, so these values replace them for
		// this scene.
		Play.Start("DoubleUpGame", seed, () =>
		{
			SlotMemory.memory.isStartGame = false;
			SlotMemory.memory.credits = 4000;
			SlotMemory.memory.winCredits = 100;
		});
		return Play.Get<CardGame>("CardGame");
	}

	/// <summary>Fixes the dealer's card and the card under CardButton2 (index 4 x rank + suit).</summary>
	static void Pick(CardGame game, int dealer, int picked)
	{
		// Card values use 4 x rank + suit. For example, 20 is rank 5 suit 0, 21 is rank 5 suit 1,
		// 40 is rank 10 and 4 is rank 1.
		int[] cards = (int[])typeof(CardGame).GetField("FiveCards", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
		cards[0] = dealer;
		cards[2] = picked;
		// The array is changed before the click, so the click turns over the fixed values and not
		// the dealt ones.
		Play.Click("CardButton2");
	}

	static bool Shown(string name) { return GameObject.Find(name) != null; }

	[Fact]
	public void ADealShowsTheLabelsTheDealersCardAndFourHiddenCards()
	{
		Deal();
		// BetLabel matches the betSummForAllLines of 25 that Play.Start sets, and DoubleWinlabel
		// shows the 100 win doubled.
		Assert.Equal(new[] { "4,000", "25", "100", "200" }, new[] { "moneyLabel", "BetLabel", "winLabel", "DoubleWinlabel" }.Select(Play.Text));
		Assert.Equal("5D", Play.Picture("DealerCard"));
		Assert.All(Enumerable.Range(1, 4), i => Assert.Equal("CardBack", Play.Picture("CardButton" + i)));
		Assert.True(Shown("SelectCardSprite"));
	}

	[Fact]
	public void AHigherCardDoublesTheWinAndTurnsAllCards()
	{
		CardGame game = Deal();
		// Rank 10 beats the dealer's rank 5, so the 100 win becomes 200 and the next double would
		// be 400.
		Pick(game, 20, 40);
		Assert.Equal("QC", Play.Picture("CardButton2"));
		Assert.DoesNotContain(Enumerable.Range(1, 4), i => Play.Picture("CardButton" + i) == "CardBack");
		Assert.Equal(("200", "400"), (Play.Text("winLabel"), Play.Text("DoubleWinlabel")));
		Assert.True(Shown("DoubleUpButton") && Shown("ContinueSprite") && Shown("GetWinButton"));
		Assert.Contains("doubleUpSound", Engine.soundsPlayed);
	}

	[Fact]
	public void ContinueDealsAgainAndCollectTakesTheWinBackToTheGame()
	{
		CardGame game = Deal();
		Pick(game, 20, 40);
		Play.Click("DoubleUpButton");
		Assert.Equal("CardBack", Play.Picture("CardButton2"));
		Assert.Equal("400", Play.Text("DoubleWinlabel"));
		// After Continue, 21 has the same rank as the dealer's 20, so the 200 win is kept and
		// collecting gives 4,000 + 200 = 4,200.
		Pick(game, 20, 21);
		Play.Click("GetWinButton");
		Assert.Equal(("Game3", 4200), (Application.loadedLevelName, SlotMemory.memory.credits));
	}

	[Theory]
	[InlineData(21, "100", "GetWinButton")]
	[InlineData(52, "200", "DoubleUpButton")]
	[InlineData(4, "0", "ExitButton")]
	public void AnEqualCardKeepsTheWinAJokerDoublesItALowerCardLosesIt(int picked, string win, string button)
	{
		CardGame game = Deal();
		Pick(game, 20, picked);
		Assert.Equal(win, Play.Text("winLabel"));
		Assert.True(Shown(button));
		Assert.Equal(picked == 4, Shown("GameOverSprite") && Play.log.ToString().Contains("interstitial"));
	}

	[Fact]
	public void BackAfterALossReturnsToTheGameWithoutTheWin()
	{
		CardGame game = Deal();
		Pick(game, 20, 4);
		Play.Click("ExitButton");
		// A lost win adds nothing, so the balance stays at the 4,000 set by Deal.
		Assert.Equal(("Game3", 4000), (Application.loadedLevelName, SlotMemory.memory.credits));
	}

	[Fact]
	public void ADealersJokerLosesTheWinAtOnce()
	{
		// Seed 12 deals a joker as the dealer's card.
		Deal(12);
		Assert.Equal(("Joker2", "0"), (Play.Picture("DealerCard"), Play.Text("winLabel")));
		Assert.True(Shown("ExitButton") && Shown("GameOverSprite"));
	}

	[Fact]
	public void TheSixthDealInARowOffersOnlyCollect()
	{
		CardGame game = Deal();
		// Deal itself was the first deal, so this loop makes deals two to five, and the call below
		// makes the sixth.
		for (int deal = 2; deal <= 5; deal++) game.ClickStartDoubleUpGame();
		Assert.False(Shown("GameOverSprite"));
		game.ClickStartDoubleUpGame();
		Assert.True(Shown("GameOverSprite") && Shown("GetWinButton"));
		Assert.False(Shown("DoubleUpButton") || Shown("ExitButton") || Shown("SelectCardSprite"));
		// The card buttons are disabled, so no card can be picked on the sixth deal.
		Assert.False(Play.Get<UIButton>("CardButton1").enabled);
	}
}
