/*
 * Keeps one reel's seven Tile objects in display order and feeds them symbols from
 * reelSequence[lineNumber], with lastTileSequencePosition pointing at the next strip entry.
 * InitLine creates and stacks the tiles. Each RollCells call moves the reel by one cell and
 * recycles the first tile to the end with a new symbol. isC2TileOnLine checks a three-row window
 * for C2.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Line : MonoBehaviour
{
	public int lineNumber;
	public int lastTileSequencePosition;
	public int currentRollCount;
	public int[][] reelSequence;
	public Tile[] items;

	public void RollCells(bool isLinear)
	{
		List<Tile> tilesToMoveTo = new List<Tile> ();
		int tileStripSize = this.reelSequence[this.lineNumber].Length;
		int tileItemCounter = 0;
		int heightPosition = 7;
		// Rotates the array: items 1 to 6 move to positions 0 to 5, and the old item 0 becomes
		// item 6.
		for (int i = 1; i < 7; i++) {
			tilesToMoveTo.Add(this.items[i]);
			this.items[i].tileOrder = tileItemCounter++;
		}
		tilesToMoveTo.Add(this.items[0]);
		this.items[0].tileOrder = tileItemCounter++;
		this.items[0].MoveTo(heightPosition);
		// The recycled tile takes the next strip symbol, and the modulo wraps past the strip's
		// end; for example, position 60 on a 55-symbol strip reads entry 5.
		this.items[0].SetTileType(this.reelSequence[this.lineNumber][this.lastTileSequencePosition++ % tileStripSize]);
		this.items[0].SetAnimationWoman (false);

		this.items = tilesToMoveTo.ToArray();
		for (int i = 0; i < 7; i++) {
			this.items[i].TweenMoveTo (i, isLinear);
		}
	}

	public bool isC2TileOnLine(int baseY)
	{
		for (int i= 0; i<3; i++)
		{
			// The window is items baseY to baseY+2; with baseY 2 that is items 2, 3 and 4.
			Tile tile = this.items[baseY + i];
			int tileType = tile.GetTileType();
			if (tileType == PayData.C2)
			{
				return true;
			}
		}
		
		return false;
	}

	public void InitLine(GameObject cellItemPrefab,float RollSpeed,
	                     Vector3 cellSize, Vector3 cellScale,Transform tf)
	{
		// Before this runs, items must already hold at least seven slots, and reelSequence and
		// lineNumber must be set.
		int tileStripSize = this.reelSequence[this.lineNumber].Length;
		for (int c = 0; c < 7; c++)
		{

			GameObject tileObject = UnityEngine.Object.Instantiate<GameObject>(cellItemPrefab);
			tileObject.name = "Tile" + (c + 1).ToString("000");
			Transform tileTransform = tileObject.transform;
			Tile tile = tileObject.GetComponent<Tile>();
			tile.height = cellSize.y;
			tile.rollSpeed = RollSpeed;
			tile.SetTileType(this.reelSequence[this.lineNumber][this.lastTileSequencePosition++ % tileStripSize]); // always changing
			
			tile.lineScript = this;
			this.items[c] = tile;
			tile.tileOrder = c;
			tileTransform.parent = tf;
			tileTransform.localPosition = Vector3.forward * c * cellSize.y;
			tileTransform.localScale = cellScale;
			tileTransform.localRotation = Quaternion.identity;
		}
	}

}
