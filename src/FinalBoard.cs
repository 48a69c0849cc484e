/*
 * Final-screen board that registers for skin changes. It applies the background material and
 * refreshes its color indicators from the current skin folder.
 */
using UnityEngine;
using System.Collections.Generic;

public class FinalBoard : MonoBehaviour, ISkinner
{

    public List<ComboIndicator> colorindicators;

    public int skinid
    {
        // Reports currentSkinId, not skinid as the main-menu board does.
        get { return GameControl.control.currentSkinId; }
    }
    	// Use this for initialization
	void Start () {
        addMeToControl();
        changeskin(skinid);
	}
	
    public void changeskin(int id)
    {
    Material mat = Resources.Load(GameControl.control.skinfolder + "BackGround") as Material;
    GetComponent<Renderer>().material = mat;

    foreach (ComboIndicator ci in colorindicators)
        {
		// Reapplying each indicator's own color reloads its material and particle colors from the
		// new skin folder.
		ci.SetColor(ci.color);
        }
    }
	// Update is called once per frame
	void Update () {
	
	}

    public void addMeToControl()
    {
        GameControl.control.objectstoskin.Add(this);
    }
}
