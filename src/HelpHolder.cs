using UnityEngine;

//Gives link to helpers to the board
public class HelpHolder : MonoBehaviour {

    public GameObject[] helpers;

	// Use this for initialization
	void Start () {
        // Board.board must exist by the time Start runs.
        Board.board.helpers = helpers;	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
