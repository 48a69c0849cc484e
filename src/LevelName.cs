/*
 * At start, writes dictionary entry 3, a space and the current level name into the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelName : MonoBehaviour
{

public LevelName()
	{
	}

	void Start()
	{
		GetComponent<Text>().text = ReadDictionary.dictionary.GetbyIndex(3) + " " + GameControl.control.levelName;
	}

	void Update()
	{
	}

	void OnLevelWasLoaded(int level)
	{
	}

}
