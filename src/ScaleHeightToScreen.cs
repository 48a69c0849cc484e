/*
 * Multiplies this RectTransform's height once, on Start, by the factor for
 * GameControl.control.ScreenResolutionType, leaving the width unchanged.
 */
using UnityEngine;

public class ScaleHeightToScreen : MonoBehaviour {
	
	
	public float [] scalefactors = new float [] {0.8f, 1f, 1.5f, 2.25f};
	public float defaultscale = 1f;
	private bool scaled;
	
	private float CorrectScale(int screentype) {
		if (screentype>=0 & screentype<scalefactors.Length) {
			return scalefactors[screentype];
		}
		return defaultscale;
		
	}
	
	public void ScaleImage() {
		
		// scaled stops a second call from compounding: a height of 100 at type 3 becomes 225 and
		// then stays there. Types outside 0–3 use defaultscale.
		if (!scaled) {
			
			float x,y;
			
			x = gameObject.GetComponent<RectTransform>().sizeDelta.x;
			y = gameObject.GetComponent<RectTransform>().sizeDelta.y * CorrectScale(GameControl.control.ScreenResolutionType);
			gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2 (x, y);			
			scaled=true;
			
		}
		

	}
	
		
	// Use this for initialization
	private void Start () {
		ScaleImage();
	}
	
	// Update is called once per frame
	private void Update () {
	
	}
}
