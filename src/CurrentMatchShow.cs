/*
 * Each frame, shows the board's current match size in the match color.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrentMatchShow : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        SetValue();
        // It must run after SetValue, because it prefixes the text SetValue just wrote. Four gems
        // of the target color show as "+4".
        SetColor();
	}

    public void SetValue()
    {
        int n = Board.board.gemsInMatch;
        // Zero or negative counts show nothing, so no "+" appears either.
        if (n <= 0)
        {
            GetComponent<Text>().text = string.Empty;
        }
        else
        {
            GetComponent<Text>().text = n.ToString();
        }
    }

    public void SetColor()
    {
        GetComponent<Text>().color = GemColors.gemColors.GetColor(Board.board.matchColor);
        if (Board.board.matchColor == LevelSettings.levelsettings.TargetColor & Board.board.gemsInMatch > 0)
        {
            GetComponent<Text>().text = "+" + GetComponent<Text>().text;
        }
    }
}
