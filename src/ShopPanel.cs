using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The shop's GUI panel. When it first shows it sets up its buy buttons, whose cubes slide in.
/// </summary>
public class ShopPanel : MonoBehaviour {

	public List<BuyButton> buttons = new List<BuyButton>();
	bool isSet;

	/// <summary>
	/// The panel's left x and top y in screen pixels.
	/// </summary>
	public Vector2 GetScreenCord() {
		Vector3[] corners = new Vector3[4];
		GetComponent<RectTransform>().GetWorldCorners(corners);
		return new Vector2(corners[0].x, corners[1].y);
	}

	void OnEnable () {
		if (isSet || !SwitchGui.switchgui.shopActive) return;
		isSet = true;
		foreach (BuyButton b in buttons) {
			b.SetButton();
			b.cubebutton.GetComponent<MoveZ>().MoveDirect();
		}
	}
}
