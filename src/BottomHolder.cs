/*
 * Holds up to twelve border objects and acts on all of them at once. It can switch their box
 * colliders on or off, or raise them vertically.
 */
using UnityEngine;

public class BottomHolder : MonoBehaviour {
    
    public GameObject[] Borders = new GameObject[12];

	// Use this for initialization
	void Start () {
	
	}
    
	// Update is called once per frame
	void Update () {
	
	}

    public void Activate(bool isActive)
    {
        // Empty slots in the fixed-size array are skipped.
        for (int i = 0; i < Borders.Length; i++)
            if (Borders[i] != null)
                Borders[i].GetComponent<BoxCollider>().enabled = isActive;
    }

    public void Lift(float yOffset)
    {
        // Logs the offset to the console before moving.
        print(yOffset);

        // Each border moves by yOffset in world Y, keeping its X and Z, so a negative value lowers
        // them.
        for (int i = 0; i < Borders.Length; i++)
            if (Borders[i] != null)
                Borders[i].transform.position = new Vector3(Borders[i].transform.position.x,
                                                            Borders[i].transform.position.y + yOffset, 
                                                            Borders[i].transform.position.z);
    }
}
