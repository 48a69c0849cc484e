/*
 * Once, on Start, multiplies this RectTransform's width and anchored x by the factor for
 * GameControl.control.ScreenResolutionType, while the height and y stay unchanged.
 */
using UnityEngine;

public class ScaleUiToScreen : MonoBehaviour {
	
	
	public float [] scalefactors = new float [] {0.77f, 1f, 1.23f, 1.85f};
	public float defaultscale = 1f;
	
	private float CorrectScale(int screentype) {
		if (screentype>=0 & screentype<scalefactors.Length) {
			return scalefactors[screentype];
		}
		return defaultscale;
		
	}
	private bool scaled;
	
	public void ScaleUI() {
		// scaled blocks repeats. At type 3 a width of 100 becomes 185 and an x of 40 becomes 74,
		// and types outside 0–3 use defaultscale.
		if (!scaled) {
			float x;
			x = gameObject.GetComponent<RectTransform>().sizeDelta.x * CorrectScale(GameControl.control.ScreenResolutionType);
			gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2 (x, gameObject.GetComponent<RectTransform>().sizeDelta.y);
			
			x = gameObject.GetComponent<RectTransform>().anchoredPosition.x * CorrectScale(GameControl.control.ScreenResolutionType);
			gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2 (x, gameObject.GetComponent<RectTransform>().anchoredPosition.y);
			
			scaled=true;
		}
	}
	
	
	
	
	// Use this for initialization
	private void Start () {
		ScaleUI();
	}
	
	// Update is called once per frame
	private void Update () {
	
	}
}
