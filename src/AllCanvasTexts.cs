/*
 * Copies this component's assigned GameObjects into the shared ReadDictionary.dictionary list at
 * scene start, then asks it to translate them.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllCanvasTexts : MonoBehaviour
{
	public List<GameObject> toTranslate = new List<GameObject>();
	public AllCanvasTexts()
	{
	}
	
	public void TranslateAll(){
		// Clearing first drops entries left by other components, so the shared list holds just
		// these objects.
		ReadDictionary.dictionary.toTranslate.Clear();
		foreach (GameObject go in toTranslate)
		{
			ReadDictionary.dictionary.toTranslate.Add(go);

		}
		ReadDictionary.dictionary.TranslateAll();
	}
	
	void Start(){
		TranslateAll();

	}
	
	void Update()
	{

	}
}
