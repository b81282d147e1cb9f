/*
 * Tests for the main slot scene, Game3. Open starts it with a random seed that decides the reels'
 * outcome. Tests then spin through Program.Click or keys, or lay a fixed window with Play.Score.
 * They check the credits, labels, lit tiles, sounds, coins and the moves to other scenes.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class SlotMachineTests
{
	/// <summary>
	/// A window with no paying run and no scatter pay, scored as 0 and "game over".
	/// </summary>
	const string noWin = "M1 A M1 K M3/M2 K M2 A M4/M3 Q M3 J M2";

	static SlotMachine Open(int seed = 1, Action setUp = null, double seconds = Program.bound)
	{
		Play.Start("Game3", seed, setUp, seconds);
		return Play.Get<SlotMachine>("SlotMachine");
	}

	static string Top()
	{
		// The top message is read from whichever label is enabled: the good-luck label before a
		// result, or the game-over label that shows "win", "scatter pay" or "game over".
		return Play.Get<UILabel>("goodLuckLabel").enabled ? Play.Text("goodLuckLabel") : Play.Text("gameOverLabel");
	}

	static int Tiles(Func<Tile, bool> which)
	{
		// Only items 2 to 4 of each reel are counted, the 15 visible tiles of Play.Window.
		return Object.FindObjectsOfType<Line>().Sum(l => l.items.Skip(2).Take(3).Count(which));
	}

	/// <summary>
	/// Dropped coins are the objects that carry DelayDestroy.
	/// </summary>
	static int Coins() { return Object.FindObjectsOfType<DelayDestroy>().Length; }

	[Fact]
	public void OpeningTheGameShowsTheLabelsTheBetAndTheReelsAtTheirSavedPositions()
	{
		// Saved positions of 0 on all five reels put "M3 K M4 A A" in the top visible row.
		Open(setUp: () => SlotMemory.memory.normalGameTileStateArray = new[] { 0, 0, 0, 0, 0 });
		Assert.Equal(new[] { "25", "5,000", "0", "good luck" }, new[] { Play.Text("betLabel"), Play.Text("moneyLabel"), Play.Text("winLabel"), Top() });
		Assert.Equal(35, Object.FindObjectsOfType<Tile>().Length);
		Assert.Equal("M3 K M4 A A", Play.Window()[0]);
		Assert.True(Play.Get<UIToggle>("Bet1").value);
		Assert.Equal("volume2", Play.Picture("BtnVolume"));
		Assert.Contains("Ad: banner", Play.log.ToString());
	}

	[Fact]
	public void ASpinTakesTheStakeRollsPaysLightsTheRunAndSavesThePositions()
	{
		// Seed 38 gives a win of 100. The stake of 25 is taken when the spin starts (5,000 to
		// 4,975), and the win is added after the highlight ends (5,075).
		Open(38);
		Assert.True(Program.Click("BtnSpin"));
		Assert.Equal(4975, SlotMemory.memory.credits);
		Play.Until(() => Play.Text("winLabel") == "100");
		Assert.Equal(("win", 5, 10), (Top(), Tiles(t => t.choiceFrame.activeSelf), Tiles(t => t.tileSprite.shader != null)));
		Assert.Contains("cashSound", Engine.soundsPlayed);
		Assert.NotNull(GameObject.Find("doubleButton"));
		string[] window = Play.Window();
		Program.Run(Program.bound, true);
		Assert.Equal(("5,075", 0, 0), (Play.Text("moneyLabel"), Tiles(t => t.choiceFrame.activeSelf), Tiles(t => t.tileSprite.shader != null)));
		// Reloading the scene brings back the reels at the positions saved by the spin.
		Application.LoadLevel("Game3");
		Program.Run(Program.bound, true);
		Assert.Equal(window, Play.Window());
	}

	[Fact]
	public void ThreeScatterReelsAwardFreeSpinsAndOpenTheFreeSpinGame()
	{
		// Seed 87 lands scatters on three reels, and Return starts the spin as the spin button
		// would.
		Open(87);
		Engine.PressKey(KeyCode.Return);
		Play.Until(() => Application.loadedLevelName == "FreeSpinGame");
		Program.Run(0.02, false);
		Assert.Equal(SlotMemory.memory.freeSpinLeft.ToString(), Play.Text("FreeSpinLeft"));
		Assert.True(SlotMemory.memory.freeSpinLeft >= 10);
		Assert.Contains("longRollSound", Engine.soundsPlayed);
		Assert.Contains("freeSpinStartSound", Engine.soundsPlayed);
		Assert.Contains("c2HitSound3", Engine.soundsPlayed);
	}

	[Fact]
	public void AutoPlaySpinsAgainAfterEachResultUntilSwitchedOff()
	{
		Open();
		Assert.True(Program.Click("BtnAuto"));
		Assert.Equal("stop", Play.Text("autoLabel"));
		Program.Run(15, false);
		// Each spin plays five stop sounds, so at least ten means auto play made two or more spins
		// in 15 s.
		Assert.True(Engine.soundsPlayed.Count(s => s == "stopSound") >= 10);
		Play.Click("BtnAuto");
		Assert.Equal("auto", Play.Text("autoLabel"));
		int credits = SlotMemory.memory.credits;
		Program.Run(10, false);
		Assert.Equal(credits, SlotMemory.memory.credits);
	}

	[Fact]
	public void ABetButtonSetsTheBetAndIsLockedWhileTheReelsRoll()
	{
		Open();
		Play.Click("Bet5");
		// The bet label is 25 x the bet, here 25 x 5 = 125.
		Assert.Equal(("125", 5), (Play.Text("betLabel"), SlotMemory.memory.currentBet));
		Assert.Contains("buttonClickSound", Engine.soundsPlayed);
		Assert.True(Program.Click("BtnSpin"));
		// While the reels roll, Program.Click returns false for a bet button.
		Assert.False(Program.Click("Bet2"));
		Program.Run(Program.bound, true);
		Assert.True(Program.Click("Bet2"));
	}

	[Fact]
	public void TheVolumeButtonCyclesTheListenerVolume()
	{
		Open();
		// The volume starts at 1 (sprite volume2) and cycles 0, 0.5, 1. (int)(volume * 2) gives
		// sprites volume0, volume1 and volume2.
		foreach (float volume in new[] { 0f, 0.5f, 1f })
		{
			Play.Click("BtnVolume");
			Assert.Equal(volume, AudioListener.volume);
			Assert.Equal("volume" + (int)(volume * 2), Play.Picture("BtnVolume"));
		}
	}

	[Fact]
	public void HelpOpensTheLobby()
	{
		Open();
		Play.Click("helpButton");
		Assert.Equal("Help", Application.loadedLevelName);
	}

	[Theory]
	[InlineData("Help")]
	[InlineData("Game3")]
	[InlineData("FreeSpinGame")]
	[InlineData("DoubleUpGame")]
	public void EscapeSavesTheCreditsForTheNextRun(string scene)
	{
		Play.Start(scene, setUp: () =>
		{
			SlotMemory.memory.isStartGame = false;
			SlotMemory.memory.credits = 1234;
		}, seconds: 0.03);
		Play.Key(KeyCode.Escape);
		Assert.True(Engine.quit);
		string saved = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
		// Play.Start sets a fresh PlayerPrefs file before calling setUp, so this set-up points the
		// new run at the file the quit wrote.
		Open(setUp: () => Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", saved));
		Assert.Equal("1,234", Play.Text("moneyLabel"));
	}

	[Fact]
	public void DoubleUpTakesTheShownWinIntoTheCardGame()
	{
		Open(38);
		Play.Click("BtnSpin");
		Play.Click("doubleButton");
		// The 100 win goes into the card game unpaid, so the credits stay at the 4,975 left after
		// the stake.
		Assert.Equal(("DoubleUpGame", 4975, "100"), (Application.loadedLevelName, SlotMemory.memory.credits, Play.Text("winLabel")));
	}

	[Fact]
	public void ABigWinDropsCoinsThatAreRemovedAfterTwoSeconds()
	{
		Open(38);
		Program.Click("BtnSpin");
		Play.Until(() => Coins() > 0);
		// The 100 win of seed 38 drops 20 coins, and all are gone 2.1 s later.
		Assert.Equal(20, Coins());
		Program.Run(2.1, false);
		Assert.Equal(0, Coins());
	}

	[Fact]
	public void TheFirstLoadReadsTheSavedCreditsAndLaterLoadsKeepTheBalance()
	{
		Open(setUp: () => PlayerPrefs.SetInt("credits", 10));
		Assert.Equal("4,000", Play.Text("moneyLabel"));
		// Later loads show the balance held in memory and do not read PlayerPrefs again.
		SlotMemory.memory.credits = 777;
		Application.LoadLevel("Game3");
		Program.Run(Program.bound, true);
		Assert.Equal("777", Play.Text("moneyLabel"));
	}

	[Fact]
	public void PendingFreeSpinsStartASpinAtOnce()
	{
		Open(setUp: () => SlotMemory.memory.freeSpinLeft = 3, seconds: 0.03);
		// Pending free spins start a spin at once, taking the 25 stake from 5,000.
		Assert.Equal(4975, SlotMemory.memory.credits);
	}

	[Fact]
	public void ASpinIsRefusedWhileTheReelsRollFromTheSpinButtonDuringAutoPlayAndBelowTheStake()
	{
		Open();
		Program.Click("BtnSpin");
		Play.Key(KeyCode.Return);
		// Subtracting the win leaves only what the stakes took. 4,975 shows that Return during the
		// roll took no second stake.
		Assert.Equal(4975, SlotMemory.memory.credits - SlotMemory.memory.winCredits);
		Program.Click("BtnAuto");
		Play.Until(() => Engine.soundsPlayed.Count(s => s == "stopSound") == 10);
		// Bet1's collider comes back on once the reels stop. Spin clicks during auto play then
		// take nothing.
		Play.Until(() => Play.Get<BoxCollider>("Bet1").enabled);
		int credits = SlotMemory.memory.credits;
		Program.Click("BtnSpin");
		Assert.Equal(credits, SlotMemory.memory.credits);
		// With 20 credits, below the 25 stake, auto play neither starts nor takes credits.
		Open(setUp: () =>
		{
			SlotMemory.memory.isStartGame = false;
			SlotMemory.memory.credits = 20;
		});
		Play.Click("BtnAuto");
		Assert.Equal(20, SlotMemory.memory.credits);
		Assert.False(Play.Get<SlotMachine>("SlotMachine").isAuto);
	}

	[Theory]
	[InlineData("M1 M1 M1 K M3/M2 K M2 A M4/M3 Q M3 J M2", 25, "win", "cashSound", false)]
	[InlineData("M1 A M4 M4 M4/M2 K M2 A M1/M3 Q M3 J M2", 15, "win", "cashSound", false)]
	[InlineData("M1 WD M1 K M3/M2 K M2 A M4/M3 Q M3 J M2", 25, "win", "wildSound", false)]
	[InlineData("C1 A M1 K M3/M2 K C1 A M4/M3 Q M3 J C1", 50, "scatter pay", "c1Sound", true)]
	[InlineData("C2 A M1 K M3/M2 K C2 A M4/M3 Q M3 J C2", 5, "scatter pay", "cashSound", false)]
	[InlineData(noWin, 0, "game over", null, false)]
	public void TheWindowPaysItsBestRunAndItsScatters(string rows, int win, string top, string sound, bool coins)
	{
		SlotMachine slot = Open();
		// Clearing the list leaves the scoring sound as the first one recorded.
		Engine.soundsPlayed.Clear();
		Play.Score(slot, rows);
		Assert.Equal((win, 5000 + win, top), (SlotMemory.memory.winCredits, SlotMemory.memory.credits, Top()));
		Assert.Equal(sound, Engine.soundsPlayed.FirstOrDefault());
		Program.Run(0.6, false);
		Assert.Equal(coins, Coins() > 0);
	}

	[Theory]
	[InlineData("C2 C2 C2 K M3/M2 K M2 A M4/M3 Q M3 J M2", 10)]
	[InlineData("C2 C2 C2 C2 M3/M2 K M2 A M4/M3 Q M3 J M2", 15)]
	[InlineData("C2 C2 C2 C2 C2/M2 K M2 A M4/M3 Q M3 J M2", 40)]
	[InlineData("C2 WD C2 K M3/M2 K M2 A M4/M3 Q M3 J M2", 0)]
	public void ThreeFourOrFiveScattersInARunAwardTenFifteenOrFortyFreeSpins(string rows, int spins)
	{
		SlotMachine slot = Open();
		// With auto play on, the machine spins again after the result unless free spins take it to
		// FreeSpinGame.
		slot.isAuto = true;
		Play.Score(slot, rows);
		int credits = SlotMemory.memory.credits;
		Program.Run(2.25, false);
		Assert.Equal((spins, spins > 0 ? "FreeSpinGame" : "Game3"), (SlotMemory.memory.freeSpinLeft, Application.loadedLevelName));
		// Auto play spins again, taking the stake, only where no free spins were won.
		Assert.Equal(spins > 0 ? credits : credits - 25, SlotMemory.memory.credits);
	}
}
