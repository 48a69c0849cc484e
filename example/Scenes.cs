// The host's part: the scenes and prefabs the Unity editor would hold, built on the engine stand-in.
// Build index 1 is the menu, level N is build index N + 1, and "Z_fin" comes after the last level.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using static Build;

public static class Scenes
{
	public static readonly string[] ColourNames = { "White", "Red", "Orange", "Yellow", "Green", "Blue", "Dark blue", "Purple", "Brown", "Black" };
	static List<Dictionary<string, string>> levels;
	static GameObject boardPrefab, sceneryPrefab, gemPrefab, canvasPrefab, cometPrefab, indicatorPrefab, helpHolderPrefab;

	/// <summary>Starts the game: the GameControl object, then the menu.</summary>
	public static void Start(string levelsFile, string saveFolder, bool compit)
	{
		Engine.Reset();
		Application.persistentDataPath = saveFolder;
		levels = ReadLevels(levelsFile);
		Engine.Building(MakePrefabs);
		Engine.AddScene(1, "Menu", Menu);
		for (int i = 0; i < levels.Count; i++)
		{
			int n = i + 1;
			Engine.AddScene(n + 1, "Level " + n, () => Level(n));
		}
		Engine.AddScene(levels.Count + 2, "Z_fin", Fin);

		Engine.Building(() =>
		{
			GameObject control = Obj("GameControl", null, typeof(GameControl), typeof(LevelMap));
			foreach (Dictionary<string, string> l in levels) control.GetComponent<LevelMap>().levelTypes.Add(l["type"]);
			GameControl gc = control.GetComponent<GameControl>();
			gc.isCompit = compit;
			gc.SKU = new[] { "gold_100", "no_ads" };
			gc.skuGold = new[] { 100, 0 };
			gc.skuNoAds = "no_ads";
			// The music survives every load; built once, as only the first scene holds it.
			GameObject music = Obj("Music", null, typeof(AudioSource), typeof(DontDestroy), typeof(ChangeMusic));
			music.GetComponent<ChangeMusic>().level2Music = Clip("Level2Music", 60f);
		});
		Engine.Load(1);
		Engine.Frame();
	}

	static List<Dictionary<string, string>> ReadLevels(string file)
	{
		List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
		foreach (string line in File.ReadAllLines(file))
		{
			if (line.Trim() == "" || line.StartsWith("#")) continue;
			Dictionary<string, string> l = new Dictionary<string, string>();
			foreach (string part in line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
			{
				int eq = part.IndexOf('=');
				string key = part.Substring(0, eq);
				l[key] = key == "kind" ? part.Substring(eq + 1) : part.Substring(eq + 1).Replace('_', ' ');
			}
			list.Add(l);
		}
		return list;
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	static string Get(Dictionary<string, string> l, string key, string otherwise) { return l.TryGetValue(key, out string v) ? v : otherwise; }

	// ---------------- Prefabs and assets ----------------

	static void MakePrefabs()
	{
		foreach (string c in ColourNames) Engine.AddAsset("Sounds/GemVoices " + c, Clip("GemVoices " + c));

		GameObject bottom = Obj("Bottom", null, typeof(BottomHolder));
		GameObject border = Obj("Border", bottom, typeof(BoxCollider), typeof(DownBorder));
		border.transform.position = new Vector3(0, -3, 0);
		border.GetComponent<BoxCollider>().size = new Vector3(20, 1, 2);
		bottom.GetComponent<BottomHolder>().Borders = new[] { border };
		Engine.AddAsset("Bottoms/Bottom", Engine.Prefab(bottom));

		Engine.AddAsset("Prefabs/BackCube", Engine.Prefab(Obj("BackCube", null, typeof(MeshRenderer))));
		foreach (string p in new[] { "CometRedHorizontal", "CometRedPurple", "CometWhiteHorizontal", "CometRedPurple2", "CometBlackHorizontal",
			"CometYellowHorizontal", "CometBlueDown", "CometBlueRight", "CometBlueLeft", "CometBlueUp", "CometOrangeRight1",
			"CometOrangeRight6", "CometOrangeUp", "CometBlueGreenHorizontal", "CometBluePurple" })
			Engine.AddAsset("Particles/" + p, Engine.Prefab(Obj(p, null, typeof(ParticleSystem), typeof(MeshRenderer))));

		indicatorPrefab = Obj("ComboIndicator", null, typeof(MeshRenderer), typeof(ComboIndicator));
		ComboIndicator ci = indicatorPrefab.GetComponent<ComboIndicator>();
		ci.innerLight = Inactive(Obj("InnerLight", indicatorPrefab, typeof(ParticleSystem)));
		ci.splash = Inactive(Obj("Splash", indicatorPrefab, typeof(ParticleSystem), typeof(AutoStopAnim)));
		Anim(ci.splash, "Splash", "Splash", 1f, Events("Stop"));
		Engine.Prefab(indicatorPrefab);

		gemPrefab = Obj("Gem", null, typeof(MeshRenderer), typeof(Rigidbody), typeof(BoxCollider), typeof(AudioSource), typeof(Gem));
		gemPrefab.tag = "Gem";
		Gem gem = gemPrefab.GetComponent<Gem>();
		gem.Selector = Inactive(Obj("Selector", gemPrefab, typeof(ParticleSystem)));
		gem.Sphere = Obj("Sphere", gemPrefab, typeof(MeshRenderer), typeof(MoveZ));
		gem.Sphere.GetComponent<MoveZ>().track = 3f;
		gem.FillerHolder = Obj("FillerHolder", gemPrefab);
		gem.holeMaterial = new PhysicMaterial { name = "Hole" };
		gem.skinwidth = new List<float> { 1f };
		foreach (Vector3 d in new[] { new Vector3(1, 0, 0), new Vector3(-1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, -1, 0) })
		{
			GameObject feeler = Obj("Feeler", gem.FillerHolder, typeof(BoxCollider), typeof(Feelerscript));
			feeler.transform.localPosition = d * 0.9f;
			feeler.GetComponent<BoxCollider>().isTrigger = true;
			feeler.GetComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);
			feeler.GetComponent<Feelerscript>().owner = gem;
		}
		Engine.Prefab(gemPrefab);

		helpHolderPrefab = Obj("HelpHolder", null, typeof(HelpHolder));
		GameObject[] helpers = new GameObject[4];
		for (int i = 0; i < 4; i++) helpers[i] = Inactive(Obj("Helper" + i, helpHolderPrefab, typeof(ParticleSystem), typeof(MeshRenderer), typeof(ScaleComet)));
		helpHolderPrefab.GetComponent<HelpHolder>().helpers = helpers;
		Engine.Prefab(helpHolderPrefab);

		boardPrefab = Obj("Board", null, typeof(AudioSource), typeof(Board));
		Board board = boardPrefab.GetComponent<Board>();
		board.yShift = -2;
		board.failSound = Clip("Fail", 1f);
		board.selectSound = Clip("Select");
		board.victorySound = Clip("Victory");
		board.levelCompleteSound = Clip("LevelComplete", 1f);
		board.fallSound = Clip("Fall");
		board.helpHolderPrefab = helpHolderPrefab;
		board.backboard = Obj("BackBoard", boardPrefab, typeof(MeshRenderer), typeof(MoveZ));
		board.backboard.transform.position = new Vector3(0, 0, 1);
		// The restart button sits on the board, which is where it can reach the board.
		Button("RestartButton", boardPrefab, board, "RestartLevel");
		Engine.Prefab(boardPrefab);

		sceneryPrefab = Engine.Prefab(Obj("Scenery", null, typeof(MeshRenderer), typeof(SetUpScenery)));
		// The comet's blink hints for the modes without a particle: a text and an indicator.
		cometPrefab = Obj("HintComet", null, typeof(Comet));
		Comet comet = cometPrefab.GetComponent<Comet>();
		comet.UIHintOn = Label("HintText", cometPrefab, "Tips");
		comet.UIHintOn.AddComponent<ShowHintoOnMe>();
		comet.GraphHintOn = Obj("HintIndicator", cometPrefab, typeof(MeshRenderer), typeof(ComboIndicator));
		ComboIndicator hint = comet.GraphHintOn.GetComponent<ComboIndicator>();
		hint.innerLight = Inactive(Obj("HintLight", comet.GraphHintOn, typeof(ParticleSystem)));
		hint.splash = Inactive(Obj("HintSplash", comet.GraphHintOn, typeof(ParticleSystem)));
		Engine.Prefab(cometPrefab);
		canvasPrefab = Engine.Prefab(Canvas(false));
	}

	// ---------------- The canvas ----------------

	static GameObject[] guis, portrait;

	static GameObject Element(UInames n, GameObject g) { guis[(int)n] = g; return g; }

	/// <summary>The game's GUI: the level canvas, or the menu's when menu is set.</summary>
	static GameObject Canvas(bool menu)
	{
		int count = Enum.GetValues(typeof(UInames)).Length;
		guis = new GameObject[count];
		portrait = new GameObject[count];
		List<GameObject> translate = new List<GameObject>();

		GameObject canvas = Ui("Canvas", null, typeof(SwitchGui), typeof(GUIElementSwitch), typeof(AudioSource), typeof(PlayClick), typeof(AllCanvasTexts));
		canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
		SwitchGui sg = canvas.GetComponent<SwitchGui>();
		PlayClick pc = canvas.GetComponent<PlayClick>();
		pc.ClickSound = Clip("Click"); pc.NoClickSound = Clip("NoClick"); pc.goldFall = Clip("GoldFall");
		sg.source = Obj("CoinSound", canvas, typeof(AudioSource)).GetComponent<AudioSource>();
		sg.coinclip = Clip("Coin");
		sg.LevelPanelOnBoard = menu;

		// Status line with its blinking hints.
		sg.status = Label("Status", canvas, "");
		HintPosition hp = sg.status.AddComponent<HintPosition>();
		hp.colorOn = Color.white; hp.colorOff = new Color(0.6f, 0.6f, 0.6f); hp.autostoploops = 6;
		hp.fixedText = menu ? 86 : 0;
		Label("DebugText", canvas, "").AddComponent<DebugGUI>();
		GameObject rate = Label("RateUs", canvas, "Rate us", menu ? null : translate);
		rate.AddComponent<PlatformSelector>();

		// Gold: amount, the more-gold dialog and the gold-got window.
		Label("GoldAmount", canvas, "").AddComponent<UserGold>();
		GameObject goldPanel = Element(UInames.Gold, Inactive(Ui("GoldPanel", canvas, typeof(MoreGold), typeof(AddGold), typeof(DoNothing))));
		Button("GoldButton", canvas, goldPanel, "SetActive", true);
		GameObject goldDialog = Inactive(Ui("GoldDialog", goldPanel));
		goldPanel.GetComponent<MoreGold>().goldDialog = goldDialog;
		Label("GoldCaption", goldPanel, "Not enough gold", translate);
		Button("MoreGoldButton", goldPanel, goldPanel.GetComponent<MoreGold>(), "ActivateGoldDialog", true);
		Button("FreeGold", goldDialog, goldPanel.GetComponent<AddGold>(), "Add", 10);
		Button("Gift", goldDialog, goldPanel.GetComponent<DoNothing>(), "Gift");
		GameObject buyGold = Button("BuyGold", goldDialog, null, null);
		Buy buy = buyGold.AddComponent<Buy>();
		buy.skuId = 0;
		buy.text = Label("BuyGoldText", buyGold, "");
		Wire(buyGold, buy, "Purchase");
		Button("CloseGold", goldDialog, goldPanel.GetComponent<MoreGold>(), "ActivateGoldDialog", false);
		GameObject closeGoldPanel = Button("CloseGoldPanel", goldPanel, null, null);
		Wire(closeGoldPanel, closeGoldPanel.AddComponent<Shut>(), "ShutIt");
		closeGoldPanel.GetComponent<Shut>().window = goldPanel;
		sg.goldGotWindow = Inactive(Ui("GoldGot", canvas, typeof(Shut)));
		sg.goldGotWindow.GetComponent<Shut>().window = sg.goldGotWindow;
		Label("GoldGotCaption", sg.goldGotWindow, "You got gold", translate);
		sg.goldGotAmount = Label("GoldGotAmount", sg.goldGotWindow, "");
		Button("GoldGotOk", sg.goldGotWindow, sg.goldGotWindow.GetComponent<Shut>(), "ShutIt");

		// Loading screen.
		sg.loadingImage = Inactive(Ui("Loading", canvas, typeof(Image)));
		sg.loadingColor = Ui("LoadingColor", sg.loadingImage, typeof(Image));
		sg.loadingText = Label("LoadingText", sg.loadingImage, "");
		sg.loadingBar = Ui("LoadingBar", sg.loadingImage, typeof(Slider)).GetComponent<Slider>();

		// The shop; SwitchGui hides it at start.
		GameObject shop = Element(UInames.ShopPanel, Ui("Shop Panel", canvas, typeof(GridLayoutGroup), typeof(BuyClick), typeof(ShopPanel)));
		shop.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 300);
		shop.GetComponent<BuyClick>().status = sg.status;
		// SwitchGui.Start hides "ShopPortrait"; it is no twin of the shop, so the one shop serves both layouts.
		Ui("ShopPortrait", canvas);
		Button("BackFromShop", shop, sg, "Switch", false);
		Button("RestorePurchases", shop, sg, "RestorePurchases");
		GameObject[] prices = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject item = Ui("Item" + i, shop, typeof(Image), typeof(Button), typeof(ItemPurchased), typeof(DisableMe));
			sg.buybuttons.Add(item);
			sg.purchases.Add(item);
			GameObject caption = Label("ItemText" + i, item, i == 0 ? "100 gold" : "No ads", translate);
			prices[i] = Label("ItemPrice" + i, item, "");
			PriceFromStore pf = prices[i].AddComponent<PriceFromStore>();
			pf.skuId = i;
			ItemPurchased ip = item.GetComponent<ItemPurchased>();
			Set(ip, "SKU", i == 0 ? "gold_100" : "no_ads");
			ip.buybutton = item; ip.colorOff = new Color(0.5f, 0.5f, 0.5f); ip.texts.Add(caption);
			DisableMe dm = item.GetComponent<DisableMe>();
			dm.buybutton = item; dm.colorOff = ip.colorOff; dm.texts.Add(caption);
			if (menu)
			{
				Buy b = item.AddComponent<Buy>();
				b.skuId = i; b.text = Label("BuyText" + i, item, "");
				Wire(item, b, "Purchase");
			}
			else
			{
				BuyButton bb = item.AddComponent<BuyButton>();
				bb.cubebuttonprefab = Engine.Prefab(Obj("Cube" + i, null, typeof(MeshRenderer), typeof(MoveZ)));
				bb.color = i == 0 ? "Yellow" : "Blue";
				bb.xpos = i; bb.gridWidth = 2; bb.gridHeight = 1;
				shop.GetComponent<ShopPanel>().buttons.Add(bb);
				Wire(item, shop.GetComponent<BuyClick>(), "BuyItem", i);
			}
		}
		sg.prices = prices;
		sg.shopGui = new[] { UInames.ShopPanel };

		if (menu) MenuGui(canvas, sg, translate); else LevelGui(canvas, sg, translate);

		GUIElementSwitch es = canvas.GetComponent<GUIElementSwitch>();
		es.GUIs = new List<GameObject>(guis);
		es.portretGUIs = new List<GameObject>(portrait);
		canvas.GetComponent<AllCanvasTexts>().toTranslate = translate;
		if (menu)
		{
			EnglishToRussian er = canvas.AddComponent<EnglishToRussian>();
			er.isRussian = Application.systemLanguage == SystemLanguage.Russian;
			er.toTranslate = new List<GameObject> { rate };
		}
		// Every button also plays the click, as the editor wires it.
		foreach (Button b in canvas.GetComponentsInChildren<Button>()) b.onClick.AddPersistentListener(pc, "Play");
		return canvas;
	}

	static void LevelGui(GameObject canvas, SwitchGui sg, List<GameObject> translate)
	{
		// The start window, landscape and portrait.
		sg.startMessage = Element(UInames.StartMessage, StartWindow("StartMessage", canvas, true, translate));
		sg.portretMessage = portrait[(int)UInames.StartMessage] = StartWindow("StartMessagePortrait", canvas, false, translate);

		// The game GUI.
		GameObject landscape = Element(UInames.LandscapePanel, Inactive(Ui("LandscapePanel", canvas, typeof(GuiPanel), typeof(ScaleImageToSceen), typeof(ThrowChlids))));
		GameObject portraitPanel = portrait[(int)UInames.LandscapePanel] = Inactive(Ui("PortraitPanel", canvas, typeof(ThrowChlids)));
		landscape.GetComponent<ThrowChlids>().otherParent = portraitPanel;
		landscape.GetComponent<ThrowChlids>().isLandscape = true;
		portraitPanel.GetComponent<ThrowChlids>().otherParent = landscape;
		portraitPanel.GetComponent<ThrowChlids>().changeOrder = true;
		Element(UInames.LevelName, Label("LevelName", landscape, "")).AddComponent<LevelName>();
		GameObject targetPanel = Element(UInames.TargetLeftPanel, Ui("TargetLeftPanel", landscape, typeof(Animator), typeof(AnimateUI), typeof(ScaleHeightToScreen)));
		Set(targetPanel.GetComponent<AnimateUI>(), "animator", Anim(targetPanel, null, "AnimateUI", 0.5f, Events()));
		Element(UInames.TargetLeftUI, Label("TargetLeftUI", targetPanel, "")).AddComponent<ShowTargetLeft>();
		Ui("TargetSlider", targetPanel, typeof(Slider), typeof(TargetLeftSlider));
		Ui("TargetColor", targetPanel, typeof(Image), typeof(TargetColorGui));
		GameObject turnsImage = Element(UInames.TurnsImage, Ui("TurnsImage", landscape, typeof(Image), typeof(Animator), typeof(AnimateUI), typeof(TransfrofmImage)));
		Set(turnsImage.GetComponent<AnimateUI>(), "animator", Anim(turnsImage, null, "AnimateUI", 0.5f, Events(), "LastTurns", 0.5f, Events()));
		turnsImage.GetComponent<TransfrofmImage>().landscapeSprite = new Sprite { name = "TurnsLandscape" };
		turnsImage.GetComponent<TransfrofmImage>().portraitSprite = new Sprite { name = "TurnsPortrait" };
		GameObject turns = Element(UInames.TurnsLeftUI, Label("TurnsLeftUI", canvas, "", null));
		turns.AddComponent<ResizeTextToScreen>();
		Set(turns.AddComponent<TurnsLeftCount>(), "turnesLeftImage", turnsImage);
		turns.AddComponent<ShowHintoOnMe>();
		Label("CurrentMatch", landscape, "").AddComponent<CurrentMatchShow>();
		GameObject shopButton = Button("ShopButton", landscape, sg, "Switch", true);
		shopButton.AddComponent<ScaleUiToScreen>();
		GameObject menuButton = Button("MenuButton", landscape, null, null, null);
		ShowMenuPanel smp = menuButton.AddComponent<ShowMenuPanel>();
		smp.menupanel = UInames.MenuPanel;
		Wire(menuButton, smp, "Toggle");

		GameObject down = Element(UInames.DownPanel, Inactive(Ui("DownPanel", canvas, typeof(LayoutElement), typeof(ScaleLayoutToScreen))));
		down.GetComponent<LayoutElement>().preferredWidth = 400; down.GetComponent<LayoutElement>().preferredHeight = 80;
		GameObject dialogs = Ui("BuyDialog", canvas, typeof(BuyDialog), typeof(HelpButton));
		BuyDialog bd = dialogs.GetComponent<BuyDialog>();
		HelpButton hb = dialogs.GetComponent<HelpButton>();
		hb.nobutton = Label("NoHelp", down, "", null);
		hb.plusmoves = Inactive(Button("PlusMoveButton", down, bd, "ShowPlusMove"));
		hb.showturn = Inactive(Button("ShowTurnButton", down, bd, "ShowHelpTurn"));
		hb.compitbutton = Button("CompitButton", down, bd, "ShowCompit");
		hb.closebutton = Button("StopCompitButton", down, bd, "ShowStopCompit");
		hb.restartbutton = Label("Restart", down, "Restart", translate);
		bd.plusMovessprite = new Sprite { name = "PlusMove" };
		bd.helpTurnsprite = new Sprite { name = "HelpTurn" };
		bd.dialogWindow = Inactive(Ui("BuyWindow", dialogs));
		bd.itemImage = Ui("ItemImage", bd.dialogWindow, typeof(Image));
		bd.price = Label("Price", bd.dialogWindow, "");
		bd.additionalText = Label("ItemText", bd.dialogWindow, "");
		Button("BuyOk", bd.dialogWindow, bd, "PlusMoveOk");
		Button("BuyCancel", bd.dialogWindow, bd, "Hide");
		bd.compitWindow = Inactive(Ui("CompitWindow", dialogs));
		bd.compitPrice = Label("CompitPrice", bd.compitWindow, "");
		Button("CompitOk", bd.compitWindow, bd, "CompitOk");
		Button("CompitCancel", bd.compitWindow, bd, "Hide");
		bd.stopCompitWindow = Inactive(Ui("StopCompitWindow", dialogs));
		Button("StopCompitOk", bd.stopCompitWindow, bd, "StopCompitOk");
		Button("StopCompitCancel", bd.stopCompitWindow, bd, "Hide");

		// Tutorial hints and the rest of the switched elements.
		Element(UInames.TargetLeftHint, Inactive(Label("TargetLeftHint", canvas, "Collect these", translate)));
		Element(UInames.TurnsLeftHint, Inactive(Label("TurnsLeftHint", canvas, "Turns left", translate)));
		Element(UInames.GoldHint, Inactive(Label("GoldHint", canvas, "Your gold", translate)));
		Element(UInames.HelpHint, Inactive(Label("HelpHint", canvas, "Buy help here", translate)));
		Element(UInames.GoldIcon, Inactive(Ui("GoldIcon", canvas, typeof(Image), typeof(ScaleImageToSceen))));
		portrait[(int)UInames.GoldIcon] = Inactive(Ui("GoldIconPortrait", canvas, typeof(Image)));
		GameObject more = Element(UInames.MoreGold, Inactive(Button("MoreGold", canvas, null, null)));
		Wire(more, guis[(int)UInames.Gold], "SetActive", true);
		portrait[(int)UInames.MoreGold] = Inactive(Button("MoreGoldPortrait", canvas, guis[(int)UInames.Gold], "SetActive", true));
		Element(UInames.ArrowAnimToLeft, Inactive(Ui("ArrowAnimToLeft", canvas, typeof(Image))));
		Element(UInames.TipsCaption, Inactive(Label("TipsCaption", canvas, "Tips", translate)));
		GameObject menuPanel = Element(UInames.MenuPanel, Inactive(Ui("MenuPanel", canvas, typeof(GoToMenu))));
		GoToMenu gtm = menuPanel.GetComponent<GoToMenu>();
		gtm.loadingImage = sg.loadingImage;
		gtm.loadingBar = sg.loadingBar;
		GameObject back = Element(UInames.BackButton, Button("BackButton", menuPanel, gtm, "LoadMenu"));
		Anim(back, null, "Click", 0.3f, Events("FullClicked"));
		back.AddComponent<TextClick>();
		Wire(back, back.GetComponent<Animator>(), "Play", "Click");
		Button("RandomLevel", menuPanel, sg, "LoadRandomLevel");
		Ui("AdBanner", canvas, typeof(Image), typeof(AdSShow));
		GameObject chek = Ui("PortraitHints", canvas, typeof(ChekPortrait));
		chek.GetComponent<ChekPortrait>().Childs = new List<GameObject> { Inactive(Label("PortraitTip", chek, "Turn the phone for more room", translate)) };

		// The final window.
		GameObject final = Element(UInames.FinalWindow, Inactive(Ui("FinalWindow", canvas)));
		Label("Congratulation", final, "").AddComponent<CongratulationText>();
		GameObject tries = Ui("TriesAnim", final, typeof(Animator), typeof(AnimateLevelFinished));
		Set(tries.GetComponent<AnimateLevelFinished>(), "animator", Anim(tries, null));
		Obj("FinalBoard", final, typeof(MeshRenderer), typeof(FinalBoard)).GetComponent<FinalBoard>().colorindicators = new List<ComboIndicator>();
		Button("NextLevel", final, sg, "LoadNextLevel");
		Button("ToMenu", final, sg, "LoadMenu");
		sg.regularGui = new[] { UInames.LandscapePanel, UInames.DownPanel };
		sg.finalGui = new[] { UInames.FinalWindow };

		// The competition's end.
		sg.compitWindow = Inactive(Ui("CompitFinal", canvas));
		sg.compitCaptionWin = Label("CompitWin", sg.compitWindow, "You won!", translate);
		sg.compitCaptionFail = Label("CompitFail", sg.compitWindow, "You lost", translate);
		portraitPanel.GetComponent<ThrowChlids>().Childs = new List<GameObject>();
		landscape.GetComponent<ThrowChlids>().Childs = new List<GameObject> { guis[(int)UInames.LevelName], targetPanel, turnsImage, shopButton, menuButton };
	}

	static GameObject StartWindow(string name, GameObject canvas, bool landscape, List<GameObject> translate)
	{
		GameObject w = Ui(name, canvas, typeof(Animator), typeof(StartMessage), typeof(Button));
		w.GetComponent<RectTransform>().sizeDelta = new Vector2(500, 300);
		StartMessage sm = w.GetComponent<StartMessage>();
		sm.isLandscape = landscape;
		sm.deltamin = 5;
		Set(sm, "animator", Anim(w, null, "Window non", 0f, Events(), "Window open", 0.5f, Events("ActivateLabel"), "Shut", 0.5f, Events("DeactivateLabel", "Deactivate")));
		Wire(w, sm, "ClickShut");
		sm.label = Inactive(Ui("Label", w));
		Label("Caption", sm.label, "").AddComponent<LevelName>();
		Label("Target", sm.label, "").AddComponent<ShowTaregtNumberOnce>();
		sm.hint = Inactive(Label("Hint", w, ""));
		sm.hint.AddComponent<Tutorial>();
		sm.helpIgnored = Inactive(Label("HelpIgnored", w, "Try the shown move", translate));
		sm.levelFailed = Inactive(Label("LevelFailed", w, "Level failed", translate));
		if (!landscape)
		{
			sm.portraitPanel = Inactive(Ui("PortraitPanel" + name, canvas, typeof(ScaleImageToSceen)));
			sm.portraitPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(300, 100);
			sm.portraitPanel.GetComponent<ScaleImageToSceen>().keepSizePortrait = true;
		}
		return w;
	}

	static void MenuGui(GameObject canvas, SwitchGui sg, List<GameObject> translate)
	{
		MainMenu mm = canvas.AddComponent<MainMenu>();
		ClickToLoadAsync cl = canvas.AddComponent<ClickToLoadAsync>();
		cl.loadingBar = sg.loadingBar;
		cl.loadingImage = sg.loadingImage;
		LevelButtonHint lbh = canvas.AddComponent<LevelButtonHint>();
		lbh.buttonhint = Label("LevelHint", canvas, "").GetComponent<Text>();

		GameObject map = Element(UInames.LandscapePanel, Ui("Map", canvas));
		GameObject panel = Ui("LevelPanel", map, typeof(GridLayoutGroup), typeof(LevelGrid), typeof(AdjustCellSize));
		LevelGrid grid = panel.GetComponent<LevelGrid>();
		grid.pageSize = 3;
		panel.GetComponent<AdjustCellSize>().numx = 3;
		panel.GetComponent<AdjustCellSize>().numy = 1;
		mm.grid = grid;
		grid.previousArrow = Button("PreviousPage", map, mm, "MoveLevels", -1);
		grid.nextArrow = Button("NextPage", map, mm, "MoveLevels", 1);
		for (int i = 0; i < grid.pageSize; i++)
		{
			GameObject slot = Ui("Slot" + i, panel, typeof(LevelButton));
			LevelButton lb = slot.GetComponent<LevelButton>();
			lb.number = i;
			lb.buttonholder = Ui("Holder" + i, slot);
			lb.button = Button("Level" + i, lb.buttonholder, lb, "LoadLevel");
			Anim(lb.button, null);
			lb.button.AddComponent<MeshRenderer>();
			ComboIndicator ci = lb.button.AddComponent<ComboIndicator>();
			ci.innerLight = Inactive(Obj("InnerLight" + i, lb.button, typeof(ParticleSystem)));
			ci.splash = Inactive(Obj("Splash" + i, lb.button, typeof(ParticleSystem)));
			lb.text = Label("LevelNumber" + i, lb.button, "");
			lb.info = Ui("Info" + i, lb.button, typeof(Image));
			lb.lockbutton = Button("Lock" + i, lb.buttonholder, lb, "UnLockMe");
			lb.completeAnim = Ui("Complete" + i, slot, typeof(Animator));
			Anim(lb.completeAnim, null, "LevelFinished_idle", 0f, Events());
			lb.previousConnector = Ui("PreviousOn" + i, slot); lb.previousBlack = Ui("PreviousLocked" + i, slot); lb.previousNon = Ui("PreviousNone" + i, slot);
			lb.nextConnector = Ui("NextOn" + i, slot); lb.nextBlack = Ui("NextLocked" + i, slot); lb.nextNon = Ui("NextNone" + i, slot);
		}
		Button("PlayButton", map, cl, "ClickAsync", 2);
		Button("ShopButton", map, sg, "Switch", true);
		Button("ResetButton", map, sg, "ResetGame");
		Label("MapCaption", map, "Choose a level", translate);
		sg.regularGui = new[] { UInames.LandscapePanel };
		sg.startMessage = Label("Welcome", canvas, "Mix the colours!", translate);
		sg.portretMessage = Label("WelcomePortrait", canvas, "Mix the colours!", translate);
		sg.facebookbutton = Button("FacebookButton", canvas, sg, "LoginFB");
		sg.facebookGUI = Inactive(Ui("FacebookGUI", canvas));
		Ui("Avatar", sg.facebookGUI, typeof(Image), typeof(AvatarShow));
		sg.FBAvatar = sg.facebookGUI;
		sg.FBName = Label("FBName", sg.facebookGUI, "");
	}

	// ---------------- Scenes ----------------

	static void Menu()
	{
		GameObject cam = Obj("Main Camera", null, typeof(Camera), typeof(LadscapeToPortrait));
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		LadscapeToPortrait lp = cam.GetComponent<LadscapeToPortrait>();
		lp.theCamera = cam.GetComponent<Camera>();
		lp.landscapePos = cam.transform.position; lp.portraitPos = cam.transform.position;
		Obj("GemColors", null, typeof(GemColors)).GetComponent<GemColors>().colors = GemColorList();
		Obj("ReadDictionary", null, typeof(ReadDictionary));
		GameObject scenery = Obj("Scenery", null, typeof(MeshRenderer), typeof(SetUpScenery));
		GameObject back = Obj("BackBoard", null, typeof(MeshRenderer), typeof(BackBoardMainMenu), typeof(MoveZ));
		back.GetComponent<BackBoardMainMenu>().scenery = scenery;
		back.transform.position = new Vector3(0, 0, 1);
		GameObject canvas = Canvas(true);
		canvas.GetComponent<SwitchGui>().strangers.Add(back);
	}

	static List<Color> GemColorList()
	{
		return new List<Color> { new Color(1, 1, 1), new Color(1, 0, 0), new Color(1, 0.5f, 0), new Color(1, 1, 0), new Color(0, 1, 0),
			new Color(0, 0.7f, 1), new Color(0, 0, 0.6f), new Color(0.6f, 0, 0.8f), new Color(0, 0, 0) };
	}

	static void Level(int n)
	{
		Dictionary<string, string> l = levels[n - 1];
		LevelSettings s = Obj("LevelSettings", null, typeof(LevelSettings)).GetComponent<LevelSettings>();
		string[] size = l["size"].Split('x');
		s.GridWidth = int.Parse(size[0]);
		s.GridHeight = int.Parse(size[1]);
		s.MaxGem = int.Parse(Get(l, "maxgem", (s.GridWidth * s.GridHeight * 3).ToString()));
		s.Turns = int.Parse(l["turns"]);
		string[] target = l["target"].Split(':');
		s.TargetNumber = int.Parse(target[0]);
		s.TargetColor = target[1];
		s.isCombo = Get(l, "combo", "0") == "1";
		s.CometType = int.Parse(Get(l, "comet", "-1"));
		s.HintIndex = int.Parse(Get(l, "hint", "-1"));
		s.leveltype = Get(l, "kind", "Classic");
		s.BottomType = Get(l, "bottom", "Bottom");
		s.GemProbability = Array.ConvertAll(l["prob"].Split(','), F);
		s.moves = Array.ConvertAll(Get(l, "moves", "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries), m =>
		{
			string[] p = m.Split(':');
			return new Vector3(F(p[0]), F(p[1]), F(p[2]));
		});
		string[] rows = l["lines"].Split('/');
		s.Lines = new int[s.GridWidth, s.GridHeight];
		for (int y = 0; y < s.GridHeight; y++)
		{
			string[] cells = rows[s.GridHeight - 1 - y].Split(',');
			for (int x = 0; x < s.GridWidth; x++) s.Lines[x, y] = int.Parse(cells[x]);
		}

		GameObject cam = Obj("Main Camera", null, typeof(Camera), typeof(LadscapeToPortrait), typeof(PhysicsRaycaster));
		cam.tag = "MainCamera";
		LadscapeToPortrait lp = cam.GetComponent<LadscapeToPortrait>();
		lp.theCamera = cam.GetComponent<Camera>();
		lp.landscapePos = new Vector3(0, 0, -10);
		lp.portraitPos = new Vector3(0, -1, -12);
		cam.transform.position = lp.landscapePos;
		Obj("GemColors", null, typeof(GemColors)).GetComponent<GemColors>().colors = GemColorList();
		Obj("ReadDictionary", null, typeof(ReadDictionary));
		GameObject combo = Obj("Combo", null, typeof(Combo));
		combo.transform.position = new Vector3(-6, 2, 0);
		combo.GetComponent<Combo>().IndicatorPrefab = indicatorPrefab;
		Loader loader = Obj("Loader", null, typeof(Loader)).GetComponent<Loader>();
		loader.BoardPrefab = boardPrefab;
		loader.SceneryPrefab = sceneryPrefab;
		loader.GemPrefab = gemPrefab;
		loader.CanvasPrefab = canvasPrefab;
		loader.CometPrefab = cometPrefab;
	}

	static void Fin()
	{
		GameObject cam = Obj("Main Camera", null, typeof(Camera));
		cam.tag = "MainCamera";
		GameObject canvas = Ui("Canvas", null);
		GameObject fin = Ui("Fin", canvas, typeof(AudioSource), typeof(Fin));
		Fin f = fin.GetComponent<Fin>();
		f.source = fin.GetComponent<AudioSource>();
		f.source.clip = Clip("Lamp");
		f.caption2 = Inactive(Label("Caption2", fin, "You have mixed every colour!"));
		f.titles = Inactive(Label("Titles", fin, "Thanks for playing"));
		f.stamp = Inactive(Ui("Stamp", canvas, typeof(AudioSource), typeof(FinStamp)));
		Anim(fin, "Fin", "Fin", 2f, Events("PlayLamp", "ActivateText", "MakeBold", "Load"));
		FinStamp st = f.stamp.GetComponent<FinStamp>();
		st.source = f.stamp.GetComponent<AudioSource>();
		st.source.clip = Clip("Stamp");
		st.button = Inactive(Button("StampButton", f.stamp, st, "LoadMenu"));
		Anim(f.stamp, "Stamp", "Stamp", 1f, Events("Play", "EnableLoad"));
	}
}
