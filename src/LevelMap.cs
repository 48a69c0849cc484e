using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The type of every level, as a colour name, in the order of the levels.
/// </summary>
public class LevelMap : MonoBehaviour {

	public static LevelMap levelMap;

	public List<string> levelTypes = new List<string>();

	void Awake () {
		levelMap = this;
	}

	/// <summary>
	/// level counts from 1; past the last level there is no type.
	/// </summary>
	public string LevelType(int level) {
		if (level < 1 || level > levelTypes.Count) return string.Empty;
		return levelTypes[level - 1];
	}
}
