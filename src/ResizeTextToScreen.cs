/*
 * Sets this object's Text font size and best-fit maximum from textsizes, indexed by
 * GameControl.control.ScreenResolutionType, and reapplies it on each
 * LadscapeToPortrait.OnTransform. Sizes are absolute, so repeated calls give the same result.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResizeTextToScreen : MonoBehaviour {

	public int initialSize;
	

	public int [] textsizes = new int [] {20, 26, 32, 48}; 
	public int defaulttextsize = 26;
	
	/// <summary>
	/// Types 0 to 3 give 20, 26, 32 or 48; any other type, such as -1 or 4, gives defaulttextsize.
	/// </summary>
	private int CorrectTextSize(int screentype) {
		if (screentype>=0 & screentype<textsizes.Length) {
			return textsizes[screentype];
		}
		return defaulttextsize;
		
	}
	
	private void ResizeText() {
	
		gameObject.GetComponent<Text>().resizeTextMaxSize = CorrectTextSize(GameControl.control.ScreenResolutionType);
		gameObject.GetComponent<Text>().fontSize = CorrectTextSize(GameControl.control.ScreenResolutionType);
	
	}
	
	private int textSize {
		get {
		return gameObject.GetComponent<Text>().resizeTextMaxSize;}
		
		set {
			gameObject.GetComponent<Text>().resizeTextMaxSize = value;
			gameObject.GetComponent<Text>().fontSize = value;
		}
	}
	
	private int needSize {
		get {
			return CorrectTextSize(GameControl.control.ScreenResolutionType);
		}
	}
	
	/// <summary>
	/// The orientation argument is ignored, and the size depends only on the resolution type.
	/// </summary>
	private void DoIt(bool b) {
		ResizeText();
	}
	
	private void OnEnable() {
		// An exception here, for example when no LadscapeToPortrait instance exists yet, is
		// swallowed. Start subscribes then, once.
		try{
			LadscapeToPortrait.landscapeToPortrait.OnTransform+=DoIt;
			DoIt (LadscapeToPortrait.landscapeToPortrait.isLandscape);
			}
		catch {
		}
	
	}
	
	private void OnDisable() { 
			LadscapeToPortrait.landscapeToPortrait.OnTransform-=DoIt;
	}
	
	private void Start() {
	
	
	
		// Removing first keeps a single subscription when OnEnable already added one; removing an
		// absent handler does nothing.
		LadscapeToPortrait.landscapeToPortrait.OnTransform-=DoIt;
		LadscapeToPortrait.landscapeToPortrait.OnTransform+=DoIt;
		DoIt (LadscapeToPortrait.landscapeToPortrait.isLandscape);
	
	}
	
	private void RestoreInitials() {
		gameObject.GetComponent<Text>().resizeTextMaxSize = defaulttextsize;
		gameObject.GetComponent<Text>().fontSize = defaulttextsize;
	}
	
	
	private void Awake() {
		initialSize = defaulttextsize;
	}
}
