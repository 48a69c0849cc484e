using UnityEngine;

/// <summary>
/// The level map menu: paging, loading and unlocking levels.
/// </summary>
public class MainMenu : MonoBehaviour {

	public static MainMenu mainMenu;

	public event System.Action OnLevelsMoved;

	public LevelGrid grid;
	public int unlockPrice = 20;

	void Awake () {
		mainMenu = this;
	}

	/// <summary>
	/// The level in map slot number (from 0) of the page shown.
	/// </summary>
	public int LevelWithShift(int number) {
		return grid.minLevel + number;
	}

	/// <summary>
	/// The page arrows call it with -1 or 1.
	/// </summary>
	public void MoveLevels(int pages) {
		grid.minLevel += pages * grid.pageSize;
		grid.checkNextPrevious();
		if (OnLevelsMoved != null) OnLevelsMoved();
	}

	public void LoadLevel(int level, string type) {
		GameControl.control.menulevel = grid.minLevel;
		SwitchGui.switchgui.LoadLevel(level, type);
	}

	/// <summary>
	/// Opens the next locked level for gold; the open level before it, not completed, is skipped.
	/// </summary>
	public void ActivateUnlock(int level) {
		if (GameControl.control.gold < unlockPrice) {
			SwitchGui.switchgui.NeedMoreKeys();
			return;
		}
		int open = GameControl.control.openedLevel;
		if (!GameControl.control.tries.ContainsKey(open) && !GameControl.control.skipedLevels.Contains(open))
			GameControl.control.skipedLevels.Add(open);
		GameControl.control.openedLevel = open + 1;
		GameControl.control.gold -= unlockPrice;
		if (OnLevelsMoved != null) OnLevelsMoved();
	}
}
