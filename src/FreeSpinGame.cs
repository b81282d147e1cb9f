/*
 * Runs a free-spin round on top of SlotEngine, with every counter kept in the SlotMemory.memory
 * statics so it outlives the scene. Start fills the labels, selects the saved bet button and,
 * after a 2.2f DelayAction, calls Spin. Each Spin uses up one free spin and rolls the reels. The
 * engine's stop callback then runs FindMatch(2), which scores the line win, the wild multipliers
 * and the C1 and C2 scatters, adds them to memory.winCredits and may grant more spins.
 * AutoPlayAutoStart then either schedules the next Spin or shows the total and, through
 * ExitFreeSpins, adds it to memory.credits and loads Game3.
 */
using Slotmatch;
using UnityEngine;

public class FreeSpinGame : MonoBehaviour {
	public float rollSpeed = 0.04f;
	public int rollTime = 6;
	public Vector2 offset = new Vector2(4.36f, 0.59f);
	public Vector3 cellSize = new Vector3(1.74f, 1.39f, 1f);
	public Vector3 cellScale = new Vector3(1.39f, 0.8f, 1.255f);
	
	public GameObject cellItemPrefab;

	public GameObject multipleGroup;

	public GameObject adsLogo;

	public GameObject splashTable;
	
	public GameObject congratulationSpriteSpins;
	
	public GameObject congratulationSpriteCredits;

	public AudioSource stopSound;
	public AudioSource cashSound;
	public AudioSource FreeSpinStart;
	public AudioSource WildSound;
	public AudioSource C1Sound;
	public AudioSource BackGroundMusic;
	public AudioSource[] C2HitSounds;

	public Sprite[] VolumeSprite;
	public UILabel GoodLuckLabel;
	public UILabel GameOverLabel;
	public TextMesh winLabel;
	public TextMesh betLabel;
	public TextMesh moneyLabel;
	public TextMesh FreeSpinLeft;
	public TextMesh multipleXtext;
	public TextMesh congratulationNumber;
	
	
	private SlotEngine slotEngine;

	/// <summary>
	/// Spins played in this scene; GetFreeSpins adds it to memory.freeSpinLeft to cap the round at
	/// 300 spins.
	/// </summary>
	private int allreadyFreeSpined;


	private void Start ()
	{		
		InitLabels();
		
		slotEngine = new SlotEngine(cellItemPrefab,false, offset,cellSize,cellScale, rollSpeed, rollTime, this);
		
		switchRadioBetButton(SlotMemory.memory.currentBet);
		
		AdMob.Start();
		
		// The splash opened by InitLabels stays up for 2.2f before it is hidden and the first spin
		// starts.
		StartCoroutine (slotEngine.DelayAction(2.2f, delegate {
			splashTable.SetActive(false);
			Spin();
		}));		
	}

	private void ShowSplashScreen(bool isSpinShow, int value) {
		congratulationNumber.text = value.ToString();
		splashTable.SetActive(true);
		congratulationSpriteSpins.SetActive(isSpinShow);
		congratulationSpriteCredits.SetActive(!isSpinShow);
	}

	private void SetBet() {
		// Total stake across all lines: for example, 25 lines at bet 2 shows 50, and the "#,##0"
		// format adds group separators from 1,000 up.
		int bet = SlotMemory.memory.betLines * SlotMemory.memory.currentBet;
		betLabel.text = bet.ToString("#,##0");
	}

	private void SetMoney(int val) {
		moneyLabel.text = val.ToString("#,##0");
	}
	
	private void PlusMoney(int val) {
	}

	private void SetWin(int val)
	{
		// Sets memory as well as the label, so SetWin(0) in InitLabels also resets the round's
		// total win.
		SlotMemory.memory.winCredits = val;
		winLabel.text = val.ToString("#,##0");
	}
	
	private void SetFreeSpins(int val) {
		FreeSpinLeft.text = val.ToString("#,##0");
	}

	private void ExitFreeSpins() {
		SlotMemory.memory.credits += SlotMemory.memory.winCredits;

		AdMob.ShowInterstitial();
		Application.LoadLevel("Game3");
	}

	private void InitLabels() {
		ShowSplashScreen(true, SlotMemory.memory.freeSpinLeft);
		SetFreeSpins(SlotMemory.memory.freeSpinLeft);
		SetBet();
		SetMoney(SlotMemory.memory.credits);
		SetWin(0);
	}
	
	void switchRadioBetButton(int BetAmount) {

		GameObject betButton;
		UIToggle toggle;
		betButton = GameObject.Find("Bet" + BetAmount.ToString ());
		toggle = betButton.GetComponent<UIToggle>();
		
		betButton.GetComponent<UI2DSprite> ().sprite2D 
			= betButton.GetComponent<UIButton> ().pressedSprite2D;
		
		toggle.startsActive = true;
		toggle.value = true;
	}

	public void ToggleRadioButtons()
	{
		// The bet is read from the toggle's name after its first three characters, so "Bet10"
		// gives 10.
		int bet = int.Parse(UIToggle.current.name.Substring(3));
		UIButton thisRadioButton = UIToggle.current.gameObject.GetComponent<UIButton>();
		UILabel thisBetLabel = UIToggle.current.transform.FindChild("BetLabel").GetComponent<UILabel>();

		thisRadioButton.normalSprite2D = UIToggle.current.value? thisRadioButton.pressedSprite2D: thisRadioButton.disabledSprite2D;
		thisBetLabel.applyGradient = !UIToggle.current.value;

		// The handler can also run for a toggle that is turning off; only the toggle that turns on
		// changes the bet.
		if (UIToggle.current.value) {
			SlotMemory.memory.currentBet = bet;
			SetBet();
		}
	}
	
	
	private void DoRoll()
	{
		allreadyFreeSpined += 1;

		// With baseY 2, FindMatch reads items 2 to 4 of each reel as the visible rows.
		slotEngine.DoRollFreeSpin(	
		delegate {FindMatch(2);}
		, stopSound);
	}
	
	private void FindMatch (int baseY)
	{
		SetTopLabelState("", true, 0);
		Slotmatch.FindMatch FM = slotEngine.FindMatch(baseY);
		// This must run before GetMultiplier, because it fills FM.wildList.
		int initPayOut = FM.highlightTiles();
		int multiplier = GetMultiplier(FM);
		// Only the line win is multiplied; scatter wins are added unmultiplied. Example: line pay
		// 20 with wild multipliers 3 and 4 gives 20 × 12 = 240.
		int totalScore = (initPayOut * multiplier);
		PlusMoney (initPayOut * SlotMemory.memory.currentBet);
		int scoreC1 = CheckC1(FM);
		totalScore += scoreC1;
		PlusMoney (scoreC1 * SlotMemory.memory.currentBet);
		int scoreC2 = CheckC2(FM, scoreC1);
		totalScore += scoreC2;
		PlusMoney (scoreC2 * SlotMemory.memory.currentBet);
		// Scores are in bet units until this point; for example, a total of 240 at currentBet 2
		// adds 480 credits.
		SlotMemory.memory.winCredits += totalScore * SlotMemory.memory.currentBet;
		SetWin(SlotMemory.memory.winCredits);
		PlaySoundsAndInfoAfterMatch(FM, totalScore, scoreC1, scoreC2);
		GetFreeSpins(FM);
		AutoPlayAutoStart();		
		
	}

	private void GetFreeSpins(Slotmatch.FindMatch FM) {
		// c2Count is the length of the C2 line run, not the number of C2 symbols anywhere; a run
		// of 4 grants c2FreeSpinsInitiation[4] = 15 spins.
		int c2Count = FM.HowManyTiles(PayData.C2);
		FM.highlightScatterC2();
		if (PayData.c2FreeSpinsInitiation[c2Count] > 0)
		{
			FreeSpinStart.Play ();
			// Spins are added when the scatters land, so AutoPlayAutoStart plays them here.
			SlotMemory.memory.freeSpinLeft += PayData.c2FreeSpinsInitiation[c2Count];
			// Example: with 295 played, 0 left and 10 won, 305 is over the cap, so 5 spins remain.
			if (SlotMemory.memory.freeSpinLeft + allreadyFreeSpined > 300) {
				SlotMemory.memory.freeSpinLeft = 300 - allreadyFreeSpined;
			}
			StartCoroutine (slotEngine.DelayAction(2.2f, delegate {
				SetFreeSpins(SlotMemory.memory.freeSpinLeft);		
			}));
			SetTopLabelState("Скаттер выплата " + PayData.c2FreeSpinsInitiation[c2Count].ToString ("#,##0") , false, 1);
		}
	}

	private void PlaySoundsAndInfoAfterMatch(Slotmatch.FindMatch FM, int totalScore, int scoreC1, int scoreC2) {
		// Only one sound plays, chosen by priority: a C1 scatter win, then a win on a spin with a
		// wild, then any win.
		if (scoreC1 > 0)
		{
			C1Sound.Play();
		}
		else if (FM.isWild && totalScore > 0)
		{
			WildSound.Play();
		}
		else if (totalScore > 0) 
		{
			cashSound.Play();
		}
		if (scoreC2 + scoreC1 == 0 && totalScore > 0)
		{
			SetTopLabelState("Скаттер выплата " + totalScore.ToString ("#,##0") , false, 1);
		}
	}
	
	private int CheckC2(Slotmatch.FindMatch FM, int scoreC1)
	{
		int scoreC2 = FM.highlightScatters(PayData.C2);
		if (scoreC2 > 0)
		{
			SetTopLabelState("Скаттер выплата " + ((scoreC2 + scoreC1) * SlotMemory.memory.currentBet).ToString ("#,##0") , false, 1);
		}
		return scoreC2;
	}
	
	private int CheckC1(Slotmatch.FindMatch FM)
	{
		// C1 pays per line: three C1 anywhere give payTable[9, 2] = 2, times 25 lines = 50 bet
		// units.
		int scoreC1 = FM.highlightScatters(PayData.C1) * SlotMemory.memory.betLines;
		if (scoreC1 > 0)
		{
			SetTopLabelState("Скаттер выплата " + scoreC1.ToString ("#,##0") , false, 1);
		}
		return scoreC1;
	}
	
	private int GetMultiplier(Slotmatch.FindMatch FM)
	{
		int m1 = FM.HowManyTiles(PayData.M1);
		int multiplier = 1;
		// FM.isWild can be set by wilds outside the paying run, so wildList is checked too; the
		// bonus is skipped when the M1 run has four or more tiles.
		if (FM.isWild && m1 < 4 && FM.wildList.Count > 0) {
			foreach (Tile tile in FM.wildList) {
				// The integer Range excludes its upper bound, so each wild draws 2 to 5; two wilds
				// drawing 3 and 5 give "15X".
				int intMult = UnityEngine.Random.Range(2, 6);
				tile.ShowMultiplier(intMult);
				multiplier *= intMult;
			}
			adsLogo.SetActive(false);
			StartCoroutine (slotEngine.DelayAction(4F, delegate {
				multipleGroup.SetActive(false);	
				adsLogo.SetActive(true);
			}));
			multipleXtext.text = multiplier.ToString() + "X";
			multipleGroup.SetActive(true);
		}
		return multiplier;
	}
	
	private void AutoPlayAutoStart()
	{
	 	// Spin has already counted this spin, so 0 here means nothing remains, including any spins
	 	// GetFreeSpins just granted.
	 	if (SlotMemory.memory.freeSpinLeft > 0) {
			StartCoroutine (slotEngine.DelayAction(2.2f, delegate {
				Spin ();
			}));
		}
		else {		
			ShowSplashScreen(false, SlotMemory.memory.winCredits);
			StartCoroutine (slotEngine.DelayAction(2.8f, delegate {
				ExitFreeSpins();
			}));
		}
	}
	
	private void Spin()
	{
		// The spin counter is decremented only when a spin, the first included, actually starts.
		SetFreeSpins (--SlotMemory.memory.freeSpinLeft);		
		SetTopLabelState("УДАЧИ!",false,0);		
		slotEngine.ClearChoice();
		DoRoll();
	}

	private void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			PlayerPrefs.SetInt("credits", SlotMemory.memory.credits);
			Application.Quit();
		}
	}

	private void SetTopLabelState(string LuckText, bool isOver, int Num) {
		if (isOver) {
			GameOverLabel.enabled = true;
			GoodLuckLabel.enabled = false;
		}
		else {
			GameOverLabel.enabled = false;
			GoodLuckLabel.enabled = true;
			// Num reaches SetTextN on the label's GameObject, where a component such as LangSwitch
			// picks the text; payout messages use 1 and the good-luck text uses 0.
			GoodLuckLabel.SendMessage("SetTextN", Num);
		}
	}

}
