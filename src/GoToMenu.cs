/*
 * Loads scene index 1 asynchronously and moves a slider with the load's progress each frame. A
 * ready flag is raised by a full text click or a finished UI animation, and cleared by a quit
 * block. While the scene is loading and the flag is set, the loading image is shown and the three
 * subscriptions made in Start are removed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GoToMenu : MonoBehaviour
{
    public Slider loadingBar;
    public GameObject loadingImage;
    bool isreadyforturnoff;
    AsyncOperation async;

    public GoToMenu()
    {
    }

    void NotReady()
    {
        isreadyforturnoff = false;
    }

    void Readyforturnof()
    {
        isreadyforturnoff = true;
    }

    public void LoadMenu()
    {
        Board.board.DestroySmallBanner();
        StartCoroutine(LoadLevelWithBar());
    }

    IEnumerator LoadLevelWithBar()
    {

        // Scene index 1 comes from the build settings; the loop yields once per frame until
        // isDone.
        async = Application.LoadLevelAsync(1);
        while(!async.isDone)
        {
            loadingBar.value = async.progress;
            if (isreadyforturnoff)
            {
                loadingImage.SetActive(true);
                TextClick.onFullClicked -= new TextClick.HalfClicked(Readyforturnof);
                GUIElementSwitch.theSwitch.OnFinishUIAnim -= Readyforturnof;
                GUIElementSwitch.theSwitch.OnQuitBlock -= NotReady;
            }
            yield return null;
        }
    }

    void Start()
    {
        TextClick.onFullClicked += Readyforturnof;
        GUIElementSwitch.theSwitch.OnFinishUIAnim += Readyforturnof;
        GUIElementSwitch.theSwitch.OnQuitBlock += NotReady;
    }

}
