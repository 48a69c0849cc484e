using UnityEngine;

/// <summary>
/// One level's settings, set in the editor on the level scene's "LevelSettings" object.
/// </summary>
public class LevelSettings : MonoBehaviour {

	public static LevelSettings levelsettings;

	public int GridWidth = 5;
	public int GridHeight = 5;
	public int MaxGem = 25;
	public int Turns = 10;
	public int TargetNumber = 3;
	public string TargetColor = "Red";
	public bool isCombo;
	public int CometType = -1;
	public int HintIndex = -1;
	public string leveltype = string.Empty;
	public string BottomType = "Bottom";
	// weights of Gem's colours, in its order
	public float[] GemProbability = new float[0];
	// [x] gem number, [y] length, [z] direction of each turn's scripted move
	public Vector3[] moves = new Vector3[0];
	// colour index for column x and row y from the bottom; -1 random, -2 a hole
	public int[,] Lines = new int[0, 0];

	void Awake () {
		levelsettings = this;
	}
}
