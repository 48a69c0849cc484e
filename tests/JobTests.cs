// One test for each job in DESIGN.md, played through the example's scenes.
using System.IO;
using System.Linq;
using Facebook.Unity;
using OnePF;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Xunit;
using static Play;

/// <summary>
/// Each test builds its own Play in a using declaration, which disposes it when the method ends.
/// Screen, Text, Find and Gem are static helpers of Play. Statics such as Control.gold are set and
/// read directly between steps.
/// </summary>
public class JobTests
{
	[Fact]
	public void LevelMap_ShowsStates_PagesAndLoadsASlotBehindTheLoadingScreen()
	{
		using Play p = new Play();
		// Progress is saved before Restart so that the rebuilt map reads it back. Level 1 with 2
		// tries shows as completed, level 2 in skipedLevels as skipped, and openedLevel 3 as open.
		Control.tries[1] = 2;
		Control.skipedLevels.Add(2);
		Control.openedLevel = 3;
		Control.Save();
		p.Restart();
		string map = Screen();
		Assert.Contains("Level0: level 1 (Yellow), completed in 2 tries", map);
		Assert.Contains("Level1: level 2 (Green), skipped", map);
		Assert.Contains("Level2: level 3 (Blue), open", map);
		// Map buttons count from zero on each page. Level0 is level 1 on the first page and level
		// 4 on the next, so a page holds three levels.
		p.Do("click NextPage");
		Assert.Contains("Level0: level 4 (Red), locked", Screen());
		p.Do("click PreviousPage", "click Level2");
		Assert.NotNull(Find("Loading"));
		p.Do("wait 3");
		Assert.Equal(4, Application.loadedLevel);
		// LoadLevel(1) goes back to the menu scene, and the wait lets it load before the second
		// page is used.
		Application.LoadLevel(1);
		p.Do("wait 1", "click NextPage", "click PlayButton");
		Assert.Equal(4, Control.menulevel);
		Assert.NotNull(Find("Loading"));
		p.Do("wait 1");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void Unlock_OpensTheNextLevelForGold_OrAsksForMoreKeys()
	{
		using Play p = new Play();
		// Gold starts at 100 (the Gold test reaches 110 by adding 10), so this unlock costs 20 and
		// leaves 80. The opened level is also recorded in skipedLevels.
		p.Do("click Lock1");
		Assert.Equal(80, Control.gold);
		Assert.Contains("Level1: level 2 (Green), open", Screen());
		Assert.Contains(1, Control.skipedLevels);
		// With only 10 gold the next lock is refused: gold stays at 10, level 3 stays closed and
		// Status asks for keys.
		Control.gold = 10;
		p.Do("click Lock2");
		Assert.Equal(10, Control.gold);
		Assert.False(Control.isLevelOpened(3));
		Assert.Equal("You need more keys!", Text("Status"));
	}

	[Fact]
	public void StartLevel_BuildsTheBoard_GemsRest_WindowOpensAndClosingWakesTheGame()
	{
		using Play p = new Play();
		// closeWindow: false keeps the start window up, so the state before play can be checked.
		p.Level(1, closeWindow: false);
		Assert.Equal(20, TheBoard.gems.Count);
		Assert.Equal("Yellow", Gem(0).color);
		Assert.Equal("Dark blue", Gem(15).color);
		Assert.All(TheBoard.gems, g => Assert.True(g.isStatic));
		Assert.Equal(-2, Gem(4).YCoord);
		Assert.Equal("Level 1", Text("Caption"));
		Assert.Equal("3 Orange", Text("Target"));
		// The raycaster stays off while the window is open, so presses cannot reach the gems;
		// closing the window switches it on.
		Assert.False(Camera.main.GetComponent<PhysicsRaycaster>().enabled);
		p.Do("click StartMessage", "wait 1");
		Assert.True(Camera.main.GetComponent<PhysicsRaycaster>().enabled);
		Assert.Null(Find("StartMessage"));
		Assert.Equal("5", Text("TurnsLeftUI"));
		Assert.Equal("3", Text("TargetLeftUI"));
	}

	[Fact]
	public void ColouringMove_MixesTheLine_ShowsTheMatchBeingBuilt_AndSpendsATurn()
	{
		using Play p = new Play();
		p.Level(1);
		// The drag is driven by hand here: enter and drag on the first gem, then enter each next
		// gem with a short wait, and finally release.
		Gem(0).GemEnter();
		Gem(0).GemDrag();
		p.Do("wait 0.05");
		foreach (int n in new[] { 1, 2, 3 }) { Gem(n).GemEnter(); p.Do("wait 0.05"); }
		// While the drag is held, CurrentMatch counts the three gems past the start.
		Assert.Equal("+3", Text("CurrentMatch"));
		Gem(0).GemUp();
		// The move costs one turn: 5 at the start, 4 after it. The "drag 5 6" command then takes
		// it to 3.
		Assert.Equal(4, TheBoard.turnsLeft);
		Assert.Equal("Orange", Gem(2).color);
		p.Do("drag 5 6");
		Assert.Equal("Dark blue", Gem(6).color);
		Assert.Equal(3, TheBoard.turnsLeft);
	}

	[Fact]
	public void Match_TakesTheGems_CountsTheTarget_DropsNewGems_AndLightsTheCombo()
	{
		using Play p = new Play();
		p.Level(1);
		// At 0.2 s the taken gems are still rotating. By 1 s the target of 3 Orange is met, so
		// TargetLeft is 0 and the slider stands at 3.
		p.Do("drag 0 3", "wait 0.2");
		Assert.True(Gem(1).isRotating);
		p.Do("wait 0.8");
		Assert.Equal(0, TheBoard.TargetLeft);
		Assert.Equal("0", Text("TargetLeftUI"));
		Assert.Equal(3f, Find("TargetSlider").GetComponent<Slider>().value);
		Assert.Equal(1, Find("Combo").GetComponent<Combo>().ComboCount);
		// Gems 1 to 3 are found at YCoord 1, while gems 6 to 8 stay at -2, the YCoord that gem 4
		// has on a freshly built level 1.
		Assert.All(new[] { 1, 2, 3 }, n => Assert.Equal(1, Gem(n).YCoord));
		Assert.All(new[] { 6, 7, 8 }, n => Assert.Equal(-2, Gem(n).YCoord));
	}

	[Fact]
	public void WhiteToWhite_TakesTheGemsBetween()
	{
		using Play p = new Play();
		p.Level(1);
		// Both ends are made White before the drag. The move still costs one turn (5 to 4), and
		// gem 4 keeps its YCoord of -2.
		Gem(0).ChangeColor("White");
		Gem(3).ChangeColor("White");
		p.Do("drag 0 3", "wait 2");
		Assert.Equal(4, TheBoard.turnsLeft);
		Assert.All(new[] { 0, 1, 2, 3 }, n => Assert.True(Gem(n).YCoord >= 0));
		Assert.Equal(-2, Gem(4).YCoord);
	}

	[Fact]
	public void Holes_TurnBlack_AndHoldTheGemsAboveWhileAGapIsOpen()
	{
		using Play p = new Play();
		p.Level(3);
		Assert.True(Gem(7).isHole);
		Assert.Equal("Black", Gem(7).color);
		p.Do("drag 0 3");
		bool held = false;
		// The moment gem 22 is held depends on fall timing, so the test polls every 0.05 s for up
		// to 60 steps (3 s) and stops as soon as the gem is frozen.
		for (int i = 0; i < 60 && !held; i++) { p.Do("wait 0.05"); held = Gem(22).isFrozen; }
		Assert.True(held);
		p.Do("wait 3");
		Assert.Equal(-1, Gem(7).YCoord);
		Assert.False(Gem(22).isFrozen);
		// Once the gap closes, the hole's column again holds 5 gems and gem 22 is free.
		Assert.Equal(5, TheBoard.gems.Count(g => g.XCoord == Gem(7).XCoord));
	}

	[Fact]
	public void Win_SavesProgress_ShowsTheFinalWindow_ThenAReplayGoesStraightOn()
	{
		using Play p = new Play();
		p.Level(1);
		// Four seconds cover the matching move and the win, so the final window is open and the
		// save has been written.
		p.Do("drag 0 3", "wait 4");
		Assert.NotNull(Find("FinalWindow"));
		Assert.Equal("Brilliant!", Text("Congratulation"));
		// The level was won on the first try, so the animator gets a tries value of 1.
		Assert.Equal(1, Find("TriesAnim").GetComponent<Animator>().GetInteger("tries"));
		Assert.Contains("tries\t1:1", File.ReadAllText(Path.Combine(p.save, "playerprefs.txt")));
		Assert.True(Control.isLevelOpened(2));
		// A second win of level 1 moves on by itself to scene index 3 within 6 s. This is the same
		// scene that NextLevel reaches in
		// Leaving_ToTheMenu_NextOrRandomLevel_AndResettingProgress.
		p.Level(1);
		p.Do("drag 0 3", "wait 6");
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void Lose_PlaysTheFailSound_SaysSo_CountsTheTry_AndReloads()
	{
		using Play p = new Play();
		p.Level(1);
		// Pressing RestartButton counts as a loss: the Fail clip plays and LevelFailed opens.
		// After 3 s the level reloads with its 5 turns back.
		p.Do("click RestartButton", "wait 1");
		Assert.Equal("Fail", TheBoard.source.clip.name);
		Assert.NotNull(Find("LevelFailed"));
		p.Do("wait 3");
		Assert.Equal(5, TheBoard.turnsLeft);
		Assert.Contains("fails\t1:1", File.ReadAllText(Path.Combine(p.save, "playerprefs.txt")));
	}

	[Fact]
	public void ExtraMove_ForGold_OrTheGoldPanel()
	{
		using Play p = new Play();
		p.Level(5);
		// Level 5 ends with 2 turns after one move plus one bought move, so it starts with 2. The
		// extra move costs 5 gold (100 to 95).
		p.Do("drag 0 1", "wait 1", "click PlusMoveButton", "click BuyOk");
		Assert.Equal(2, TheBoard.turnsLeft);
		Assert.Equal(95, Control.gold);
		// With no gold the purchase is refused: the move still spends a turn (2 to 1), and
		// GoldPanel opens instead.
		Control.gold = 0;
		p.Do("drag 4 5", "wait 1", "click PlusMoveButton", "click BuyOk");
		Assert.Equal(1, TheBoard.turnsLeft);
		Assert.NotNull(Find("GoldPanel"));
	}

	[Fact]
	public void Help_ShowsTheScriptedMove_AndADifferentMoveReopensTheWindow()
	{
		using Play p = new Play();
		p.Level(2);
		// The help costs 10 gold (100 to 90) and uses up the level's last help in
		// Control.helps[2].
		p.Do("wait 3", "click ShowTurnButton", "click BuyOk", "wait 0.5");
		Assert.Equal(90, Control.gold);
		Assert.Equal(0, Control.helps[2]);
		Assert.NotNull(Find("Helper0"));
		// The first helper sits on gem 0's x position.
		Assert.Equal(Gem(0).transform.position.x, Find("Helper0").transform.position.x);
		// A drag other than the shown move brings up HelpIgnored.
		p.Do("drag 4 7", "wait 1");
		Assert.NotNull(Find("HelpIgnored"));
	}

	[Fact]
	public void HintComet_ShowsOnItsGem_BlinksItsText_AndStopsItself()
	{
		using Play p = new Play();
		p.Level(4);
		GameObject comet = Find("ParticleComet");
		Assert.NotNull(comet);
		// On level 4 the comet appears over gem 27, and by 13 s its particle system has stopped.
		Assert.Equal(Gem(27).transform.position.x, comet.transform.position.x);
		p.Do("wait 13");
		Assert.False(comet.GetComponent<ParticleSystem>().isPlaying);
		p.Level(3);
		Color before = Find("TurnsLeftUI").GetComponent<Text>().color;
		p.Do("wait 1");
		Assert.NotEqual(before, Find("TurnsLeftUI").GetComponent<Text>().color);
		p.Level(1);
		bool[] lit = new bool[4];
		// The blink's phase at level start is not fixed, so HintLight is sampled four times, 0.8 s
		// apart, and both a lit and an unlit sample are required.
		for (int i = 0; i < lit.Length; i++) { lit[i] = Find("HintLight") != null; p.Do("wait 0.8"); }
		Assert.Contains(true, lit);
		Assert.Contains(false, lit);
	}

	[Fact]
	public void Competition_RestartsForGold_StopsWithTheFailWindow_AndWinsBackToTheMenu()
	{
		using Play p = new Play(compit: true);
		p.Level(1);
		Assert.Null(Find("Restart"));
		p.Do("click CompitButton", "click CompitOk", "wait 1");
		Assert.Equal(90, Control.gold);
		// Stopping the competition shows CompitFail and returns to the menu (scene 1) after 3 s. A
		// win shows CompitWin and also returns to the menu.
		p.Do("click StartMessage", "wait 1", "click StopCompitButton", "click StopCompitOk");
		Assert.NotNull(Find("CompitFail"));
		p.Do("wait 3");
		Assert.Equal(1, Application.loadedLevel);
		p.Level(1);
		p.Do("drag 0 3", "wait 2");
		Assert.NotNull(Find("CompitWin"));
		p.Do("wait 3");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void Shop_SlidesThePiecesAway_ShowsStorePrices_BuysAndGreysOwnedItems()
	{
		// StoreStandIn is static, so it is cleared before Play is built, and the product is added
		// before Restart so that startup sees it.
		StoreStandIn.Clear();
		using Play p = new Play();
		StoreStandIn.AddProduct("gold_100", "0.99", "USD");
		p.Restart();
		p.Level(1);
		p.Do("click GoldButton", "click MoreGoldButton");
		Assert.Equal("Buy 0.99USD", Text("BuyGoldText"));
		p.Do("click CloseGold", "click CloseGoldPanel");
		// The shop moves the gems' spheres along +z. The first reading is taken before the shop
		// opens, so the move and the later return can be compared.
		float z = Gem(0).Sphere.transform.position.z;
		p.Do("click ShopButton", "wait 0.1");
		Assert.True(Gem(0).Sphere.transform.position.z > z);
		p.Do("wait 2");
		Assert.NotNull(Find("Shop Panel"));
		Assert.NotNull(Find("Button Item1"));
		Assert.Equal("0.99USD", Text("ItemPrice0"));
		// Item1 has no store product, so its price shows "--".
		Assert.Equal("--", Text("ItemPrice1"));
		// purchasesSucceed is not yet set, so this purchase reports a failure.
		p.Do("click Item0");
		Assert.False(Find("Button Item0").GetComponent<MoveZ>().NotClicked);
		Assert.Equal("The purchase failed.", Text("Status"));
		StoreStandIn.purchasesSucceed = true;
		p.Do("click Item1");
		Assert.Equal("Thank you for your purchase!", Text("Status"));
		Assert.Equal("Buy 0.99USD", Text("ItemPrice0"));
		// Once bought, Item1's text turns grey.
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f), Find("ItemText1").GetComponent<Text>().color);
		// Two more Item0 purchases add 100 gold each: 100 becomes 300.
		p.Do("click Item0", "click Item0");
		Assert.Equal(300, Control.gold);
		p.Do("click BackFromShop", "wait 2");
		Assert.Null(Find("Shop Panel"));
		Assert.Equal(z, Gem(0).Sphere.transform.position.z);
		Assert.NotNull(Find("LandscapePanel"));
		// With the saved prefs deleted, Restart begins at 100 gold. Restoring brings back the
		// no_ads purchase and no extra gold.
		File.Delete(Path.Combine(p.save, "playerprefs.txt"));
		p.Restart();
		p.Do("click ShopButton", "wait 3", "click RestorePurchases", "wait 0.1");
		Assert.Equal("Thank you for your purchase!", Text("Status"));
		Assert.Contains("purchases\tno_ads", File.ReadAllText(Path.Combine(p.save, "playerprefs.txt")));
		Assert.Equal(100, Control.gold);
	}

	[Fact]
	public void Gold_AddsShowsAndCelebrates_AndTheMoreGoldDialogOpens()
	{
		using Play p = new Play();
		p.Do("click GoldButton", "click MoreGoldButton", "click FreeGold");
		Assert.Equal(110, Control.gold);
		Assert.Equal("10", Text("GoldGotAmount"));
		// GoldGotAmount shows the 10 at once, while GoldAmount shows 110 only after a short wait.
		p.Do("wait 0.1");
		Assert.Equal("110", Text("GoldAmount"));
		p.Do("click GoldGotOk", "click Gift", "click CloseGold", "click CloseGoldPanel");
		Assert.Null(Find("GoldGot"));
		Assert.Null(Find("GoldPanel"));
		Assert.Equal(110, Control.gold);
		// Unlocking spends gold, and the coin sound plays.
		p.Do("click Lock1");
		Assert.Equal("Coin", Find("CoinSound").GetComponent<AudioSource>().clip.name);
	}

	[Fact]
	public void Skins_LoadEverySkinnedObjectsMaterialFromTheSkinFolder()
	{
		using Play p = new Play();
		Control.changeskin(1);
		// Assert.Same requires the renderer to hold the very object that Resources.Load returns
		// for that path.
		Assert.Same(Resources.Load("Materials/Skin1/BackGround"), Find("BackBoard").GetComponent<Renderer>().material);
		Assert.Same(Resources.Load("Materials/Skin1/Scenery"), Find("Scenery").GetComponent<Renderer>().material);
		p.Level(1);
		Assert.Same(Resources.Load("Materials/Skin1/BackGround"), Find("BackCube").GetComponent<Renderer>().material);
		Assert.Same(Resources.Load("Materials/Skin1/Orange"), Find("BackCubeBorder").GetComponent<Renderer>().material);
		Control.changeskin(0);
		Assert.Same(Resources.Load("Materials/Skin0/BackGround"), TheBoard.backboard.GetComponent<Renderer>().material);
		Assert.Same(Resources.Load("Materials/Skin0/Scenery"), Find("Scenery").GetComponent<Renderer>().material);
	}

	[Fact]
	public void TurningThePhone_MovesTheCamera_AndRearrangesAndRescalesTheGui()
	{
		using Play p = new Play();
		// The screen is set to portrait before the level starts, so the portrait start window is
		// used and the landscape one is absent.
		p.Do("screen 720 1280");
		p.Level(1, closeWindow: false);
		Assert.NotNull(Find("StartMessagePortrait"));
		Assert.Null(Find("StartMessage"));
		p.Do("click StartMessagePortrait", "wait 1");
		Assert.Same(Find("PortraitPanel").transform, Find("LevelName").transform.parent);
		Assert.Equal("TurnsPortrait", Find("TurnsImage").GetComponent<Image>().sprite.name);
		Assert.Equal(26, Find("TurnsLeftUI").GetComponent<Text>().fontSize);
		Assert.NotNull(Find("MenuButton"));
		// The LayoutElement is taken now so its height can be checked across later rotations: 80
		// in landscape while the shop is open, 120 after leaving it.
		LayoutElement down = Find("DownPanel").GetComponent<LayoutElement>();
		p.Do("click ShopButton", "wait 3");
		Assert.NotNull(Find("Item1"));
		p.Do("screen 1920 1080", "wait 0.1");
		Assert.Equal(80f, down.preferredHeight);
		p.Do("screen 720 1280", "wait 0.1", "click BackFromShop", "wait 3");
		p.Do("screen 1920 1080", "wait 0.1");
		Assert.Equal(new Vector3(0, -2.65f, -10), Camera.main.transform.position);
		Assert.Same(Find("LandscapePanel").transform, Find("LevelName").transform.parent);
		Assert.Equal("TurnsLandscape", Find("TurnsImage").GetComponent<Image>().sprite.name);
		Assert.Equal(32, Find("TurnsLeftUI").GetComponent<Text>().fontSize);
		Assert.Equal(120f, down.preferredHeight);
		// A GUI object built at runtime with a RectTransform, a short delay and a portrait factor
		// of 2 tests the scaler on an object the scene did not contain.
		GameObject tip = new GameObject("Tip");
		RectTransform tipRect = tip.AddComponent<RectTransform>();
		tip.transform.parent = Find("Canvas").transform;
		ScaleImageToSceen tipScale = tip.AddComponent<ScaleImageToSceen>();
		tipScale.delay = 0.05f;
		tipScale.portraitfactor = 2;
		p.Do("screen 720 1280", "wait 0.1");
		Assert.Equal(new Vector3(1.11f, -2.95f, -11.2f), Camera.main.transform.position);
		Assert.NotNull(Find("PortraitTip"));
		Assert.Equal(new Vector2(50, 200), tipRect.sizeDelta);
		// On a 720x1280 screen, 360 is half the width.
		Assert.Equal(new Vector2(360, 540), GuiUtil.MiddleBottom(tipRect));
		Text turns = Find("TurnsLeftUI").GetComponent<Text>();
		// Objects switched off before the turn keep their portrait values (size 50x200, font 26),
		// so inactive objects are not rescaled.
		tip.SetActive(false);
		turns.gameObject.SetActive(false);
		p.Do("screen 1920 1080", "wait 0.1");
		Assert.Equal(new Vector2(50, 200), tipRect.sizeDelta);
		Assert.Equal(26, turns.fontSize);
	}

	[Fact]
	public void Texts_ComeFromTheDictionary_InRussianWhereThePlayerSpeaksIt()
	{
		// The language is taken from LANG, which is process-wide, so the old value is restored in
		// finally for the other tests.
		string lang = System.Environment.GetEnvironmentVariable("LANG");
		System.Environment.SetEnvironmentVariable("LANG", "ru_RU.UTF-8");
		try
		{
			using Play p = new Play();
			Assert.Equal("Оцените нас", Text("RateUs"));
			Assert.Equal("Выберите уровень", Text("MapCaption"));
			p.Do("hover Level0");
			Assert.Equal("Испытание", Text("LevelHint"));
			p.Level(1, closeWindow: false);
			Assert.Equal("Уровень 1", Text("Caption"));
			Assert.Equal("3 Оранжевый", Text("Target"));
			Assert.Equal("Классика", GemColors.gemColors.GetLevelType("Yellow"));
		}
		finally { System.Environment.SetEnvironmentVariable("LANG", lang); }
	}

	[Fact]
	public void Tutorial_LiftsTheStartWindow_AndShowsTheLevelsHintGui()
	{
		using Play p = new Play();
		p.Level(2, closeWindow: false);
		Assert.Equal("Drag from a gem along its row to mix the colours.", Text("Hint"));
		// Clicking the tutorial's start window raises it rather than closing it, and presses then
		// reach the board.
		float y = Find("StartMessage").GetComponent<RectTransform>().anchoredPosition.y;
		p.Do("click StartMessage", "wait 0.5");
		Assert.True(Find("StartMessage").GetComponent<RectTransform>().anchoredPosition.y > y);
		Assert.Null(Find("TargetLeftHint"));
		p.Do("wait 2");
		// After 2 s the target hint shows, and the turns counter is absent on this level.
		Assert.NotNull(Find("TargetLeftHint"));
		Assert.Null(Find("TurnsLeftUI"));
		Assert.True(Camera.main.GetComponent<UnityEngine.EventSystems.PhysicsRaycaster>().enabled);
	}

	[Fact]
	public void Ads_BannerPastTheBannerLevel_InterstitialOnAWin_AndHiddenWhenOff()
	{
		using Play p = new Play();
		// Ad events are read from Console.Error, which is redirected to a StringWriter and
		// restored in finally.
		StringWriter log = new StringWriter();
		TextWriter stderr = System.Console.Error;
		System.Console.SetError(log);
		try
		{
			p.Level(1);
			Assert.DoesNotContain("banner loaded", log.ToString());
			p.Do("drag 0 3", "wait 1");
			Assert.Contains("interstitial shown", log.ToString());
			// Level 1 loads no banner but shows an interstitial on a win; level 4 loads a banner.
			p.Level(4);
			Assert.Contains("banner loaded", log.ToString());
			Assert.NotNull(Find("AdBanner"));
			// Buying Item1 with purchases succeeding removes the banner. With the log cleared,
			// replaying level 4 must not load one again.
			StoreStandIn.purchasesSucceed = true;
			p.Do("click ShopButton", "wait 3", "click Item1", "wait 0.1");
			Assert.Null(Find("AdBanner"));
			log.GetStringBuilder().Clear();
			p.Level(4);
			p.Do("drag 0 1", "wait 2");
			Assert.DoesNotContain("Ads: banner loaded", log.ToString());
		}
		finally { System.Console.SetError(stderr); }
	}

	[Fact]
	public void Facebook_LoginButtonOnTheMenu_AndTheAvatarWhenLoggedIn()
	{
		using Play p = new Play();
		// While FacebookStandIn answers logged out, the button stays and no FacebookGUI appears.
		p.Do("click ShopButton", "wait 3", "click BackFromShop", "wait 3", "click FacebookButton");
		Assert.NotNull(Find("FacebookButton"));
		Assert.Null(Find("FacebookGUI"));
		// Once it answers logged in, the button goes away and the avatar sprite is shown.
		FacebookStandIn.answerLoggedIn = true;
		p.Do("click FacebookButton");
		Assert.Null(Find("FacebookButton"));
		Assert.Equal("avatar", Find("Avatar").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void FinalScene_AfterTheLastLevel_BoldCaptions_StampAndBackToTheMenu()
	{
		using Play p = new Play();
		p.Level(5);
		// Winning level 5 loads scene index 7. The captions turn bold and the stamp appears after
		// a delay, and StampButton returns to the menu.
		p.Do("drag 0 3", "wait 3");
		Assert.Equal(7, Application.loadedLevel);
		p.Do("wait 2");
		Assert.Equal(FontStyle.Bold, Find("Caption2").GetComponent<Text>().fontStyle);
		Assert.NotNull(Find("Stamp"));
		p.Do("wait 1", "click StampButton", "wait 1");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void Leaving_ToTheMenu_NextOrRandomLevel_AndResettingProgress()
	{
		using Play p = new Play();
		p.Level(1);
		// Loading shows 0.35 s after BackButton, and the menu has loaded by one second later.
		p.Do("click MenuButton", "click BackButton", "wait 0.35");
		Assert.NotNull(Find("Loading"));
		p.Do("wait 1");
		Assert.Equal(1, Application.loadedLevel);
		p.Level(1);
		p.Do("drag 0 3", "wait 4", "click NextLevel", "wait 3");
		Assert.Equal(3, Application.loadedLevel);
		p.Level(1);
		p.Do("click MenuButton", "click RandomLevel", "wait 1");
		// The random level lands on scene index 2 or 3.
		Assert.InRange(Application.loadedLevel, 2, 3);
		Application.LoadLevel(1);
		// ResetButton empties Control.tries and locks level 2 again.
		p.Do("wait 1", "click ResetButton");
		Assert.Empty(Control.tries);
		Assert.Contains("Level1: level 2 (Green), locked", Screen());
	}

	[Fact]
	public void Sounds_ClicksVoicesFallFailVictory_AndTheLevelMusicKeptAcrossScenes()
	{
		using Play p = new Play();
		System.Collections.Generic.List<string> heard = new System.Collections.Generic.List<string>();
		// AudioSource.played is static, so it collects clip names here and is cleared in finally.
		AudioSource.played = s => heard.Add(s.clip.name);
		try
		{
			p.Level(1);
			Assert.Contains("Click", heard);
			Assert.Contains("Fall", heard);
			Assert.Equal("Level2Music", Find("Music").GetComponent<AudioSource>().clip.name);
			p.Do("drag 0 3", "wait 1");
			Assert.Contains("GemVoices Orange", heard);
			Assert.Contains("Victory", heard);
			p.Level(3);
			p.Do("click RestartButton", "wait 0.1");
			Assert.Contains("Fail", heard);
			Assert.True(Find("Music").GetComponent<AudioSource>().isPlaying);
			Application.LoadLevel(1);
			p.Do("wait 1");
			p.Level(1);
			// The whole run, with three level starts, a reload and a trip to the menu, hears
			// Level2Music exactly twice.
			Assert.Equal(2, heard.Count(n => n == "Level2Music"));
		}
		finally { AudioSource.played = null; }
	}
}
