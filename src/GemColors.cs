/*
 * Maps nine fixed color names to a Color from the inspector list, and to two kinds of text read by
 * index from ReadDictionary.dictionary. The last instance to run Awake becomes the shared
 * GemColors.gemColors, through which the lookups are reached.
 */
using UnityEngine;
using System.Collections.Generic;

public class GemColors : MonoBehaviour {

	public static GemColors gemColors;
	public List<Color> colors;
	
	private void Awake () {
		
		gemColors = this;
		
	}
	/// <summary>
	/// Names must match exactly, including case and the space in "Dark blue". Because "Black" reads
	/// index 8, the list needs nine entries, and any unmatched name falls back to the Orange entry
	/// at index 2.
	/// </summary>
	public Color GetColor(string color) {
		switch (color) {
		case "White":
			return colors[0];
		case "Red":
			return colors[1];
		case "Orange":
			return colors[2];
		case "Yellow":
			return colors[3];
		case "Green":
			return colors[4];
		case "Blue":
			return colors[5];
		case "Dark blue":
			return colors[6];
		case "Purple":
			return colors[7];
		case "Black":
			return colors[8];
		}
		return colors[2];
	}	
	
	public string GetName(string color) {
		switch (color) {
		case "White":
			return ReadDictionary.dictionary.GetbyIndex(111);
		case "Red":
			return ReadDictionary.dictionary.GetbyIndex(112);
		case "Orange":
			return ReadDictionary.dictionary.GetbyIndex(113);
		case "Yellow":
			return ReadDictionary.dictionary.GetbyIndex(114);
		case "Green":
			return ReadDictionary.dictionary.GetbyIndex(115);
		case "Blue":
			return ReadDictionary.dictionary.GetbyIndex(116);
		case "Dark blue":
			return ReadDictionary.dictionary.GetbyIndex(117);
		case "Purple":
			return ReadDictionary.dictionary.GetbyIndex(118);
		case "Black":
			return ReadDictionary.dictionary.GetbyIndex(119);
		}
		// Unmatched names get this literal text instead of a dictionary lookup.
		return "index error";
	}
	
	/// <summary>
	/// Several colors share entry 49, and an unmatched name reads entry 1.
	/// </summary>
	public string GetLevelType(string color) {
		switch (color) {
		case "White":
			return ReadDictionary.dictionary.GetbyIndex(49);
		case "Red":
			return ReadDictionary.dictionary.GetbyIndex(50);
		case "Orange":
			return ReadDictionary.dictionary.GetbyIndex(140);
		case "Yellow":
			return ReadDictionary.dictionary.GetbyIndex(49);
		case "Green":
			return ReadDictionary.dictionary.GetbyIndex(48);
		case "Blue":
			return ReadDictionary.dictionary.GetbyIndex(49);
		case "Dark blue":
			return ReadDictionary.dictionary.GetbyIndex(49);
		case "Purple":
			return ReadDictionary.dictionary.GetbyIndex(52);
		case "Black":
			return ReadDictionary.dictionary.GetbyIndex(49);
		
		}
		return ReadDictionary.dictionary.GetbyIndex(1);
	}	
	
	
		
}
