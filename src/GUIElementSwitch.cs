/*
 * Singleton hub for UI panels indexed by the UInames enum. Each name maps to a landscape entry in
 * GUIs and an optional portrait entry in portretGUIs. Play, Switch, Element and isActive all use
 * the portrait entry only when the screen is not landscape and that entry exists. The class also
 * relays two events: AnimsFinished raises OnFinishUIAnim and BlockQuit raises OnQuitBlock.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GUIElementSwitch : MonoBehaviour {
    public static GUIElementSwitch theSwitch;

    /// <summary>
    /// Both lists must have an entry at every enum value's integer position; portrait slots may be
    /// null to fall back.
    /// </summary>
    public List<GameObject> GUIs;

    public List<GameObject> portretGUIs;

    public event Action OnFinishUIAnim;

    public void AnimsFinished()
    {
        if (OnFinishUIAnim != null)
            OnFinishUIAnim();
    }

    public event Action OnQuitBlock;

    public void BlockQuit()
    {
        if (OnQuitBlock != null)
            OnQuitBlock();
    }

    void Awake()
    {
        // The static reference is set in Awake, so other scripts can use it from their Start.
        theSwitch = this;
    }

    public void Play (UInames uin) 
    {
        // Written as the negation of the other methods' test, but it makes the same choice.
        if (LadscapeToPortrait.landscapeToPortrait.isLandscape || (portretGUIs[(int)uin] == null))
            GUIs[(int)uin].GetComponent<AnimateUI>().Play();
        else
            portretGUIs[(int)uin].GetComponent<AnimateUI>().Play();
    }

    public void Switch  (UInames uin, bool b) { if (!LadscapeToPortrait.landscapeToPortrait.isLandscape && portretGUIs[(int)uin] != null) portretGUIs[(int)uin].SetActive(b); else GUIs[(int)uin].SetActive(b); }
    public GameObject Element (UInames uin) 
    {
        if (LadscapeToPortrait.landscapeToPortrait.isLandscape || (portretGUIs[(int)uin] == null))
            return GUIs[(int)uin];
        else
            return portretGUIs[(int)uin];
    }

    public bool isActive(UInames uin) {
        if (!LadscapeToPortrait.landscapeToPortrait.isLandscape && portretGUIs[(int)uin] != null)
            return portretGUIs[(int)uin].activeSelf; 
        else 
            return GUIs[(int)uin].activeSelf; }

	
	// Update is called once per frame
	void Update () {
	
	}
}
