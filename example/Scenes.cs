// The four scenes as the Unity editor would hold them: the objects, their components, the scripts'
// Inspector fields and what each button's click calls. Art is blank named placeholder sprites.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Each scene builder creates its objects afresh and wires them together; Engine.Frame runs the
/// builder for a pending level only after it has killed every object of the scene before.
/// </summary>
public static class Scenes
{
	/// <summary>The names of the PayData symbols, in their order.</summary>
	public static readonly string[] symbols = { "WD", "M1", "M2", "M3", "M4", "A", "K", "Q", "J", "C1", "C2" };
	/// <summary>
	/// The two arrays are used together as the engStrings and rusStrings of one LangSwitch, so
	/// entry i of one matches entry i of the other; Game3 and FreeSpinGame share them.
	/// </summary>
	static readonly string[] topEnglish = { "good luck", "win", "scatter pay", "free spins bonus" };
	static readonly string[] topRussian = { "УДАЧИ!", "Выплата по игре", "Скаттер выплата", "Бонус бесплатных спинов" };

	/// <summary>
	/// This must run before the first frame that loads a level, since Engine.Frame looks the name
	/// up with the dictionary indexer and an unknown name throws KeyNotFoundException.
	/// </summary>
	public static void Register()
	{
		Engine.scenes["Help"] = Help;
		Engine.scenes["Game3"] = Game3;
		Engine.scenes["FreeSpinGame"] = FreeSpinGame;
		Engine.scenes["DoubleUpGame"] = DoubleUpGame;
	}

	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		var o = new GameObject(name);
		if (parent != null) o.transform.parent = parent.transform;
		// An object made inactive here keeps its behaviours from Start and Update, since the
		// engine only runs behaviours whose object is active in the hierarchy.
		o.SetActive(active);
		return o;
	}

	/// <summary>
	/// Every component gets its own new object, named so that Program can find and print it.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null) where T : Component, new()
	{
		return Obj(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// These sprites carry only a name, which is all the printed screen shows of them.
	/// </summary>
	static Sprite[] Art(params string[] names) { return names.Select(n => new Sprite { name = n }).ToArray(); }

	static GameObject Picture(string name, GameObject parent = null, bool active = true)
	{
		var o = Obj(name, parent, active);
		o.AddComponent<UI2DSprite>().sprite2D = Art(name)[0];
		return o;
	}

	static AudioSource Sound(string name) { return Add<AudioSource>(name); }

	static TextMesh Text(string name, GameObject parent = null) { return Add<TextMesh>(name, parent); }

	/// <summary>
	/// Only the two string arrays are set; the label's text is left unset here.
	/// </summary>
	static UILabel Label(string name, string[] english, string[] russian, GameObject parent = null)
	{
		UILabel label = Add<UILabel>(name, parent);
		LangSwitch lang = label.gameObject.AddComponent<LangSwitch>();
		lang.engStrings = english;
		lang.rusStrings = russian;
		return label;
	}

	/// <summary>A button with its collider; a sprite also gives it a UI2DSprite that shows it.</summary>
	static UIButton Button(string name, Sprite sprite, params Action[] onClick)
	{
		GameObject o = Obj(name);
		// Program.Click only delivers a click to an object with an enabled BoxCollider, so a
		// button without one could never be pressed.
		o.AddComponent<BoxCollider>();
		// The UI2DSprite must exist before normalSprite2D is set below, because that setter copies
		// the sprite onto the UI2DSprite only if it finds one.
		if (sprite != null) o.AddComponent<UI2DSprite>();
		UIButton button = o.AddComponent<UIButton>();
		button.normalSprite2D = sprite;
		// The handlers run in this order on each click.
		button.onClick.AddRange(onClick);
		return button;
	}

	/// <summary>
	/// Makes the 1, 2, 5 and 10 bet buttons, each with its own pair of sprites.
	/// </summary>
	static void BetButtons(params Action[] onChange)
	{
		foreach (int bet in new[] { 1, 2, 5, 10 })
		{
			Sprite[] art = Art("betOff", "betOn");
			UIButton button = Button("Bet" + bet, art[0]);
			button.disabledSprite2D = art[0];
			button.pressedSprite2D = art[1];
			button.gameObject.tag = "RadioButton";
			UIToggle toggle = button.gameObject.AddComponent<UIToggle>();
			// Sharing group 1 makes the four toggles radio buttons. Clicking Bet5 while Bet2 is on
			// first sets Bet2 off, which runs Bet2's handlers with UIToggle.current set to Bet2,
			// and then runs Bet5's handlers with current set to Bet5.
			toggle.group = 1;
			toggle.onChange.AddRange(onChange);
			Add<UILabel>("BetLabel", button.gameObject).text = bet.ToString();
		}
	}

	/// <summary>The main camera, and a UI camera placed by UIViewport between two anchors.</summary>
	static void Cameras()
	{
		GameObject main = Obj("MainCamera");
		main.tag = "MainCamera";
		main.AddComponent<Camera>();
		GameObject ui = Obj("UICamera");
		ui.AddComponent<Camera>();
		UIViewport viewport = ui.AddComponent<UIViewport>();
		viewport.topLeft = Obj("TopLeft").transform;
		// With the bottom-right anchor below, the viewport spans 0.5 - (-1.5) = 2 units across and
		// 1 - (-0.5) = 1.5 units down.
		viewport.topLeft.position = new Vector3(-1.5f, 1f, 0f);
		viewport.bottomRight = Obj("BottomRight").transform;
		viewport.bottomRight.position = new Vector3(0.5f, -0.5f, 0f);
		ui.AddComponent<SetResolution>();
	}

	/// <summary>
	/// The reel cell prefab, kept under an inactive holder so that only its copies take part.
	/// </summary>
	public static GameObject TilePrefab(GameObject prefabs)
	{
		GameObject o = Obj("Tile", prefabs);
		Tile tile = o.AddComponent<Tile>();
		// The sprites follow the order of symbols, so SetTileType(0) shows "WD" and
		// SetTileType(10) shows "C2".
		tile.tileSprites = Art(symbols);
		tile.tileSprite = Add<UI2DSprite>("Symbol", o);
		tile.backGroundSprite = Add<UI2DSprite>("TileBackGround", o);
		// Program prints a tile in parentheses while its symbol sprite carries a shader, which
		// happens only when SetTileShader is given this dark shader.
		tile.darkShader = new Shader { name = "Dark" };
		// The frame starts off; Program reports a win as soon as any tile's frame becomes active.
		tile.choiceFrame = Picture("ChoiceFrame", o, false);
		tile.multiplierText = Text("Multiplier", o);
		tile.multiplierText.gameObject.SetActive(false);
		tile.animationWoman = Obj("AnimationWoman", o, false);
		return o;
	}

	static void Help()
	{
		Cameras();
		LobbyManager lobby = Add<LobbyManager>("LobbyManager");
		lobby.backGround = Add<UI2DSprite>("backGround");
		LangSwitchSprites pages = lobby.backGround.gameObject.AddComponent<LangSwitchSprites>();
		// The English pages and the help screens are one and the same array of three sprites.
		pages.engSprite = lobby.helpScreens = Art("help1", "help2", "help3");
		pages.rusSprite = Art("help1_ru", "help2_ru", "help3_ru");
		lobby.clickSound = Sound("clickSound");
		// With no sprite given, these buttons get no UI2DSprite and so are not listed among the
		// pictures.
		Button("BtnNext", null, lobby.NextHelp);
		Button("BtnPrev", null, lobby.PrevHelp);
		Button("BtnPlay", null, lobby.LoadGame3);
	}

	static void Game3()
	{
		Cameras();
		// The holder starts inactive, so the tile and coin prefabs under it take no part in the
		// frame loop.
		GameObject prefabs = Obj("Prefabs", null, false);
		SlotMachine slot = Add<SlotMachine>("SlotMachine");
		slot.cellItemPrefab = TilePrefab(prefabs);
		slot.spinSound = Sound("spinSound");
		slot.stopSound = Sound("stopSound");
		slot.cashSound = Sound("cashSound");
		slot.freeSpinStartSound = Sound("freeSpinStartSound");
		slot.wildSound = Sound("wildSound");
		slot.c1Sound = Sound("c1Sound");
		slot.longRollSound = Sound("longRollSound");
		slot.buttonClickSound = Sound("buttonClickSound");
		// Range(1, 5) gives the numbers 1 to 5, so there are five hit sounds.
		slot.c2HitSounds = Enumerable.Range(1, 5).Select(i => Sound("c2HitSound" + i)).ToArray();
		slot.coinDrop = Add<CoinDrop>("CoinDrop");
		slot.coinDrop.coinPrefab = Picture("Coin", prefabs);
		// The prefab carries DelayDestroy so that every copy that CoinDrop.ShowMotion makes is
		// removed after its delay.
		slot.coinDrop.coinPrefab.AddComponent<DelayDestroy>();
		slot.volumeSprite = Art("volume0", "volume1", "volume2");
		slot.backGround = Picture("backGround");
		slot.backGroundShader = new Shader { name = "FreeSpinShader" };
		slot.goodLuckLabel = Label("goodLuckLabel", topEnglish, topRussian);
		slot.gameOverLabel = Label("gameOverLabel", new[] { "game over" }, new[] { "Игра окончена" });
		slot.moneyLabel = Text("moneyLabel");
		slot.betLabel = Text("betLabel");
		slot.winLabel = Text("winLabel");
		slot.doubleButton = Button("doubleButton", null, slot.StartDoubleUpGame).gameObject;
		slot.helpButton = Button("helpButton", null, slot.ShowHelp).gameObject;
		Button("BtnSpin", null, slot.DoSpin);
		// The autoLabel sits on a child of BtnAuto, and its two strings per language are "auto"
		// and "stop".
		Label("autoLabel", new[] { "auto", "stop" }, new[] { "Авто", "Стоп" }, Button("BtnAuto", null, slot.ToggleAuto).gameObject);
		// The button starts on the third volume sprite, "volume2".
		Button("BtnVolume", slot.volumeSprite[2], slot.SoundOnOFF);
		BetButtons(slot.ToggleRadioButtons, slot.BetToggleSound);
	}

	static void FreeSpinGame()
	{
		Cameras();
		GameObject prefabs = Obj("Prefabs", null, false);
		FreeSpinGame free = Add<FreeSpinGame>("FreeSpinGame");
		free.cellItemPrefab = TilePrefab(prefabs);
		// Because the group starts inactive, the multiplier text under it is hidden until the
		// group is turned on.
		free.multipleGroup = Obj("multipleGroup", null, false);
		free.multipleXtext = Text("multipleXtext", free.multipleGroup);
		free.adsLogo = Picture("adsLogo");
		free.splashTable = Obj("splashTable");
		free.congratulationSpriteSpins = Picture("congratulationSpriteSpins", free.splashTable);
		free.congratulationSpriteCredits = Picture("congratulationSpriteCredits", free.splashTable);
		free.congratulationNumber = Text("congratulationNumber", free.splashTable);
		free.stopSound = Sound("stopSound");
		free.cashSound = Sound("cashSound");
		free.FreeSpinStart = Sound("FreeSpinStart");
		free.WildSound = Sound("WildSound");
		free.C1Sound = Sound("C1Sound");
		free.BackGroundMusic = Sound("BackGroundMusic");
		free.C2HitSounds = Enumerable.Range(1, 5).Select(i => Sound("C2HitSound" + i)).ToArray();
		free.VolumeSprite = Art("volume0", "volume1", "volume2");
		free.GoodLuckLabel = Label("GoodLuckLabel", topEnglish, topRussian);
		free.GameOverLabel = Label("GameOverLabel", new[] { "game over" }, new[] { "Игра окончена" });
		free.winLabel = Text("winLabel");
		free.betLabel = Text("betLabel");
		free.moneyLabel = Text("moneyLabel");
		free.FreeSpinLeft = Text("FreeSpinLeft");
		// Unlike Game3, a bet change here only calls ToggleRadioButtons, with no click sound.
		BetButtons(free.ToggleRadioButtons);
	}

	static void DoubleUpGame()
	{
		Cameras();
		CardGame cards = Add<CardGame>("CardGame");
		// Four cards a rank, from 2 up to ace, then the two jokers.
		cards.CardFront = Art(Enumerable.Range(0, 52).Select(i => "23456789TJQKA"[i / 4] + "CDHS".Substring(i % 4, 1))
			.Concat(new[] { "Joker1", "Joker2" }).ToArray());
		cards.CardBack = Art("CardBack")[0];
		cards.DealerCard = Add<UI2DSprite>("DealerCard");
		cards.AllCardButtons = Obj("AllCardButtons");
		for (int i = 1; i <= 4; i++)
		{
			UIButton card = Button("CardButton" + i, cards.CardBack, cards.ClickPlayerCard);
			// Each card button is made at the root and then moved under AllCardButtons, at local x
			// positions 1 to 4.
			card.transform.parent = cards.AllCardButtons.transform;
			card.transform.localPosition = new Vector3(i, 0f, 0f);
		}
		cards.PlayerSprite = Picture("PlayerSprite");
		// These labels have no LangSwitch, so their text comes only from CardGame.
		cards.moneyLabel = Add<UILabel>("moneyLabel");
		cards.BetLabel = Add<UILabel>("BetLabel");
		cards.winLabel = Add<UILabel>("winLabel");
		cards.DoubleWinlabel = Add<UILabel>("DoubleWinlabel");
		cards.GetWinButton = Button("GetWinButton", null, cards.ClickGetWinOut).gameObject;
		cards.DoubleUpButton = Button("DoubleUpButton", null, cards.ClickStartDoubleUpGame).gameObject;
		cards.ExitButton = Button("ExitButton", null, cards.ClickBackToGame).gameObject;
		cards.ContinueSprite = Picture("ContinueSprite");
		cards.GameOverSprite = Picture("GameOverSprite");
		cards.SelectCardSprite = Picture("SelectCardSprite");
		cards.FlipSound = Sound("FlipSound");
		cards.doubleUpSound = Sound("doubleUpSound");
	}
}
