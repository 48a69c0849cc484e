/*
 * Sizes the cells of a GridLayoutGroup so that a numx by numy grid fits the screen. The fit is
 * corrected by the RectTransform's sizeDelta. Start calls Adjust once, and callers can call it
 * again after the screen changes.
 */
using UnityEngine;

using UnityEngine.UI;

public class AdjustCellSize : MonoBehaviour 
{
    public int numx = 5;
    public int numy = 3;

    public bool fixyspacing = false;

    bool adjusted = false;

    void Awake()
    {
    }

    public void Adjust()
    {
        // Square cells use the smaller of the two per-cell extents. With a 1200x600 screen, zero
        // sizeDelta and a 5x3 grid, the extents are 240 and 200, so cells are 200x200.
        GetComponent<GridLayoutGroup>().cellSize = new Vector2(GetNewSize(), GetNewSize());
        if (fixyspacing)
        {
            // This replaces the square size with independent width and height, so the grid fills
            // both axes exactly.
            float newXSize = (Screen.width + GetComponent<RectTransform>().sizeDelta.x) / numx;
            float newYSize = (Screen.height + GetComponent<RectTransform>().sizeDelta.y) / numy;
            GetComponent<GridLayoutGroup>().cellSize = new Vector2(newXSize, newYSize);

        }
        adjusted = true;
    }

    public float GetNewSize()
    {
        return Mathf.Min( Mathf.Abs((Screen.width + GetComponent<RectTransform>().sizeDelta.x)/numx), Mathf.Abs((Screen.height + GetComponent<RectTransform>().sizeDelta.y)/numy));
        
    }


	// Use this for initialization
	void Start () {
        Adjust();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
