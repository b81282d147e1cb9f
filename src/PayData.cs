/// <summary>
/// Static game data read by FindMatch, FreeSpinGame and the reels: payouts, free-spin grants,
/// symbol ids and reel strips.
/// </summary>
public class PayData
{
	/// <summary>
	/// Rows are symbol ids (WD = 0 up to C2 = 10) and columns are run length minus one. The first
	/// two columns are zero in every row, so a win needs at least three tiles; for example, three
	/// M2 pay payTable[2, 2] = 20.
	/// </summary>
	public static int[,] payTable = new int[,]{
		{0,0,0,0,0},
		{0,0,25,150,10000},
		{0,0,20,125,250},
		{0,0,15,100,200},
		{0,0,15,100,200},
		{0,0,5,25,125},
		{0,0,5,25,125},
		{0,0,5,20,100},
		{0,0,5,20,100},
		{0,0,2,20,200},
		{0,0,5,20,100}
	};
	/// <summary>
	/// Free spins granted for a C2 run of the index's length: 3 gives 10, 4 gives 15 and 5 gives
	/// 40.
	/// </summary>
	public static int[] c2FreeSpinsInitiation = {0,0,0,10,15,40};
	
	/// <summary>
	/// Symbol ids match the payTable rows. In FindMatch, WD stands in for any id except C1 and C2.
	/// </summary>
	public static int WD = 0;
	public static int M1 = 1;
	public static int M2 = 2;
	public static int M3 = 3;
	public static int M4 = 4;
	public static int A = 5;
	public static int K = 6;
	public static int Q = 7;
	public static int J = 8;
	public static int C1 = 9;
	public static int C2 = 10;
	/// <summary>
	/// One symbol sequence per reel, five reels in all. Line reads them cyclically, and
	/// FindMatch.SaveLinesState uses their lengths.
	/// </summary>
	public static int[][] normalGameStripTable = new int[][]{
		new int[] { 
            A,C1,M3,J,Q,M3,C2,Q,J,M3,Q,M1,A,M4,Q,C1,K,M3,Q,A,M4,Q,A,C2,Q,M1,A,C2,Q,A,M3,Q,M1,A,Q,C2,A,Q,M2,A,K,M1,Q,M3,A,Q,M3,A,Q,M3,A,Q,M3
        }, 
        new int[] {
            M4,A,K,J,M2,K,C2,A,M3,K,J,C2,M4,K,J,A,K,C2,Q,J,A,Q,J,M4,WD,J,C1,K,J,A,M2,M4,K,C1,J,M2,K,J,A,C2,K,J,M2,K,M4,M2,J,K,M2,J,K,M1,A,K,M2,J,K
        }, 
        new int[] {
            Q,M2,M4,Q,C1,A,M4,Q,M2,Q,A,M4,Q,M2,K,Q,M2,A,M4,J,Q,M3,J,C2,Q,M4,K,Q,M1,A,C1,K,M3,Q,C2,K,M4,Q,M3,A,M2,M4,Q,M1,M3,Q,M1,M4,K,Q,M4,C2,Q,M4,M2,Q,M3,M2,A,M3,Q,M1,A,Q,M4,C2,Q,M4,M2,K,M3
        }, 
        new int[] {
            J,C1,A,J,M3,K,J,C2,Q,J,K,M4,A,K,J,C2,M3,J,K,M3,J,M2,K,A,M2,K,J,A,C2,Q,A,K,M2,A,J,K,M3,M1,A,J,M2,K,A,M2,J,K,M2,M4,K,J,M2,K,J,WD,K,J,M2,K,J,M3,K,M2,J,K,C1,J,K,M4,A,K
        }, 
        new int[] {
            J,M4,A,C2,M4,Q,J,C2,M3,A,Q,J,M4,M1,J,Q,M3,K,J,M3,M1,K,M3,A,J,M3,Q,J,M3,C1,J,M3,A,Q,J,M3,M1,Q,A,M1,J,Q,M4,M2,J,A,M4,J,Q,C1,J,M4,Q,A,J,M3,Q,J,A,M1
        }
	};


	/// <summary>
	/// Same layout for the free-spin reels; as in the normal strips, WD appears only on the second
	/// and fourth reels.
	/// </summary>
	public static int[][] freeGameStripTable = new int[][]{
		new int[] { 
            J,M3,Q,C2,J,M3,A,M2,Q,J,M1,A,Q,J,M4,M2,A,M4,Q,M1,J,Q,M3,J,M2,Q,M3,J,A,M4,K,A,C1,J,M2,M4,J,Q,M4,A,Q,J,C2,Q,C1,J,M3,A,M2,J,K,M4,J,Q,M4,J,Q,C2,M4,A,M1,M4,J,M3,M1
        }, 
        new int[] {
            M3,M4,K,A,J,M2,K,M4,M2,K,A,J,K,M3,J,C1,K,A,WD,Q,J,K,M1,M4,J,C2,M3,A,C2,M4,K,WD,J,K,A,C1,Q,A,K,M1,J,A,M3,K,A,J,M2,A,M3,J,WD,M4,J,C2,M4,J,A,M1,M3,A,J,M1,K,J,M2,M3,K,WD,M4
        }, 
        new int[] {
            M1,K,M2,Q,M1,A,J,M1,M4,Q,M3,M1,Q,C1,K,M2,Q,M1,M4,Q,M1,K,Q,M1,A,M4,M1,K,Q,C2,M3,Q,M2,K,Q,M2,K,Q,M1,A,Q,C2,K,Q,C1,A,Q,M1,K,Q,M1,A,Q,M1,M3,A,K,M2,A,K,M3,M1,K,Q,M1,K,A,M4,C2,J,M4,M1,Q,K,M4,M1,Q,M4,M3
        }, 
        new int[] {
            M3,C2,J,M4,K,M2,A,C1,J,M3,A,C2,J,A,Q,M3,WD,K,M3,J,K,M1,A,M3,WD,J,M4,K,J,C1,K,J,Q,C2,J,M3,K,A,J,M2,K,M3,M2,K,J,WD,M3,J,A,K,J,A,K,M3,J,K,A,M2,M3,J,K,M1,J,A,M1,K,J,WD,Q
        }, 
        new int[] {
            J,Q,M4,J,Q,M4,J,A,M3,Q,M1,A,M4,C2,Q,M3,A,M1,M4,J,C2,M4,K,M2,J,M3,C2,A,J,M3,Q,C1,J,Q,M4,A,J,M2,M4,J,M3,Q,A,C1,Q,M4,A,M2,K,Q,M3,M2,J,Q,M4,J,Q,M2,M4,J,A,M4
        }
	};

	/// <summary>
	/// This is 11, one for each payTable row.
	/// </summary>
	public static int totalSymbols = PayData.payTable.GetLength(0);
	public static int totalFreeSpins;

}
