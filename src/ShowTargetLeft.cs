/*
 * Rewrites the text every frame with the board's remaining target count. The starting target is
 * read once in Start, so targetcollected gives the amount gathered: a target of 10 with 3 left
 * gives 7.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowTargetLeft : MonoBehaviour
{
    string startgoalString;
    int startgoal;

    public ShowTargetLeft()
	{
	}

	public string wholetext
	{
		get
		{
			return Board.board.TargetLeft.ToString();
		}
	}

	public int targetcollected
	{
		get
		{
			return startgoal - Board.board.TargetLeft;
		}
	}

	public Vector3 WorldCoord
	{
		get
		{
			return new Vector3(0.0f, 0.0f, 0.0f);
		}
	}

	void Start()
	{
        startgoal = LevelSettings.levelsettings.TargetNumber;
        startgoalString = startgoal.ToString();
	}


	void Update()
	{
		GetComponent<Text>().text = wholetext;
	}
}
