// The rules the jobs rest on, related cases grouped.
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Play;

public class RuleTests
{
	/// <summary>
	/// In the listed pairs, Black wins over any other colour, White gives back the other colour,
	/// Brown wins over Red, and the mixed pairs give the same result in either order (Red with
	/// Yellow is Orange both ways).
	/// </summary>
	[Theory]
	[InlineData("Black", "Red", "Black")]
	[InlineData("Yellow", "Black", "Black")]
	[InlineData("White", "Blue", "Blue")]
	[InlineData("Purple", "White", "Purple")]
	[InlineData("Green", "Green", "Green")]
	[InlineData("Red", "Yellow", "Orange")]
	[InlineData("Yellow", "Red", "Orange")]
	[InlineData("Red", "Dark blue", "Purple")]
	[InlineData("Dark blue", "Red", "Purple")]
	[InlineData("Yellow", "Dark blue", "Green")]
	[InlineData("Blue", "Yellow", "Green")]
	[InlineData("Purple", "Yellow", "Red")]
	[InlineData("Yellow", "Purple", "Red")]
	[InlineData("Purple", "Blue", "Dark blue")]
	[InlineData("Blue", "Purple", "Dark blue")]
	[InlineData("Red", "Green", "Black")]
	[InlineData("Orange", "Yellow", "Black")]
	[InlineData("Brown", "Red", "Brown")]
	[InlineData("Red", "Brown", "Brown")]
	public void ColorSum_MixesByItsTable(string a, string b, string mixed)
	{
		// ColorSum is called on a bare Gem with no scene loaded, so these cases need no Play
		// engine.
		Assert.Equal(mixed, new Gem().ColorSum(a, b));
	}

	[Fact]
	public void Matching_NeedsAChangedGemInALineOfThree_AndWhitesNeedGemsBetween()
	{
		using Play p = new Play();
		p.Level(1);
		// After this drag, one turn is spent (4 left), the target count is 3, and gem 2 reports
		// YCoord -2.
		p.Do("drag 1 3", "wait 1");
		Assert.Equal(4, TheBoard.turnsLeft);
		Assert.Equal(3, TheBoard.TargetLeft);
		Assert.Equal(-2, Gem(2).YCoord);

		// Gems 6 and 11 are recoloured so that the next drag brings the target count from 3 down
		// to 0.
		Gem(6).ChangeColor("Orange"); Gem(6).ChangeColor("Orange");
		Gem(11).ChangeColor("Orange"); Gem(11).ChangeColor("Orange");
		p.Do("drag 0 1", "wait 1");
		Assert.Equal(0, TheBoard.TargetLeft);

		// Level reloads the scene, so the board and turn count start fresh again.
		p.Level(1);
		Gem(0).ChangeColor("White");
		Gem(1).ChangeColor("White");
		p.Do("drag 0 1", "wait 1");
		// Dragging two adjacent whites leaves 5 turns, one more than after the first drag above.
		Assert.Equal(5, TheBoard.turnsLeft);
		Assert.Equal(-2, Gem(1).YCoord);
	}

	[Fact]
	public void LastTurn_WinsWithAMatch_AndFailsWithout()
	{
		using Play p = new Play();
		p.Level(1);
		// With one turn left, the same level ends in FinalWindow after drag 0 3 but in LevelFailed
		// after drag 1 3, the drag that left 3 targets above.
		TheBoard.turnsLeft = 1;
		p.Do("drag 0 3", "wait 3");
		Assert.NotNull(Find("FinalWindow"));
		Assert.Null(Find("LevelFailed"));

		p.Level(1);
		TheBoard.turnsLeft = 1;
		p.Do("drag 1 3", "wait 1");
		Assert.NotNull(Find("LevelFailed"));
	}

	[Fact]
	public void Progress_FirstCompletionAgainstAReplay_TriesAfterFailures_AndSkippedLevels()
	{
		using Play p = new Play();
		GameControl c = Control;
		// Two failures and then a win make tries[1] 3. Only the second completion returns true,
		// and it leaves tries unchanged. Completing level 1 sets leveltoload to 3 and opens level
		// 2.
		c.FailLevel(1);
		c.FailLevel(1);
		Assert.False(c.CompleteLevel(1, 3));
		Assert.Equal(3, c.tries[1]);
		Assert.Equal(3, c.leveltoload);
		Assert.True(c.isLevelOpened(2));
		Assert.True(c.CompleteLevel(1, 4));
		Assert.Equal(3, c.tries[1]);

		Assert.Equal(2, c.LeastScipped());
		// With openedLevel 5 and levels 4 and 3 skipped, LeastScipped gives 3. After level 3 is
		// completed it gives 4. doNextLevelExists is true for 4 but false for 5, the opened level.
		c.openedLevel = 5;
		c.skipedLevels.Add(4);
		c.skipedLevels.Add(3);
		Assert.Equal(3, c.LeastScipped());
		c.CompleteLevel(3, 1);
		Assert.Equal(4, c.LeastScipped());
		Assert.True(c.doNextLevelExists(4));
		Assert.False(c.doNextLevelExists(5));
	}

	[Fact]
	public void Progress_HelpsNeverLower_PricesRise_AndGoldRaisesItsEvents()
	{
		using Play p = new Play();
		p.Level(2);
		// AddHelp runs at 2 turns left and then at 4, and helps[2] reads 2 after both calls.
		TheBoard.turnsLeft = 2;
		Control.AddHelp(2);
		TheBoard.turnsLeft = 4;
		Control.AddHelp(2);
		Assert.Equal(2, Control.helps[2]);
		Assert.True(TheBoard.isHelpOpened);

		// Prices rise with their argument: plus-move prices are 5 and 15, turn-help prices are 10
		// and 40.
		Assert.Equal(new[] { 5, 15 }, new[] { Control.plusMovePrice(0), Control.plusMovePrice(2) });
		Assert.Equal(new[] { 10, 40 }, new[] { Control.TurnHelPrice(0), Control.TurnHelPrice(3) });

		List<string> told = new List<string>();
		Control.OnGoldGot += n => told.Add("got " + n);
		Control.OnGoldSpent += n => told.Add("spent " + n);
		// A raise of 5 fires OnGoldGot with 5, and a drop of 3 fires OnGoldSpent with 3.
		Control.gold += 5;
		Control.gold -= 3;
		Assert.Equal(new[] { "got 5", "spent 3" }, told);
	}

	[Fact]
	public void Progress_IsSavedAndLoadedAgain_AndResetClearsIt()
	{
		using Play p = new Play();
		Control.CompleteLevel(1, 2);
		Control.FailLevel(2);
		Control.skipedLevels.Add(2);
		Control.gold = 42;
		Control.changeskin(1);
		// Restart reuses the save folder, so the values read back here come from the saved state.
		p.Restart();
		Assert.Equal(1, Control.tries[1]);
		Assert.Contains(2, Control.skipedLevels);
		Assert.Equal(42, Control.gold);
		Assert.Equal(1, Control.skinid);
		// The earlier FailLevel counts as a try, so completing level 2 makes tries[2] 2.
		Assert.False(Control.CompleteLevel(2, 1));
		Assert.Equal(2, Control.tries[2]);

		bool loaded = false;
		Control.OnLoaded += () => loaded = true;
		Control.ResetGame();
		Assert.True(loaded);
		Assert.Empty(Control.tries);
		Assert.Empty(Control.skipedLevels);
		Assert.Equal(100, Control.gold);
		Assert.False(Control.isLevelOpened(2));
		// This second restart shows that ResetGame's cleared state was saved as well.
		p.Restart();
		Assert.Empty(Control.tries);
	}

	[Fact]
	public void Dictionary_GivesAnIndexInEachLanguage_AndLeavesUnknownEnglishAlone()
	{
		using Play p = new Play();
		Assert.Equal("Level", ReadDictionary.dictionary.GetbyIndex(3));
		// Index -1 gives an empty string rather than throwing.
		Assert.Equal("", ReadDictionary.dictionary.GetbyIndex(-1));
		Assert.Null(ReadDictionary.dictionary.FindEnglish("Not a label"));
		string lang = System.Environment.GetEnvironmentVariable("LANG");
		// LANG selects the language. It is restored in the finally block, which keeps later tests
		// in the default language.
		System.Environment.SetEnvironmentVariable("LANG", "ru_RU.UTF-8");
		try
		{
			Assert.Equal("Уровень", ReadDictionary.dictionary.GetbyIndex(3));
			GameObject label = Find("Welcome");
			label.GetComponent<UnityEngine.UI.Text>().text = "Not a label";
			// TranslateAll works on toTranslate, so only these two labels change. The Welcome
			// text, which has no entry, stays as it is.
			ReadDictionary.dictionary.toTranslate = new List<GameObject> { label, Find("MapCaption") };
			ReadDictionary.dictionary.TranslateAll();
			Assert.Equal("Not a label", Text("Welcome"));
			Assert.Equal("Выберите уровень", Text("MapCaption"));
		}
		finally { System.Environment.SetEnvironmentVariable("LANG", lang); }
	}

	[Fact]
	public void MoveZ_SlidesAwayAndBack_StopsWhereItIs_AndClicksInAndOut()
	{
		using Play p = new Play();
		GameObject piece = new GameObject("Piece");
		MoveZ m = piece.AddComponent<MoveZ>();
		// With track 2 and framesinroad 1, half a second of travel puts z near 1, and 1.1 seconds
		// puts it at rest at 2.
		m.track = 2; m.framesinroad = 1; m.framesclick = 0.4f;
		p.Do("wait 0.1");
		m.MoveDirect();
		p.Do("wait 0.5");
		Assert.False(m.isStatic);
		Assert.InRange(piece.transform.position.z, 0.9f, 1.1f);
		p.Do("wait 0.6");
		Assert.True(m.isStatic);
		Assert.Equal(2f, piece.transform.position.z);
		m.MoveBack();
		p.Do("wait 0.5");
		// After Stop, the position stays the same for the next half second.
		m.Stop();
		float z = piece.transform.position.z;
		p.Do("wait 0.5");
		Assert.Equal(z, piece.transform.position.z);
		Assert.True(m.isStatic);

		// The click pushes z above the stopped position within 0.2 seconds. By 0.5 seconds,
		// NotClicked is set again and z is back.
		m.ShowClick();
		p.Do("wait 0.2");
		Assert.False(m.NotClicked);
		Assert.True(piece.transform.position.z > z);
		p.Do("wait 0.3");
		Assert.True(m.NotClicked);
		Assert.Equal(z, piece.transform.position.z);
	}

	[Fact]
	public void Combo_LightsAMatchInARow_AFullOneMakesAWhiteGem_AndAMissResetsIt()
	{
		using Play p = new Play();
		p.Level(1);
		Combo combo = Find("Combo").GetComponent<Combo>();
		// The third AddCombo returns true and lights indicator 2. A second later the count is 0,
		// indicator 0 is off, and exactly one White gem is on the board.
		Assert.False(combo.AddCombo());
		Assert.False(combo.AddCombo());
		Assert.True(combo.AddCombo());
		Assert.True(combo.ComboIndicator2.GetComponent<ComboIndicator>().isCombo);
		p.Do("wait 1");
		Assert.Equal(0, combo.ComboCount);
		Assert.Single(TheBoard.gems, g => g.color == "White");
		Assert.False(combo.ComboIndicator0.GetComponent<ComboIndicator>().isCombo);

		combo.AddCombo();
		// The drag 5 6 resets a count of 1 to 0, and no second White gem appears.
		p.Do("wait 1", "drag 5 6");
		Assert.Equal(0, combo.ComboCount);
		Assert.Single(TheBoard.gems, g => g.color == "White");
	}
}
