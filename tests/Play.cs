// Drives the example's scenes as a player does, on a fresh engine and save folder for each test.
using System;
using System.IO;
using System.Linq;
using Facebook.Unity;
using OnePF;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
	public readonly string save = Path.Combine(Path.GetTempPath(), "colour-test-" + Guid.NewGuid().ToString("N"));
	readonly bool compit;

	public Play(bool compit = false)
	{
		this.compit = compit;
		StoreStandIn.Clear();
		FacebookStandIn.Clear();
		Restart();
	}

	/// <summary>Starts the program again on the same save folder.</summary>
	public void Restart()
	{
		UnityEngine.Random.generator = new System.Random(7);
		Scenes.Start(Path.Combine(AppContext.BaseDirectory, "levels.txt"), save, compit);
	}

	public void Do(params string[] commands)
	{
		foreach (string c in commands) Assert.Null(Program.Run(c));
	}

	/// <summary>Opens level n from the map, as far as the closed start window.</summary>
	public void Level(int n, bool closeWindow = true)
	{
		GameControl.control.openedLevel = Math.Max(n, GameControl.control.openedLevel);
		GameControl.control.menulevel = n;
		Application.LoadLevel(n + 1);
		Do("wait 1");
		if (closeWindow) Do("click StartMessage", "wait 1");
	}

	public static GameObject Find(string name) { return GameObject.Find(name); }
	public static string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
	public static Board TheBoard { get { return global::Board.board; } }
	public static GameControl Control { get { return GameControl.control; } }
	public static Gem Gem(int n) { return global::Board.board.gems[n]; }
	public static string Screen() { return Program.Show(); }

	public void Dispose()
	{
		string thrown = string.Join("\n", Engine.exceptions.Select(e => e.ToString()));
		Engine.Reset();
		if (Directory.Exists(save)) Directory.Delete(save, true);
		Assert.True(thrown == "", "a script threw: " + thrown);
	}
}
