/*
 * Loads a material from Resources at Materials/GUI/ plus the level's target colour name and puts
 * it on this object's Image at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class TargetColorGui : MonoBehaviour 
{
	
	
	public void SetColor(string NewColor)
	{
		Material m;
		if(LevelSettings.levelsettings.HintIndex < 0)
		{
			m= Resources.Load("Materials/GUI/"+NewColor) as Material;
		}else{
			m= Resources.Load("Materials/GUI/"+NewColor) as Material;
		}
		// If no material has that name, the cast gives null and the Image uses its default
		// material.
		GetComponent<Image>().material = m;
	}

	void Start () 
	{
		SetColor(LevelSettings.levelsettings.TargetColor);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
