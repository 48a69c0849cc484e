/*
 * At start, writes the level's target count followed by the name of its target gem colour into the
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowTaregtNumberOnce : MonoBehaviour
{

    public ShowTaregtNumberOnce()
	{
	}


	void Start()
	{
        string color = GemColors.gemColors.GetName(LevelSettings.levelsettings.TargetColor);
        GetComponent<UnityEngine.UI.Text>().text = LevelSettings.levelsettings.TargetNumber.ToString() + " " + color;
	}

	void Update()
	{
	}
}
