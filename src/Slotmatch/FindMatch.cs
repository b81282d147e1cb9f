/*
 * Scores one spin's visible 3×5 window, which is rows baseY to baseY+2 of each Line's items.
 * FindAllMatches scans runs from the left reel and then from the right reel into bingoList,
 * keeping one entry per symbol id. highlightTiles picks the top-scoring entry, highlights its
 * tiles and collects its wilds, while highlightScatters pays symbols counted anywhere.
 * FindAllMatches must run before the highlight and HowManyTiles calls, and highlightTiles() must
 * run before wildList is read.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Slotmatch
{
	public class FindMatch
	{
		/// <summary>
		/// count is the number of tiles in the run, including the first reel; score is the
		/// pay-table value in bet units.
		/// </summary>
		private class BingoCount
		{
			public int count;
			public bool leftToRight;
			public int score;
			
			public BingoCount(int count, bool ltr, int score)
			{
				this.count = count;
				this.score = score;
				this.leftToRight = ltr;
			}
		}
		private Dictionary<int, FindMatch.BingoCount> bingoList;
		private int baseY;
		private Line[] lineList;
		private int totalScore;
		private int LeftScore;
		private int RightScore;
		public bool isWild;
		public List<Tile> wildList;
		public FindMatch(Line[] lineList, int baseY)
		{
			this.baseY = baseY;
			this.lineList = lineList;
			this.bingoList = new Dictionary<int, FindMatch.BingoCount>();
			this.isWild = false;
		}
		
		public int highlightScatterC2()
		{
			// Keys are unique, so there is at most one C2 entry, and it describes the C2 line run
			// rather than a scatter count.
			var bingo = bingoList.Where(p => p.Key == PayData.C2).OrderByDescending(p => p.Value.score).Select(p => new { p.Key, p.Value.score, p.Value.count, p.Value.leftToRight }).FirstOrDefault();
			if (bingo == null) return 0;
			
			// A right-to-left run ends at reel 4, so a count of 3 starts at reel 2.
			var firstReel = bingo.leftToRight ? 0 : 5 - bingo.count;
			for (int i = 0; i < bingo.count; i++)
			{
				Tile tile = this.GetTileinLine(bingo.Key, firstReel++);
				tile.ShowChoice(2.2f);
			}
			return bingo.score;
		}
		
		public int highlightScatters(int Scatter)
		{
			int scatterCount = CountScatters(Scatter);
			if (scatterCount == 0) return 0;
			
			// The column is the count minus one, so three C1 give payTable[9, 2] = 2.
			int payOut = PayData.payTable[Scatter, scatterCount - 1];
			if (payOut > 0)
			{
				for (int reel = 0; reel < 5; reel++)
				{
					// GetTileinLine returns one tile per reel, so only one scatter per reel is
					// highlighted.
					Tile tile = this.GetTileinLine(Scatter, reel);
					if (null == tile) continue;
					
					tile.ShowChoice(2.2f);
				}
			}

			return payOut;
		}

		public int highlightTiles()
		{
			wildList = new List<Tile>();
			int type;
			return this.highlightTiles(out type, ref wildList);
		}
		
		public int highlightTiles(out int tileType, ref List<Tile> wilds)
		{
			tileType = 0;
			// Equal scores keep the dictionary's enumeration order, because OrderByDescending is a
			// stable sort.
			var bingo = this.bingoList.OrderByDescending(p => p.Value.score).Select(p => new { p.Key, p.Value.score, p.Value.count, p.Value.leftToRight }).FirstOrDefault();
			if (bingo == null) return 0;
			tileType = bingo.Key;
			var firstReel = bingo.leftToRight ? 0 : 5 - bingo.count;
			if (bingo.count > 2)
			{
				DarkAllTiles(true);
			}
			for (int i = 0; i < bingo.count; i++)
			{
				Tile tile = this.GetTileinLine(bingo.Key, firstReel++);
				tile.ShowChoice(2.2f);
				if (tile.GetTileType()== PayData.WD) wilds.Add(tile);
			}

			return bingo.score;
		}
		/// <summary>
		/// A wild wins first: for a non-scatter type, the first WD in the window returns at once,
		/// so [M3, WD, M3] gives the WD. Otherwise the last matching row is returned, or null if
		/// nothing matches.
		/// </summary>
		private Tile GetTileinLine(int TileType, int Reel)
		{
			Tile result = null;
			for (int i = 0; i < 3; i++)
			{
				Tile tile = lineList[Reel].items[baseY + i];
				int tileType = tile.GetTileType();
				if (tileType == PayData.WD && TileType != PayData.C1 && TileType != PayData.C2) {
					return tile;
				}
				else if (tileType == TileType ||(tileType == PayData.WD && TileType != PayData.C1 && TileType != PayData.C2))
				{
					result = tile;
				}
			}
			return result;
		}
		public bool IsTileInLine(int TileType, int Reel)
		{
			bool result = false;
			for (int i = 0; i < 3; i++)
			{
				int tileType = this.GetTileType(Reel, i);
				if (tileType == PayData.WD && TileType != PayData.C1 && TileType != PayData.C2) {
					// Set whenever a wild turns up while scanning for a non-scatter type, even if
					// that run ends up paying nothing.
					this.isWild = true;
				}
				if (tileType == TileType || (tileType == PayData.WD && TileType != PayData.C1 && TileType != PayData.C2))
				{
					result = true;
				}
			}
			return result;
		}

		public void SaveLinesState()
		{
			for (int i = 0; i < 5; i++)
			{
				int tileStripSize = PayData.normalGameStripTable[i].Length;
				// lastTileSequencePosition runs 7 ahead of the top tile's strip index; for
				// example, 70 on a 55-symbol strip stores 8.
				SlotMemory.memory.normalGameTileStateArray[i] = (lineList[i].lastTileSequencePosition - 7) % tileStripSize;
			}
		}

		public void DarkAllTiles(bool isDark) {
			for (int i = 0; i < 3; i++) {
				for (int j = 0; j < 5; j++) {
					GetTile(j, i)
						.SetBGShader(isDark, isDark)
						.SetTileShader(isDark, isDark);
				}
			}
		}

		private int CountScatters(int Scatter)
		{
			int result = 0;
			for (int i = 0; i < 3; i++)
			{
				for (int j = 0; j < 5; j++)
				{
					if (GetTileType(j,i) == Scatter)
					{
						result++;
					}
				}
			}
			return result;
		}
		private Tile GetTile(int reel, int Row)
		{
			
			return lineList[reel].items[baseY + Row];
		}
		private int GetTileType(int reel, int Row)
		{
			return this.GetTile(reel,Row).GetTileType();
		}
		private int GetTileScore(bool LeftToRight)
		{
			int result = 0;
			for (int i = 0; i < 3; i++)
			{
				// Each distinct non-C1 symbol on the edge reel starts one candidate run. A symbol
				// already recorded, including by the left scan, is skipped, which also keeps
				// Dictionary.Add from throwing.
				int tileType = this.GetTileType(LeftToRight ? 0 : 4, i);
				if (tileType == PayData.C1)
				{
					continue;
				}
				else if (this.bingoList.ContainsKey(tileType))
				{
					continue;
				}
				else
				{
					int count = 0;
					int reel = LeftToRight ? 1 : 3;
					// Left to right checks reels 1 to 4; right to left checks reels 3 down to 1.
					while (LeftToRight ? (reel < 5) : (reel > 0))
					{
						if (this.IsTileInLine(tileType, reel))
						{
							count++;
						}
						else
						{
							break;
						}
						reel += LeftToRight ? 1 : -1;
					}
					// count is the number of extra reels matched, so it is the column index: M2 on
					// reels 0 to 2 gives count 2 and pay 20, stored as run length 3.
					int payOut = PayData.payTable[tileType, count];
					if (payOut > 0)
					{
						result += payOut;
						this.bingoList.Add(tileType, new FindMatch.BingoCount(count + 1, LeftToRight, payOut));
					}
				}
			}
			return result;
		}
		public void FindAllMatches()
		{
			this.GetTileScore(true);
			this.GetTileScore(false);
		}
		public int HowManyTiles(int TileType)
		{
			// Returns the stored run length, or 0 when the symbol has no paying run.
			if (!this.bingoList.ContainsKey(TileType))
			{
				return 0;
			}
			FindMatch.BingoCount bc;
			this.bingoList.TryGetValue(TileType, out bc);
			return bc.count;
		}

	}
}
