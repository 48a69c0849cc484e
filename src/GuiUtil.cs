/*
 * Two static helpers for screen and UI geometry.
 */
using UnityEngine;
using UnityEngine.UI;

public static class GuiUtil {

	public static Vector2 MiddleBottom( RectTransform r ) {
		Vector3[] corners = new Vector3[4];
		r.GetWorldCorners(corners);
		// GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so corners 0 and 3
		// form the bottom edge.
		return new Vector2( (corners[0].x + corners[3].x)/2, corners[0].y);
	}
	
	public static float GUIcenterX( ) {
		
		Debug.Log(Screen.width);
		Debug.Log(Screen.height);		
		
		// This uses integer division, so 1920×1080 gives 420.
		return Mathf.Abs((Screen.width - Screen.height )/2);
		
	}
	
}
