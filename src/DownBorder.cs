using UnityEngine;

public class DownBorder : MonoBehaviour {
    bool sent = false;

	// Use this for initialization
	void Start () {
	}
    

	// Update is called once per frame
	void Update () {
	
	}
    
    void OnCollisionEnter(Collision collision)
    {
        // Only the first collision notifies the board. Later hits are ignored for the lifetime of
        // this object.
        if (!sent)
        {
            Board.board.SetBackCube();
            sent = true;
        }
    }
}
