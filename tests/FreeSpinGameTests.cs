/*
 * Tests for the free-spin round. Open starts FreeSpinGame with 1,000 credits, a bet of 2 and a
 * given number of free spins, then runs it for 0.03 s unless told otherwise. Some tests let the
 * round play on its own. Others lay a fixed window with Play.Score and check the multipliers, the
 * win and the spin count.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class FreeSpinGameTests
{
	static FreeSpinGame Open(int spins, double seconds = 0.03)
	{
		Play.Start("FreeSpinGame", 1, () =>
		{
			SlotMemory.memory.isStartGame = false;
			SlotMemory.memory.credits = 1000;
			SlotMemory.memory.currentBet = 2;
			SlotMemory.memory.freeSpinLeft = spins;
		}, seconds);
		return Play.Get<FreeSpinGame>("FreeSpinGame");
	}

	[Fact]
	public void TheRoundSpinsByItselfCountsDownAndPaysTheWinIntoTheCredits()
	{
		Open(1);
		// betLabel is 25 x currentBet, here 25 x 2 = 50. The other values are the one free spin
		// set by Open.
		Assert.Equal(("1", "1", "50"), (Play.Text("congratulationNumber"), Play.Text("FreeSpinLeft"), Play.Text("betLabel")));
		Assert.NotNull(GameObject.Find("congratulationSpriteSpins"));
		Play.Until(() => GameObject.Find("congratulationSpriteCredits") != null);
		int win = SlotMemory.memory.winCredits;
		// The win label uses a thousands separator under the invariant culture that Play.Start
		// sets. The congratulation number is the plain integer.
		Assert.Equal(("0", win.ToString(), win.ToString("#,##0")), (Play.Text("FreeSpinLeft"), Play.Text("congratulationNumber"), Play.Text("winLabel")));
		// The single spin gives five stop sounds, as many as the five reels that Play.Window
		// reads.
		Assert.Equal(5, Engine.soundsPlayed.Count(s => s == "stopSound"));
		Program.Run(Program.bound, true);
		Assert.Equal(("Game3", 1000 + win), (Application.loadedLevelName, SlotMemory.memory.credits));
		Assert.Contains("Ad: interstitial", Play.log.ToString());
	}

	[Fact]
	public void TheBetButtonsShowTheBetAndChangeIt()
	{
		Open(0);
		Assert.True(Play.Get<UIToggle>("Bet2").value);
		Play.Click("Bet10");
		Assert.Equal(("250", 10), (Play.Text("betLabel"), SlotMemory.memory.currentBet));
	}

	[Theory]
	[InlineData("M1 WD M1 K M3/M2 K M2 A M4/M3 Q M3 J M2", 25, 1)]
	[InlineData("M2 WD M2 WD K/A K Q J A/Q Q J A Q", 125, 2)]
	[InlineData("M1 WD M1 M1 M3/M2 K M2 A M4/M3 Q M3 J M2", 150, 0)]
	[InlineData("M1 M1 M1 K WD/M2 K M2 A M4/M3 Q M3 J M2", 25, 0)]
	public void EachWildInTheLitRunMultipliesTheWinUnlessM1RunsFourReels(string rows, int pay, int wilds)
	{
		// The expected win is the run's pay, times the product of the lit wild multipliers (each 2
		// to 5), times the bet of 2. In the third row of data the wild completes an M1 run of four
		// reels, paid 150 with no multiplier. In the fourth row the wild lies outside the
		// three-reel M1 run, so it lights none.
		Play.Score(Open(0), rows);
		int[] multipliers = Object.FindObjectsOfType<Tile>().Where(t => t.multiplierText.gameObject.activeSelf)
			.Select(t => int.Parse(t.multiplierText.text.TrimEnd('X'))).ToArray();
		int product = multipliers.Aggregate(1, (a, m) => a * m);
		Assert.Equal(wilds, multipliers.Length);
		Assert.All(multipliers, m => Assert.InRange(m, 2, 5));
		Assert.Equal(pay * product * 2, SlotMemory.memory.winCredits);
		Assert.Equal(wilds > 0, GameObject.Find("multipleXtext")?.GetComponent<TextMesh>().text == product + "X");
	}

	[Fact]
	public void SpinsWonOnTheLastSpinArePlayedInTheRound()
	{
		// Three C2 scatters on the last spin add 10 spins, so the round goes on and the credits
		// picture is not shown.
		Play.Score(Open(0), "C2 C2 C2 K M3/M2 K M2 A M4/M3 Q M3 J M2");
		Assert.Equal(10, SlotMemory.memory.freeSpinLeft);
		Assert.Null(GameObject.Find("congratulationSpriteCredits"));
	}

	[Fact]
	public void ScatterRunsAddSpinsUpToThreeHundredInTheRound()
	{
		FreeSpinGame game = Open(1);
		FieldInfo played = typeof(FreeSpinGame).GetField("allreadyFreeSpined", BindingFlags.NonPublic | BindingFlags.Instance);
		// With 295 spins already played, the scatter run can bring the round only up to 300 spins
		// in all. The played count plus the spins left must therefore equal 300.
		played.SetValue(game, 295);
		Play.Score(game, "C2 C2 C2 K M3/M2 K M2 A M4/M3 Q M3 J M2");
		Program.Run(2.3, false);
		Assert.Equal(300, SlotMemory.memory.freeSpinLeft + (int)played.GetValue(game));
	}
}
