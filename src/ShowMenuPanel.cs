/*
 * Shows, hides or toggles one named menu panel through the GUI switch; Toggle blocks quitting
 * before it switches and reports the animations finished afterwards.
 */
using UnityEngine;

public class ShowMenuPanel : MonoBehaviour {
    public UInames menupanel;
    public ShowMenuPanel()
	{

	}

    public void Show(bool b)
    {
        GUIElementSwitch.theSwitch.Switch(menupanel, b);
    }

    public void Toggle()
    {
        GUIElementSwitch.theSwitch.BlockQuit();
        GUIElementSwitch.theSwitch.Switch(menupanel, !GUIElementSwitch.theSwitch.isActive(menupanel));
        GUIElementSwitch.theSwitch.AnimsFinished();
    }

	void Start()
	{
        
	}

	void Update()
	{
	}

}
