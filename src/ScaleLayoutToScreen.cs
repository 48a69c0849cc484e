/*
 * Scales this object's LayoutElement preferred width and height by the factor for
 * GameControl.control.ScreenResolutionType. Each time it starts again from the values captured on
 * first enable, so repeated calls give the same result. It reapplies on enable, on Start and on
 * each LadscapeToPortrait.OnTransform.
 */
using UnityEngine;

public class ScaleLayoutToScreen : MonoBehaviour {
	
	public float [] scalefactors = new float [] {0.8f, 1f, 1.5f, 2.25f};
	public float defaultscale = 1f;
	private bool scaled=false;
	
	
	public float initialX;
	public float initialY;
	
	
	private bool initialDone;
	
	
	private float CorrectScale(int screentype) {
	
		if (screentype>=0 & screentype<scalefactors.Length) {
			return scalefactors[screentype];
		}
		return defaultscale;
		
	}
	
	public void ScaleImage() {
		
		// Restoring first means type 0 turns a captured 200 into 160 every time, instead of 160,
		// then 128.
		RestoreInitials();
		
		gameObject.GetComponent<UnityEngine.UI.LayoutElement>().preferredWidth = gameObject.GetComponent<UnityEngine.UI.LayoutElement>().preferredWidth * CorrectScale(GameControl.control.ScreenResolutionType);
		gameObject.GetComponent<UnityEngine.UI.LayoutElement>().preferredHeight = gameObject.GetComponent<UnityEngine.UI.LayoutElement>().preferredHeight * CorrectScale(GameControl.control.ScreenResolutionType);	


	}
	
	private void DoIt(bool b) {
		ScaleImage();
	}
	
	/// <summary>
	/// initialDone makes the capture happen once, at the first OnEnable, before any scaling.
	/// </summary>
	private void DoInitial() {
		initialX = gameObject.GetComponent<UnityEngine.UI.LayoutElement>().preferredWidth;
		initialY = gameObject.GetComponent<UnityEngine.UI.LayoutElement>().preferredHeight;
		initialDone = true;
	}
	
	private void OnEnable() {
		try {
			LadscapeToPortrait.landscapeToPortrait.OnTransform+=DoIt;
		} catch {
		}
		
		if (!initialDone) DoInitial();
		
		// This call runs outside the try, so it needs LadscapeToPortrait.landscapeToPortrait to be
		// set.
		DoIt (LadscapeToPortrait.landscapeToPortrait.isLandscape);
		
	}
	
	private void OnDisable() {
		LadscapeToPortrait.landscapeToPortrait.OnTransform-=DoIt;
	}
	
	private void Start() {
		// Removing and then adding leaves exactly one subscription, even after OnEnable's.
		LadscapeToPortrait.landscapeToPortrait.OnTransform-=DoIt;
		LadscapeToPortrait.landscapeToPortrait.OnTransform+=DoIt;
		
		if (!initialDone) DoInitial();
		
		DoIt (LadscapeToPortrait.landscapeToPortrait.isLandscape);
		
	}
	
	private void RestoreInitials() {
		gameObject.GetComponent<UnityEngine.UI.LayoutElement>().preferredWidth = initialX;
		gameObject.GetComponent<UnityEngine.UI.LayoutElement>().preferredHeight = initialY;
	}
	
	private void Awake() {
	
	}
}
