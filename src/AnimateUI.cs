using UnityEngine;

[RequireComponent(typeof(Animator))]
public class AnimateUI : MonoBehaviour {

    [SerializeField]
    private Animator animator;
    
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Play()
    {
        // The animator's controller must have a state named "AnimateUI".
        animator.Play("AnimateUI");
    }
}
