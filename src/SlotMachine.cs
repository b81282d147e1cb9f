/*
 * Drives the main slot screen: on start it loads credits once per run, builds a SlotEngine for the
 * normal game and restores the selected bet. A spin checks that input is open and credits cover
 * the stake, charges the stake, closes input and rolls the reels; the engine's callback scores
 * lines and scatters, pays, plays sounds, then either schedules the free-spin scene or the next
 * auto spin. Credits, bets, wins and free spins live in SlotMemory.memory, which other scenes
 * share, while the money label follows the balance through a HOTween tween of tweenMoney.
 */
using UnityEngine;
using Holoville.HOTween;

public class SlotMachine : MonoBehaviour
{
    /// <summary>
    /// Seconds between reel steps, passed on to SlotEngine.
    /// </summary>
    public float rollSpeed = 0.04f;
    public int rollTime = 6;
    public Vector2 offset = new Vector2(4.36f, 0.59f);
    public Vector3 cellSize = new Vector3(1.74f, 1.39f, 1f);
    public Vector3 cellScale = new Vector3(1.39f, 0.80f, 1.255f);

    public GameObject cellItemPrefab;

    public bool isAuto;
    /// <summary>
    /// Index into volumeSprite; AudioListener.volume becomes volume / 2, so with three sprites
    /// indexes 0, 1, 2 mean 0, 0.5 and 1.
    /// </summary>
    private int volume = 2;
    /// <summary>
    /// False from charging the stake until scoring is done; Spin and the Return key do nothing
    /// then.
    /// </summary>
    private bool isInput = true;
    private SlotEngine slotEngine;

    public AudioSource spinSound;
    public AudioSource stopSound;
    public AudioSource cashSound;
    public AudioSource freeSpinStartSound;
    public AudioSource wildSound;
    public AudioSource c1Sound;
    public AudioSource longRollSound;
    public AudioSource buttonClickSound;
    public AudioSource[] c2HitSounds;

    public CoinDrop coinDrop;
    public Sprite[] volumeSprite;
    public GameObject backGround;
    public Shader backGroundShader;

    public UILabel goodLuckLabel;
    public UILabel gameOverLabel;
    public TextMesh moneyLabel;
    public TextMesh betLabel;
    public TextMesh winLabel;

    public GameObject doubleButton;
    public GameObject helpButton;

    /// <summary>
    /// Displayed balance that HOTween animates by field name, so renaming it breaks the money
    /// tween.
    /// </summary>
    public int tweenMoney;

    private void Start()
    {

        // isStartGame is cleared after the first load, so credits come from PlayerPrefs (default
        // 5000) once per run; a saved balance below 25 is raised to 4000.
        if (SlotMemory.memory.isStartGame)
        {
            SlotMemory.memory.isStartGame = false;
            SlotMemory.memory.credits = PlayerPrefs.GetInt("credits", 5000);
            if (SlotMemory.memory.credits < 25)
            {
                SlotMemory.memory.credits = 4000;
            }
        }

        GetVolumeAndSetSprite();
        InitLabels();

        slotEngine = new SlotEngine(cellItemPrefab, true, offset, cellSize, cellScale, rollSpeed, rollTime, this);
        SwitchInput(true);
        SwitchRadioButtonBet(SlotMemory.memory.currentBet);
        // Free spins still pending when the scene loads start rolling at once.
        if (SlotMemory.memory.freeSpinLeft > 0)
        {
            Spin();
        }
        doubleButton.SetActive(false);
        ShaderShow(false);

        AdMob.Start();
    }

    private void ShaderShow(bool isOn)
    {
        // The free-spin win turns the extra background shader on; null leaves the sprite's default
        // look.
        backGround.GetComponent<UI2DSprite>().shader = isOn ? backGroundShader : null;
    }

    private void SetBet()
    {
        // Stake per spin is lines times bet per line, for example 20 lines at bet 5 gives 100.
        SlotMemory.memory.betSummForAllLines = SlotMemory.memory.betLines * SlotMemory.memory.currentBet;
        betLabel.text = SlotMemory.memory.betSummForAllLines.ToString("#,##0");
    }

    private void SetMoney(int val)
    {
        // The stored balance changes at once while the label tweens from the old value to val over
        // 1.5 s; EaseOutBack overshoots slightly before settling.
        tweenMoney = SlotMemory.memory.credits;
        SlotMemory.memory.credits = val;
        TweenMoney(SlotMemory.memory.credits, EaseType.EaseOutBack);
    }

    private void TweenMoneyUpdate()
    {
        moneyLabel.text = tweenMoney.ToString("#,##0");
    }
    private void TweenMoney(int val, EaseType easeType)
    {
        TweenParms parms = new TweenParms().Prop("tweenMoney", val).Ease(easeType).OnUpdate(TweenMoneyUpdate);
        HOTween.To(this, 1.5f, parms);
    }

    /// <summary>
    /// Each call restarts the tween from the balance before this add, so several calls in one frame
    /// each reset the label to that value first.
    /// </summary>
    private void PlusMoney(int val)
    {
        SetMoney(SlotMemory.memory.credits + val);
    }

    private void SetWin(int val)
    {
        // Kept so StartDoubleUpGame can take the last win back out of credits.
        SlotMemory.memory.winCredits = val;
        winLabel.text = val.ToString("#,##0");
    }

    private void DisplayFreeSpins()
    {
        Application.LoadLevel("FreeSpinGame");
    }

    private void InitLabels()
    {

        SetTopLabelState("УДАЧИ!", false, 0);
        SetBet();
        // Setting credits to their own value only makes the label show the current balance.
        SetMoney(SlotMemory.memory.credits);
        SetWin(0);
    }

    public void ToggleAuto()
    {

        isAuto = !isAuto;


        UIButton.current.GetComponentInChildren<UILabel>().SendMessage("SetTextN", isAuto ? 1 : 0);

        // Turning auto on while idle spins now; during a roll the next spin comes from
        // AutoPlayAutoStart after scoring.
        if (isAuto && isInput)
        {
            Spin();
        }
    }

    private void SwitchInput(bool isInput)
    {
        foreach (GameObject radioBtn in GameObject.FindGameObjectsWithTag("RadioButton"))
        {
            // Bet buttons lose their colliders while input is closed, so the bet cannot change
            // mid-roll.
            radioBtn.GetComponent<BoxCollider>().enabled = isInput;
        }
        this.isInput = isInput;

    }

    private void SwitchRadioButtonBet(int BetAmount)
    {
        // Expects an object named Bet followed by the amount, such as Bet5, and shows it pressed
        // and selected.
        GameObject radioButton = GameObject.Find("Bet" + BetAmount);
        UIToggle radioToggle = radioButton.GetComponent<UIToggle>();
        radioButton.GetComponent<UI2DSprite>().sprite2D = radioButton.GetComponent<UIButton>().pressedSprite2D;
        radioToggle.startsActive = true;
        radioToggle.value = true;
    }

    public void ToggleRadioButtons()
    {
        int betValue = int.Parse(UIToggle.current.name.Substring(3)); //размер ставки это последняя часть имени объекта после "Bet"

        UIButton thisRadioButton = UIToggle.current.gameObject.GetComponent<UIButton>();
        UILabel thisBetLabel = UIToggle.current.transform.FindChild("BetLabel").GetComponent<UILabel>();
        // Called for the button turned off as well as the one turned on: the selected one shows
        // its pressed sprite, the other its disabled sprite.
        thisRadioButton.normalSprite2D = UIToggle.current.value ? thisRadioButton.pressedSprite2D : thisRadioButton.disabledSprite2D;

        thisBetLabel.applyGradient = !UIToggle.current.value; //если выбранная кнопка определена, то отключаем градиент лейбла, иначе включаем

        // Only the newly selected button changes the bet; the deselect call leaves it alone.
        if (UIToggle.current.value)
        {
            SlotMemory.memory.currentBet = betValue;
            SetBet();
        }
    }

    private void DoRoll()
    {
        // The stake is charged before the reels move.
        SetMoney(SlotMemory.memory.credits - SlotMemory.memory.betSummForAllLines);
        SwitchInput(false);
        slotEngine.DoRollNormal(
            () =>
            {
                // FindMatch runs before SwitchInput(true), so input is open again when an auto
                // spin scheduled inside it fires 2.2 s later.
                FindMatch(2);
                SwitchInput(true);
            },
            stopSound, c2HitSounds, longRollSound);
    }

    private void FindMatch(int baseY)
    {
        // The game-over label replaces the good-luck label while results show.
        SetTopLabelState(string.Empty, true, 0);
        Slotmatch.FindMatch FM = slotEngine.FindMatch(baseY);
        FM.SaveLinesState();
        int TotalScore = FM.highlightTiles();

        // Line wins come back in bet units and are paid times the bet per line.
        PlusMoney(TotalScore * SlotMemory.memory.currentBet);


        // C1 pays scale with the line count and then the bet: 2 from highlightScatters with 20
        // lines is 40, paid as 40 × currentBet.
        int scoreC1 = FM.highlightScatters(PayData.C1) * SlotMemory.memory.betLines;
        if (scoreC1 > 0)
        {
            SetTopLabelState("Скаттер выплата " + scoreC1.ToString("#,##0"), false, 2);
        }
        TotalScore += scoreC1;
        PlusMoney(scoreC1 * SlotMemory.memory.currentBet);

        // C2 pays are not scaled by the line count, only by the bet.
        int scoreC2 = FM.highlightScatters(PayData.C2);
        if (scoreC2 > 0)
        {
            SetTopLabelState("Скаттер выплата " + (scoreC2 + scoreC1).ToString("#,##0"), false, 2);
        }
        TotalScore += scoreC2;
        PlusMoney(scoreC2 * SlotMemory.memory.currentBet);

        SetWin(TotalScore * SlotMemory.memory.currentBet);

        doubleButton.SetActive(TotalScore > 0);
        CoinDrop(TotalScore * SlotMemory.memory.currentBet);
        // One win sound plays, by priority: C1 scatter, then a win with a wild, then any other
        // win.
        if (scoreC1 > 0)
        {
            c1Sound.Play();
        }
        else if (FM.isWild && TotalScore > 0)
        {
            wildSound.Play();
        }
        else if (TotalScore > 0)
        {
            cashSound.Play();
        }
        // The line-pay message shows only when no scatter paid.
        if ((scoreC2 + scoreC1) == 0 && TotalScore > 0)
        {
            SetTopLabelState("Выплата по игре " + TotalScore.ToString("#,##0"), false, 1);
        }

        int c2Count = FM.HowManyTiles(PayData.C2);
        // The C2 tile count indexes the free-spin table, so it needs an entry for every count that
        // can occur.
        int FreeSpins = PayData.c2FreeSpinsInitiation[c2Count];
        FM.highlightScatterC2();
        longRollSound.Stop();
        if (FreeSpins > 0)
        {
            ShaderShow(true);
            freeSpinStartSound.Play();
            // The free spins are added only after 2.2 s, just before the scene changes.
            StartCoroutine(slotEngine.DelayAction(2.2f,
                () =>
                {
                    SlotMemory.memory.freeSpinLeft += FreeSpins;
                    DisplayFreeSpins();

                }));
        }
        if (FreeSpins > 0)
        {
            SetTopLabelState("Бонус бесплатных спинов " + FreeSpins.ToString("#,##0"), false, 3);
        }


        // Runs 2.2 s after every result, whether or not anything was won.
        StartCoroutine(slotEngine.DelayAction(2.2f,
                () =>
                {
                    FM.DarkAllTiles(false);
                }));
        // No auto spin when free spins are won: it would take a stake in the frame the scene
        // changes.
        if (FreeSpins == 0)
        {
            AutoPlayAutoStart();
        }

    }

    private void AutoPlayAutoStart()
    {
        // Spins again 2.2 s later when auto is on or free spins remain; Spin still checks input
        // and credits at that time.
        if (isAuto || (SlotMemory.memory.freeSpinLeft > 0))
        {
            StartCoroutine(slotEngine.DelayAction(2.2f,
                () =>
                {
                    Spin();
                }));
        }
    }
    private void CoinDrop(int totalScore)
    {
        if (totalScore > 0)
        {
            StartCoroutine(slotEngine.DelayAction(0.5f, () =>
            {
                // Coins drop only if the win exceeds the total stake, so a win of 40 on a stake of
                // 50 shows none.
                if (totalScore > SlotMemory.memory.betSummForAllLines)
                {
                    coinDrop.ShowMotion();
                }
            }));
        }
    }




    private void Spin()
    {
        if (!isInput)
        {
            return;
        }

        // Too few credits also ends auto play, so it does not keep retrying.
        if (SlotMemory.memory.credits < SlotMemory.memory.betSummForAllLines)
        {
            isAuto = false;
            return;
        }

        SetTopLabelState("УДАЧИ!", false, 0);

        slotEngine.ClearChoice();

        DoRoll();
    }

    public void BetToggleSound()
    {
        buttonClickSound.Play();
    }

    public void DoSpin()
    {
        // Manual spins are ignored while auto play runs the machine.
        if (isAuto)
        {
            return;
        }
        Spin();
    }

    public void SoundOnOFF()
    {
        // With three sprites, presses from index 2 go 0, 1, 2, setting volume 0, 0.5, 1.
        volume = (volume + 1) % volumeSprite.Length;
        UIButton.current.normalSprite2D = volumeSprite[volume];
        AudioListener.volume = volume / 2.0f;
        buttonClickSound.Play();
    }

    private void GetVolumeAndSetSprite()
    {
        // Maps the listener volume back to a sprite index, e.g. 0.5 with three sprites gives 1;
        // the modulo keeps it inside the array.
        volume = (int)(AudioListener.volume * (volumeSprite.Length - 1));
        volume = volume % volumeSprite.Length;
        GameObject button = GameObject.Find("BtnVolume");
        button.GetComponent<UIButton>().normalSprite2D = volumeSprite[volume];
    }


    public void ShowHelp()
    {
        buttonClickSound.Play();
        Debug.Log("Help: ");
        Application.LoadLevel("Help");
    }


    public void StartDoubleUpGame()
    {
        // The last win leaves the balance before the double-up scene loads; winCredits stays in
        // SlotMemory.
        SlotMemory.memory.credits -= SlotMemory.memory.winCredits;
        Application.LoadLevel("DoubleUpGame");
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is the only place in this class that saves the balance to PlayerPrefs.
            PlayerPrefs.SetInt("credits", SlotMemory.memory.credits);
            Application.Quit();
        }
        if (isInput)
        {
            if (Input.GetKeyDown(KeyCode.Return))
            {
                // Return spins only with auto off; with auto on it disables the help button, as
                // isInput && !isAuto is false in this branch.
                if (!isAuto)
                {
                    Spin();
                }
                else
                {
                    helpButton.GetComponent<UIButton>().enabled = isInput && !isAuto;
                }
            }
        }
    }

    private void SetTopLabelState(string LuckText, bool isOver, int Num)
    {
        // Scoring passes Num 1 for line pays, 2 for scatter pays and 3 for free spins; the
        // good-luck label receives it through SetTextN.
        if (isOver)
        {
            gameOverLabel.enabled = true;
            goodLuckLabel.enabled = false;
        }
        else
        {
            gameOverLabel.enabled = false;
            goodLuckLabel.enabled = true;
            goodLuckLabel.SendMessage("SetTextN", Num);
        }
    }

}
