using UnityEngine;
using UnityEngine.UI;

public class TargetLeftSlider : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetComponent<Slider>().maxValue = LevelSettings.levelsettings.TargetNumber;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Shows targets done: 10 targets with 3 left gives 7.
		GetComponent<Slider>().value = LevelSettings.levelsettings.TargetNumber - Board.board.TargetLeft;
	}
}
