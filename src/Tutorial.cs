/*
 * Sets this Text in Start to the level's hint from the dictionary, or to empty when the hint index
 * is negative.
 */
using UnityEngine;
using UnityEngine.UI;
public class Tutorial : MonoBehaviour {

	private void SetText () 
	{
		if(LevelSettings.levelsettings.HintIndex >= 0)
		{
			GetComponent<Text>().text = ReadDictionary.dictionary.GetbyIndex(LevelSettings.levelsettings.HintIndex);
		}else{
			ClearText();
		}
	}
	
	public void ClearText()
	{
		GetComponent<Text>().text = string.Empty;
	}
	
	void Start () 
	{
		SetText ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
