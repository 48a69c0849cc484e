// The start: plays the game from typed commands, a line each, and prints what the screen shows.
//   click NAME   taps the active button on that object
//   drag A B     presses gem A, passes over each gem on its line to gem B and lets go
//   hover NAME   puts the pointer over a map slot
//   wait S       runs S seconds of frames
//   screen W H   sets the screen size (turning the phone)
//   show         prints the screen
// Options: --compit (competition mode), --save DIR (the save folder), --levels FILE.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public static class Program
{
	static readonly string[] windows = { "StartMessage", "StartMessagePortrait", "LandscapePanel", "PortraitPanel", "DownPanel", "FinalWindow",
		"BuyWindow", "CompitWindow", "StopCompitWindow", "CompitFinal", "GoldPanel", "GoldDialog", "GoldGot", "Loading", "Shop Panel",
		"ShopPortrait", "MenuPanel", "Map", "FacebookGUI", "Fin", "Stamp", "Helper0", "Helper1", "Helper2", "Helper3", "ParticleComet", "HintLight", "AdBanner" };
	static readonly string[] skinned = { "BackBoard", "Scenery", "BackCube", "BackCubeBorder", "FinalBoard" };

	public static int Main(string[] args)
	{
		string save = Path.Combine(Path.GetTempPath(), "colour-game-" + Guid.NewGuid().ToString("N"));
		string levels = Path.Combine(AppContext.BaseDirectory, "levels.txt");
		bool compit = false;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--compit") compit = true;
			else if (args[i] == "--save") save = args[++i];
			else if (args[i] == "--levels") levels = args[++i];
		}
		AudioSource.played = s => Console.WriteLine("  (sound: " + s.clip.name + ")");
		Scenes.Start(levels, save, compit);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line == "" || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			string error = Run(line);
			if (error != null) Console.WriteLine("  " + error);
		}
		return 0;
	}

	/// <summary>Runs one command; the reason where it could not.</summary>
	public static string Run(string line)
	{
		string[] w = line.Split(new[] { ' ' }, 2);
		string arg = w.Length > 1 ? w[1] : "";
		switch (w[0])
		{
			case "click": return Click(arg);
			case "drag":
				string[] ab = arg.Split(' ');
				return Drag(int.Parse(ab[0]), int.Parse(ab[1]));
			case "hover":
				GameObject slot = GameObject.Find(arg);
				if (slot == null) return "nothing named " + arg + " on the screen";
				Objects<LevelButtonHint>()[0].onButtonEnter(slot);
				Engine.Frame();
				return null;
			case "wait":
				Engine.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
				return null;
			case "screen":
				string[] wh = arg.Split(' ');
				Screen.width = int.Parse(wh[0]);
				Screen.height = int.Parse(wh[1]);
				Engine.Frame();
				return null;
			case "show":
				Console.Write(Show());
				return null;
		}
		return "unknown command " + w[0];
	}

	public static string Click(string name)
	{
		GameObject g = GameObject.Find(name);
		if (g == null || g.GetComponent<Button>() == null || !g.GetComponent<Button>().enabled) return "no button " + name + " on the screen";
		g.GetComponent<Button>().onClick.Invoke();
		Engine.Frame();
		return null;
	}

	/// <summary>Presses gem a, passes over the gems on its row or column up to gem b, and lets go.</summary>
	public static string Drag(int a, int b)
	{
		Board board = Board.board;
		if (board == null || Camera.main == null) return "no board on the screen";
		PhysicsRaycaster ray = Camera.main.GetComponent<PhysicsRaycaster>();
		if (ray == null || !ray.enabled) return "the gems do not respond now";
		Gem from = board.gems[a], to = board.gems[b];
		List<Gem> line;
		if (from.YCoord == to.YCoord)
			line = board.gems.Where(g => g.YCoord == from.YCoord && Between(g.XCoord, from.XCoord, to.XCoord)).OrderBy(g => Math.Abs(g.XCoord - from.XCoord)).ToList();
		else if (from.XCoord == to.XCoord)
			line = board.gems.Where(g => g.XCoord == from.XCoord && Between(g.YCoord, from.YCoord, to.YCoord)).OrderBy(g => Math.Abs(g.YCoord - from.YCoord)).ToList();
		else return "gems " + a + " and " + b + " are not on one row or column";
		from.GemEnter();
		from.GemDrag();
		Engine.Frame();
		foreach (Gem g in line)
		{
			if (g == from || !ray.enabled) continue;
			g.GemEnter();
			Engine.Frame();
		}
		from.GemUp();
		Engine.Frame();
		return null;
	}

	static bool Between(int v, int a, int b) { return v >= Math.Min(a, b) && v <= Math.Max(a, b); }

	public static string Show()
	{
		System.Text.StringBuilder s = new System.Text.StringBuilder();
		int scene = Application.loadedLevel;
		LevelMap map = LevelMap.levelMap;
		s.AppendLine(scene == 1 ? "--- Menu ---" : scene - 1 <= map.levelTypes.Count ? "--- Level " + (scene - 1) + " (" + map.LevelType(scene - 1) + ") ---" : "--- Final scene ---");
		if (Board.board != null && scene > 1)
		{
			Board b = Board.board;
			foreach (IGrouping<int, Gem> row in b.gems.Where(g => Mathf.Abs(g.transform.position.z) < 1).GroupBy(g => g.YCoord).OrderByDescending(r => r.Key))
				s.AppendLine("  " + string.Join(" | ", row.OrderBy(g => g.XCoord).Select(g => (g.mynumber + ":" + (g.isHole ? "hole" : g.color)).PadRight(12))));
			s.AppendLine("  Turns left: " + b.turnsLeft + "   Target left: " + b.TargetLeft + " " + LevelSettings.levelsettings.TargetColor);
		}
		foreach (LevelButton lb in Objects<LevelButton>())
		{
			if (!lb.buttonholder.activeSelf) continue;
			string state = lb.lockbutton.activeSelf ? "locked" : "open";
			Animator done = lb.completeAnim.GetComponent<Animator>();
			if (lb.button.activeSelf && done.GetInteger("tries") > 0) state = "completed in " + done.GetInteger("tries") + " tries";
			if (lb.button.activeSelf && lb.button.GetComponent<Animator>().GetBool("Scipped")) state = "skipped";
			s.AppendLine("  " + lb.button.name + ": level " + lb.level + " (" + lb.type + "), " + state);
		}
		s.AppendLine("  Gold: " + GameControl.control.gold);
		s.AppendLine("  Materials: " + string.Join(", ", Objects<Renderer>().Where(r => skinned.Contains(r.gameObject.name)).Select(r => r.gameObject.name + ": " + r.material?.name)));
		s.AppendLine("  Windows: " + string.Join(", ", windows.Where(n => GameObject.Find(n) != null)));
		s.AppendLine("  Texts: " + string.Join(" | ", Objects<Text>().Where(t => t.enabled && t.text.Trim() != "").Select(t => t.name + ": " + t.text)));
		s.AppendLine("  Buttons: " + string.Join(", ", Objects<Button>().Select(b => b.name)));
		return s.ToString();
	}

	/// <summary>The components of type T on active objects, in the scene's order.</summary>
	public static List<T> Objects<T>() where T : Component
	{
		List<T> list = new List<T>();
		foreach (GameObject g in Engine.Active()) if (g.GetComponent<T>() is T t) list.Add(t);
		return list;
	}
}
