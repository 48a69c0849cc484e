/*
 * Shows its listed children only in portrait when the orientation changes, and only on levels
 * whose hint index is negative or 99.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChekPortrait : MonoBehaviour {

    public List<GameObject> Childs;

    void OnEnable()
    {
        // Subscribed only while enabled, so changes that happen while disabled are missed.
        LadscapeToPortrait.landscapeToPortrait.OnTransform += ActivateChilds;
    }

    void OnDisable()
    {
        LadscapeToPortrait.landscapeToPortrait.OnTransform -= ActivateChilds;
    }

    void ActivateChilds(bool toLandscape)
    {
        // For any other hint index the children keep their current state.
        if (LevelSettings.levelsettings.HintIndex < 0 || LevelSettings.levelsettings.HintIndex == 99)
        {
            foreach (GameObject go in Childs)
                go.SetActive(!toLandscape);
        }

    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
