using UnityEngine;

/// <summary>
/// A clickable text. Its click animation calls FullClicked when it has played.
/// </summary>
public class TextClick : MonoBehaviour {

	public delegate void HalfClicked();

	public static event HalfClicked onFullClicked;

	public static void ClearEvents() {
		onFullClicked = null;
	}

	public void FullClicked() {
		if (onFullClicked != null) onFullClicked();
	}
}
