/*
 * Resizes and optionally shifts this RectTransform by a factor picked from the screen resolution
 * type. Each time it starts again from the size and position captured in Awake, so repeated calls
 * don't compound. It reruns on enable, on Start and on every LadscapeToPortrait.OnTransform,
 * optionally after delay seconds, and in portrait it can reshape further by portraitfactor.
 */
using UnityEngine;

public class ScaleImageToSceen : MonoBehaviour {
	
	public bool doshift;
	public bool doshifty;
	public bool vertialObject;
	
	
	public float portraitfactor = 1f;
	private float lastscale = 1f;
	
	
	public float portraitEnlarge = 1f;
	
	public float [] scalefactors = new float [] {0.8f, 1f, 1.5f, 2.25f};
	public float defaultscale = 1f;
	
	Vector2 initialScale, initialPosition;
	
	public bool keepSizePortrait;
	
	private bool shouldKeep;
	
	public float delay;
	
	/// <summary>
	/// portraitEnlarge multiplies every result, including the fallback, so type 2 with
	/// portraitEnlarge 1.2 gives 1.8.
	/// </summary>
	public float CorrectScale(int screentype) {
		if (screentype>=0 & screentype<scalefactors.Length) {
			return scalefactors[screentype]*portraitEnlarge;
		}
		return defaultscale*portraitEnlarge;
		
	}
	
	public void  ScaleImage() {
		RestoreInitials();
		
		// With keepSizePortrait set, the factor comes from PortraitResolutionType instead of
		// ScreenResolutionType.
		if (keepSizePortrait) lastscale = CorrectScale(GameControl.control.PortraitResolutionType); 
			else lastscale = CorrectScale(GameControl.control.ScreenResolutionType);
		
		float x,y;
		
		x = gameObject.GetComponent<RectTransform>().sizeDelta.x * lastscale;
		y = gameObject.GetComponent<RectTransform>().sizeDelta.y * lastscale;
		// Replaces the scaled height with the screen height minus a scaled 210, so a 1000-pixel
		// screen at scale 1.5 gives 685.
		if (vertialObject) y = Screen.height - 210 * lastscale;
		
		gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2 (x, y);
		
		
		// Shifts multiply the captured anchored position, so 40 at scale 1.5 lands at 60.
		if (doshift) {
			x = gameObject.GetComponent<RectTransform>().anchoredPosition.x * lastscale;
			gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2 (x, gameObject.GetComponent<RectTransform>().anchoredPosition.y);
			
		}
		
		if (doshifty) {
			y = gameObject.GetComponent<RectTransform>().anchoredPosition.y * lastscale;
			gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2 (gameObject.GetComponent<RectTransform>().anchoredPosition.x, y);
		}
		
		// In portrait the width is divided and the height multiplied. For example, 200×100
		// with a factor of 2 becomes 100×200. It follows the restore above, so a delayed call keeps it.
		if (portraitfactor!=1f && !keepSizePortrait) {
			if (!LadscapeToPortrait.landscapeToPortrait.isLandscape) {
				
				x = gameObject.GetComponent<RectTransform>().sizeDelta.x / portraitfactor;
				y = gameObject.GetComponent<RectTransform>().sizeDelta.y * portraitfactor;
				
				gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2 (x, y);
			}
		}

	}
	
	private void DoIt(bool b) {
		// With keepSizePortrait set, orientation events and enabling do not rescale. Otherwise a
		// nonzero delay queues ScaleImage by name, one call per event.
		if (!keepSizePortrait) {
			if (delay==0) ScaleImage();
				else Invoke ("ScaleImage", delay);
		}
	}
	
	
	private void OnEnable() {
		try {
			LadscapeToPortrait.landscapeToPortrait.OnTransform+=DoIt;
			DoIt (LadscapeToPortrait.landscapeToPortrait.isLandscape);
		} catch {
		}
		

	}
	
	private void OnDisable() {
		LadscapeToPortrait.landscapeToPortrait.OnTransform-=DoIt;
	}
	
	private void Start() {
		LadscapeToPortrait.landscapeToPortrait.OnTransform-=DoIt;
		LadscapeToPortrait.landscapeToPortrait.OnTransform+=DoIt;
		DoIt (LadscapeToPortrait.landscapeToPortrait.isLandscape);
		
	}
	
	
	private void RestoreInitials() {
		gameObject.GetComponent<RectTransform>().sizeDelta = initialScale;
		gameObject.GetComponent<RectTransform>().anchoredPosition = initialPosition;
	}
	
	/// <summary>
	/// Awake runs before OnEnable, so the captured values are the unscaled layout.
	/// </summary>
	private void Awake() {
		initialScale = gameObject.GetComponent<RectTransform>().sizeDelta;
		initialPosition = gameObject.GetComponent<RectTransform>().anchoredPosition;
	}
}
