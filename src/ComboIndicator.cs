/*
 * A gem-shaped indicator whose material comes from the current skin's color. It can be lit with an
 * inner particle light, show a one-shot splash, blink, and spin half a turn when switched on.
 * Update handles the timed parts: it stops the splash after playtime, drives blinking, and
 * advances the spin. At the end of the spin it may tell the Combo object to reset.
 */
using UnityEngine;
using System.Collections.Generic;

public class ComboIndicator : MonoBehaviour
{
    public bool isCombo = false;
    public bool isRotating;
    public GameObject innerLight;
    public GameObject splash;
    public bool isBlinking;
    public string color = "White";
    public float matchRotation = 180;
    public float blinkPeriod = 1.6f;
    public float blinkStart;
    public float playtime = 2;
    public List<float> skinwidth;

    private float currentRotation = 0;
    /// <summary>
    /// The rotation captured at Start; each spin snaps back to it so accumulated frame rotation
    /// leaves no drift.
    /// </summary>
    private Quaternion gemDirection;

    public void SetVisible(bool isvisible)
    {
        GetComponent<MeshRenderer>().enabled = isvisible;
    }

    /// <summary>
    /// Turning on loads the color material and starts a spin. Turning off loads Black and leaves
    /// any running spin to finish.
    /// </summary>
    public void SetIndication(bool indicationOn)
    {
        if (indicationOn)
        {
            Material material = Resources.Load(GameControl.control.skinfolder + color) as Material;
            GetComponent<Renderer>().material = material;
            isRotating = true;
            isCombo = true;
        }
        else
        {
            Material material = Resources.Load(GameControl.control.skinfolder + "Black") as Material;
            GetComponent<Renderer>().material = material;
            isCombo = false;
        }
    }

    public void SetIllumination(bool b)
    {
        // The splash plays only when the light goes from off to on outside of blinking, so blink
        // toggles do not splash.
        if (!innerLight.activeSelf & b & !isBlinking)
        {
            StartSplash();
        }
        innerLight.SetActive(b);
    }

    public void StartSplash()
    {
        splash.SetActive(true);
    }

    public void SetColor(string c)
    {
        color = c;
        Material material = Resources.Load(GameControl.control.skinfolder + color) as Material;
        GetComponent<Renderer>().material = material;

        // Both particle systems take the material's color, so they follow the skin.
        innerLight.GetComponent<ParticleSystem>().startColor = material.color;
        splash.GetComponent<ParticleSystem>().startColor = material.color;
        if (color == "Black")
        {
            innerLight.SetActive(false);
        }
    }

    public void StartBlink()
    {
        isBlinking = true;
    }

    public void StopBlink()
    {
        isBlinking = false;
    }

    public void Blink(float timing)
    {
        // Toggles at most once per period. With blinkStart 0 and period 1.6, toggles happen at the
        // first frames after 1.6, 3.2 and so on.
        if (timing > blinkStart + blinkPeriod)
        {
            blinkStart = timing;
            SetIllumination(!innerLight.activeSelf);
        }
    }

	// Use this for initialization
	void Start ()
    {
		gemDirection = transform.rotation;
        // The per-skin Y scale is applied only when the list has an entry for the current skin.
        if (GameControl.control.skinid < skinwidth.Count)
        transform.localScale = new Vector3(transform.localScale.x, skinwidth[GameControl.control.skinid], transform.localScale.z);
	}

	// Update is called once per frame
	void Update ()
    {
        if (splash.activeSelf && splash.GetComponent<ParticleSystem>().time >= playtime)
            splash.SetActive(false);               

		if (isBlinking)
		{
			Blink(Time.time);
		}

		if (isRotating) {
			// At 300 degrees per second, the default 180-degree matchRotation completes in about
			// 0.6 seconds.
			transform.Rotate(new Vector3(0, 0, 300) * Time.deltaTime);
			currentRotation += 300 * Time.deltaTime;
			if (currentRotation >= matchRotation) {
				transform.rotation = gemDirection;
				isRotating = false;	
				currentRotation = 0;

                // When a spin ends with a full combo, this triggers the reset and the white-gem
                // reward. That happens after the third indicator's spin rather than at the moment
                // it lights.
                if (GameObject.Find("Combo").GetComponent<Combo> ().ComboCount >= GameObject.Find("Combo").GetComponent<Combo>().ComboMax)
                {
                    GameObject.Find("Combo").GetComponent<Combo>().ResetCombo();
                }
			}
		}
    }
}
