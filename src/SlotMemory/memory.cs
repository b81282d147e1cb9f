/*
 * Process-wide static state shared across scenes: credits, bet, free-spin and win counters, saved
 * reel positions and the cached language.
 */
using UnityEngine;

namespace SlotMemory {
	public static class memory {
		public static bool isStartGame = true;
		public static int credits = 5000;
		public static int freeSpinLeft = 0;
		public static bool isAutoPlay = false;
		public static int betLines = 25;
		public static int currentBet = 1;
		public static int betSummForAllLines = 25;
		public static int winCredits = 0;
		public static int[] normalGameTileStateArray = {-1,-1,-1,-1,-1};
		
		private static int langNum = -1;

		public static int GetLangNum() {
			// -1 means undecided: the first call picks 1 for a Russian system language and 0
			// otherwise, and later calls reuse that value.
			if (langNum < 0) {
				langNum = (Application.systemLanguage==SystemLanguage.Russian) ? 1 : 0;
			}
			return langNum;
		}
    }
}
