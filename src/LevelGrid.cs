using UnityEngine;

/// <summary>
/// The page of the level map: its first level and the arrows to the pages around it.
/// </summary>
public class LevelGrid : MonoBehaviour {

	public int pageSize = 6;
	public int minLevel = 1;
	public GameObject previousArrow, nextArrow;

	void Awake () {
		minLevel = (Mathf.Max(GameControl.control.menulevel, 1) - 1) / pageSize * pageSize + 1;
	}

	void Start () {
		checkNextPrevious();
	}

	public void checkNextPrevious() {
		previousArrow.SetActive(minLevel > 1);
		nextArrow.SetActive(GameControl.control.doNextLevelExists(minLevel + pageSize - 1));
	}
}
