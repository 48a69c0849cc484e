using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class ClickToLoadAsync : MonoBehaviour 
{
  
	public Slider loadingBar;
    public GameObject loadingImage;
    private AsyncOperation async = null; // When assigned, load is in progress.

    public void ClickAsync(int level)
    {
        // Clicks do nothing while the game is inactive or a load is in progress. The level panel's
        // minLevel is copied into menulevel before the scene changes.
        if (GameControl.control.isgameactive && async == null)
        {
            GameControl.control.menulevel = GameObject.Find("LevelPanel").GetComponent<LevelGrid>().minLevel;
            StartCoroutine(LoadLevelWithBar(level)); 
        }
    }

    IEnumerator LoadLevelWithBar(int level)
    {    
        async = Application.LoadLevelAsync(level);  
        while (!async.isDone)    
        {      
            // Runs once a frame until isDone. loadingImage is only shown while SwitchGui reports
            // NotClicked.
            loadingBar.value = async.progress;
            if (SwitchGui.switchgui.NotClicked)
            {
                loadingImage.SetActive(true);
            }
            yield return null;    
        }  
    }
}
