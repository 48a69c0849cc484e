/*
 * Shows a hint text and can blink it by swapping between two colours, with the on colour in bold.
 * Update calls Blink with the current time while isBlinking is set. With auto-stop, blinking ends
 * and the text clears after autostoploops swaps. Start fills the text from the level's hint index
 * when fixedText is zero; otherwise it clears the text until AutoStop loads the fixed entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class HintPosition : MonoBehaviour
{
    public bool isBlinking;

    public float blinkStart, blinkPeriod = 0.9f;

    public Color colorOn, colorOff;

    public int fixedText;

    public bool isautostop;

    public int autostoploops = 999999;

    public int currentlop;

    public HintPosition()
	{
	}

    public void AdjustSize(float gridOffset)
    {
        // Turns a world x offset into a screen x and rounds it, keeping the current y.
        float gs = Camera.main.WorldToScreenPoint(new Vector3 (gridOffset, 0.0f, 0.0f)).x;
        GetComponent<RectTransform>().anchoredPosition = 
            new Vector2(Mathf.RoundToInt(gs), GetComponent<RectTransform>().anchoredPosition.y);
    }

    public void StopHint()
    {
        GetComponent<Text>().enabled = false;
    }

    public void ClearHint()
    {
        GetComponent<Text>().text = string.Empty;
    }

	public void SwapColor()
	{
		// Any colour other than colorOn counts as off, so the first swap from an unset colour
		// turns the hint on.
		if (GetComponent<Text>().color == colorOn)
		{
            GetComponent<Text>().color = colorOff;
            GetComponent<Text>().fontStyle = FontStyle.Normal;
		}
		else
		{
            GetComponent<Text>().color = colorOn;
            GetComponent<Text>().fontStyle = FontStyle.Bold;
		}
	}

    public void Blink(float timing)
    {

        // A swap happens only after more than blinkPeriod has passed: with a period of 0.9 and the
        // last swap at 2.0, the next swap comes after 2.9.
        if (timing > blinkStart + blinkPeriod)
        {
            blinkStart = timing;
            SwapColor();
            if (isautostop)
            {
                currentlop++;
                if (currentlop >= autostoploops)
                {
                    isBlinking = false;
                    isautostop = false;
                    currentlop = 0;
                    ClearHint();
                }
            }
        }
    }

    public void AutoStop()
    {
        isBlinking = true;
        isautostop = true;
        GetComponent<Text>().text = ReadDictionary.dictionary.GetbyIndex(fixedText);
    }

    public void ShowMessage(string s)
    {
        GetComponent<Text>().color = colorOn;
        GetComponent<Text>().text = s;
    }

    public void ClearMessage()
    {
        ClearHint();
        GetComponent<Text>().color = colorOff;
    }

    void Awake()
    {
        GetComponent<Text>().color = colorOff;
    }

	void Start()
	{
		if (fixedText == 0)
		{
            GetComponent<Text>().text = ReadDictionary.dictionary.GetbyIndex(GameObject.Find("LevelSettings").GetComponent<LevelSettings>().HintIndex);
		}
		else
		{
            ClearHint();
		}
	}

	void Update()
	{
        if (isBlinking)
        {
            Blink(Time.time);
        }
	}

}
