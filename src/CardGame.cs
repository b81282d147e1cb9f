/*
 * Runs a double-up card round after a slot win, reading and writing credits and the pending win in
 * SlotMemory.memory. Start deals the dealer card into slot 0 of FiveCards and waits for the player
 * to click a face-down button. ClickPlayerCard reveals that card, compares ranks in CheckWin, then
 * reveals the rest on timers. A player win doubles the pending win and offers another round
 * through ClickStartDoubleUpGame, which reruns Start. A loss zeroes the win, and both exit buttons
 * load the Game3 scene.
 */
using UnityEngine;
using System.Collections;

public class CardGame : MonoBehaviour 
{
	public Sprite[] CardFront;
	public Sprite CardBack;
	public UI2DSprite DealerCard;
	public GameObject AllCardButtons;
	public GameObject PlayerSprite;

	public UILabel moneyLabel;
	public UILabel BetLabel;
	public UILabel winLabel;
	public UILabel DoubleWinlabel;

	public GameObject GetWinButton;
	public GameObject DoubleUpButton;
	public GameObject ExitButton;

	public GameObject ContinueSprite;
	public GameObject GameOverSprite;
	public GameObject SelectCardSprite;

	public AudioSource FlipSound;
	public AudioSource doubleUpSound;


	int NumCards;
	/// <summary>
	/// Slot 0 holds the dealer card, and the other slots are filled from button names in OpenCard;
	/// -1 marks an undealt slot, and ranks compare as index / 4, so each four consecutive sprites
	/// share a rank.
	/// </summary>
	int [] FiveCards = {-1, -1, -1, -1, -1}; // Card index in the CardFront array

	bool CardsOpening = false;
	int DoubleUpGamesIterations = 5;

	void Start () 
	{
		PlayerSprite.SetActive (false);
		GameOverSprite.SetActive (false);

		CardsOpening = false;
		InitializeLabels ();
		InitializeCards ();
		AdMob.Start ();
		// A dealer card in the top group ends the round at once: with 53 sprites, index 52 gives
		// 52 / 4 = 13, which equals 53 / 4.
		if (((FiveCards [0] / 4) == (NumCards / 4))) 
		{
			DealerWin ();
		}
		else 
		{
			SelectCardSprite.SetActive (true);
			// Counts only rounds that reach a pick; starting from 5, the sixth such round ends the
			// game with the win kept but not doubled.
			if (--DoubleUpGamesIterations < 0)
			{
				SelectCardSprite.SetActive (false);
				EnablePlayerCards (false);
				AdMob.ShowSplashAd ();
				GameOverSprite.SetActive (true);
				PlayerWin (false);
			}

		}
	}

	void SetMoneyLabel (int money)
	{
		moneyLabel.text = money.ToString ("#,##0");
	}

	void InitializeLabels ()
	{
		SetMoneyLabel (SlotMemory.memory.credits);
		BetLabel.text = SlotMemory.memory.betSummForAllLines.ToString ("#,##0");
		winLabel.text = SlotMemory.memory.winCredits.ToString ("#,##0");
		DoubleWinlabel.text = (SlotMemory.memory.winCredits * 2).ToString ("#,##0");
		
	}

	void InitializeCards ()
	{
		for (int i = 0; i < 5; i++) 
		{
			FiveCards [i] = -1;
		}
		UIButton [] cards = AllCardButtons.GetComponentsInChildren<UIButton>();
		foreach(UIButton card in cards)
			card.normalSprite2D = CardBack;
		EnablePlayerCards (true);
		NumCards = CardFront.Length;
		FiveCards [0] = GenerateOneCard ();
		DealerCard.sprite2D = CardFront [FiveCards [0]];
		TurnOffButtons ();
		FlipSound.Play ();
	}

	void TurnOffButtons ()
	{
		GetWinButton.SetActive (false);
		DoubleUpButton.SetActive (false);
		ExitButton.SetActive (false);
		ContinueSprite.SetActive (false);
	}
	void Update () 
	{
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			PlayerPrefs.SetInt("credits", SlotMemory.memory.credits);
			Application.Quit ();
		}
	}

	int GenerateOneCard ()
	{
		// Redraws until the card matches no dealt slot; -1 entries never match because the range
		// starts at 0.
		int card = Random.Range (0, NumCards);
		foreach (int downCard in FiveCards) 
		{
			if (downCard == card) 
			{
				return GenerateOneCard ();
			}
		}
		return card;
	}

	void CheckWin (int numCard)
	{
		int downCard = FiveCards [0] / 4;
		int selectedCard = FiveCards [numCard] / 4;
		if ((downCard) > (selectedCard)) 
		{
			DealerWin ();
		} 
		else 
		{
			// Equal ranks reach here with false, which keeps the win undoubled but still
			// collectable.
			PlayerWin((downCard < selectedCard) || (selectedCard == (NumCards / 4))
				);
		}
	}

	void ShowGamerlabel (UIButton card, bool isActive)
	{
		PlayerSprite.SetActive (true);
		PlayerSprite.transform.position = card.transform.position - Vector3.down * 0.3f;
	}

	void EnablePlayerCards (bool isEnabled)
	{
		UIButton[] cards = AllCardButtons.GetComponentsInChildren<UIButton>();
		foreach (UIButton card in cards) 
		{
			card.enabled = isEnabled;
		}
	}

	int OpenCard (UIButton Card)
	{
		FlipSound.Play ();
		// The digits after the first ten characters of the button name select its FiveCards slot;
		// a slot already dealt keeps its card, so the later reveal reuses the picked card.
		int numberSprite = int.Parse(Card.name.Substring(10));
		if (FiveCards [numberSprite] < 0) 
		{
			FiveCards [numberSprite] = GenerateOneCard ();
		}
		Card.normalSprite2D = CardFront [FiveCards [numberSprite]];
		return numberSprite;
	}

	public void ClickPlayerCard ()
	{
		SelectCardSprite.SetActive (false);
		UIButton card = UIButton.current;
		int cardId = OpenCard (card);
		EnablePlayerCards (false);
		ShowGamerlabel (card, true);
		CheckWin (cardId);
		UIButton[] allcards = AllCardButtons.GetComponentsInChildren<UIButton> ();
		int i = 1;
		CardsOpening = true;
		foreach (UIButton btCard in allcards)
			StartCoroutine (DelayOpen ( 0.31f + i++ / 3.5f, btCard));
	}

	IEnumerator DelayOpen (float dTime, UIButton button)
	{
		yield return new WaitForSeconds (dTime);
		if (CardsOpening)
			OpenCard (button);
	}

	public void ClickBackToGame ()
	{
		Application.LoadLevel ("Game3");
		SlotMemory.memory.winCredits = 0;
	}

	public void ClickGetWinOut ()
	{
		SlotMemory.memory.credits += SlotMemory.memory.winCredits;
		SlotMemory.memory.winCredits = 0;
		Application.LoadLevel ("Game3");
	}

	public void ClickStartDoubleUpGame ()
	{

		Start ();
	}

	void DealerWin ()
	{
		SlotMemory.memory.winCredits = 0;
		InitializeLabels ();
		EnablePlayerCards (false);
		ExitButton.SetActive (true);
		GameOverSprite.SetActive (true);
		AdMob.ShowSplashAd ();
	}

	void PlayerWin (bool DoubleUp)
	{
		if (DoubleUp) 
		{
			doubleUpSound.Play();
			SlotMemory.memory.winCredits = SlotMemory.memory.winCredits * 2;
			DoubleUpButton.SetActive (true);
			ContinueSprite.SetActive (true);
		}
		InitializeLabels ();
		GetWinButton.SetActive (true);
	}
}
