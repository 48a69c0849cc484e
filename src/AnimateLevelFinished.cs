using UnityEngine;

public class AnimateLevelFinished : MonoBehaviour 
{

    [SerializeField] private Animator animator;
 
	// Use this for initialization
	void Start () 
    {
        // Keyed by build index minus one. A level with no tries entry animates as one try.
        if (GameControl.control.tries.ContainsKey(Application.loadedLevel - 1))
            animator.SetInteger("tries", GameControl.control.tries[Application.loadedLevel - 1]);
        else 
            animator.SetInteger("tries", 1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
