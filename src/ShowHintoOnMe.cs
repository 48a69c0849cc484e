using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A GUI text that a hint points at: while on, it blinks between two colours.
/// </summary>
public class ShowHintoOnMe : MonoBehaviour {

	public Color colorOn = Color.white, colorOff = new Color(1f, 0.8f, 0f);
	public float blinkPeriod = 0.9f;
	public bool isBlinking;
	float blinkStart;

	public void StartBlink() {
		isBlinking = true;
		blinkStart = Time.time;
	}

	public void StopBlink() {
		isBlinking = false;
		GetComponent<Text>().color = colorOff;
	}

	void Update () {
		if (isBlinking && Time.time > blinkStart + blinkPeriod) {
			blinkStart = Time.time;
			GetComponent<Text>().color = GetComponent<Text>().color == colorOn ? colorOff : colorOn;
		}
	}
}
