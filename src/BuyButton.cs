/*
 * Turns a shop UI slot into a 3D cube button placed over that slot. SetButton creates the cube
 * from a prefab and gives it the current skin's material for color. It uses the shop panel's
 * screen coordinates and the slot's grid position (xpos, ypos) to find a screen point, converts
 * that point to world space, and copies motion settings onto the cube's MoveZ. The cube is then
 * registered with SwitchGui as a stranger and put on the Gems sorting layer. The size properties
 * switch between two layouts: a single row or column measured from this RectTransform, or a grid
 * using the shop's GridLayoutGroup cell size.
 */
using UnityEngine;
using System.Collections.Generic;


public class BuyButton : MonoBehaviour {
    public GameObject cubebuttonprefab;
    public GameObject cubebutton;
    public int xpos = 0;             //grid coordinate
    public int ypos = 0;
    public bool positionnearstart = false;
    public string color;
    public List<float> zsizes;    
    public float zpos = 2.0f;
    public int defdirection = -1;
    public float track = 2.0f;
    public float framesinroad = 0.3f;
    public float framesclick = 1.0f;
    public float zsizedefault = 0.3f;
    public bool rotated = true;
    public float gridHeight = 3;
    public float gridWidth = 10;
    public float startPos = 2.0f;

    public void SetVisible(bool b)
    {
        cubebutton.SetActive(b);

    }

    /// <summary>
    /// Sorting layer Gems draws the cube in front, and BackGround pushes it behind.
    /// </summary>
    public void SetVisibleLayer(bool b)
    {
        if (b)
        {
            cubebutton.GetComponent<Renderer>().sortingLayerName = "Gems";
        }
        else 
        {
            cubebutton.GetComponent<Renderer>().sortingLayerName = "BackGround";
        }
    }

    public float zsize
    {
        get
        {
            // Per-skin cube depth. With two zsizes entries and skinid 3, the index is out of
            // range, so zsizedefault (0.3) is used.
            if ((zsizes.Count > 0) && (GameControl.control.skinid<zsizes.Count)) return (zsizes[GameControl.control.skinid]);
            else return zsizedefault;
        }
    }

    public float ScreenWidth
    {
        get
        {
            // For a single row or column, the width is the distance between the bottom-left and
            // bottom-right local corners of this RectTransform.
            if ((gridWidth == 1) || (gridHeight == 1))
            {
                Vector3[] v = new Vector3[4];
                GetComponent<RectTransform>().GetLocalCorners(v);
                return Mathf.Abs(v[0].x - v[3].x);
            }
            else
                return GUIElementSwitch.theSwitch.Element(UInames.ShopPanel).GetComponent<UnityEngine.UI.GridLayoutGroup>().cellSize.x;
        }
    }

    public float ScreenHeight
    {
        get
        {
            if ((gridWidth == 1) || (gridHeight == 1))
            {
                // In the single row or column case, the height is the shop panel's screen Y split
                // evenly among gridHeight rows.
                return GUIElementSwitch.theSwitch.Element(UInames.ShopPanel).GetComponent<ShopPanel>().GetScreenCord().y / gridHeight;
            }
            else
                return GUIElementSwitch.theSwitch.Element(UInames.ShopPanel).GetComponent<UnityEngine.UI.GridLayoutGroup>().cellSize.y;
        }
    }

    public float ItemHeight
    {
        get
        {
            // This is the fraction of the panel's height at the top of row ypos. With gridHeight
            // 3, rows 0, 1 and 2 give 1, 0.667 and 0.333.
            return (gridHeight - ypos)/ gridHeight;
        }
    }

    public float ItemWidth
    {
        get
        {
            return (gridWidth - xpos)/ gridWidth;
        }
    }
    public Vector3 Center
    {
        get
        {
            float x;
            // For a multi-column grid, X is the panel origin plus half a cell past xpos. With cell
            // width 100 and xpos 2, that adds 250.
            if (gridWidth != 1)
                x = GUIElementSwitch.theSwitch.Element(UInames.ShopPanel).GetComponent<ShopPanel>().GetScreenCord().x + ScreenWidth * (xpos + 0.5f);
            else
                x = GUIElementSwitch.theSwitch.Element(UInames.ShopPanel).GetComponent<ShopPanel>().GetScreenCord().x - (ScreenWidth) / 2;

            // Y is the row's top edge (ItemHeight times the panel height) minus half a cell
            // height, which gives the cell's vertical middle.
            float y = ItemHeight * GUIElementSwitch.theSwitch.Element(UInames.ShopPanel).GetComponent<ShopPanel>().GetScreenCord().y - (ScreenHeight) / 2;

            // Z is the negated board camera distance, so ScreenToWorldPoint projects onto the
            // board's plane.
            return (new Vector3(x, y, -1.0f * Board.board.cameraZ));
        }
    }

    public void SetButton()
    {
        // When rotated is set, the cube is spawned with a 90-degree rotation about X.
        if (rotated)
            cubebutton = Instantiate(cubebuttonprefab, new Vector3(0, 0, 0), new Quaternion(0.7071068f, 0, 0, 0.7071068f)) as GameObject;
        else
            cubebutton = Instantiate(cubebuttonprefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

        Material material = Resources.Load(GameControl.control.skinfolder + color) as Material;
        cubebutton.GetComponent<Renderer>().material = material;

        Vector3 w = Camera.main.ScreenToWorldPoint(Center);
        cubebutton.transform.position = new Vector3(w.x, w.y, w.z + zpos);

        // A screen point one cell width to the right and half a cell height up is converted to
        // world space. Subtracting the cube's position turns it into world extents, which are used
        // as scale only in the single row or column layout.
        Vector3 screanWorld = Camera.main.ScreenToWorldPoint(new Vector3(Center.x + ScreenWidth, Center.y + ScreenHeight / 2, Center.z));
        screanWorld -= cubebutton.transform.position;
        if ((gridWidth == 1) || (gridHeight == 1))
            cubebutton.transform.localScale = new Vector3(Mathf.Abs(screanWorld.x), Mathf.Abs(screanWorld.y), zsize);

        // The name must be set here, because the registration below finds the cube by this exact
        // name.
        cubebutton.name = "Button " + gameObject.name;
        cubebutton.GetComponent<MoveZ>().defdirection = defdirection;
        cubebutton.GetComponent<MoveZ>().track = track;
        cubebutton.GetComponent<MoveZ>().framesinroad = framesinroad;
        cubebutton.GetComponent<MoveZ>().framesclick = framesclick;
        cubebutton.GetComponent<MoveZ>().positionnearstart = positionnearstart;
        // The MoveZ settings are copied from this component, so its inspector values control the
        // cube's press animation.
        cubebutton.GetComponent<MoveZ>().startpos = startPos;

        SwitchGui.switchgui.AddStranger(GameObject.Find("Button " + gameObject.name));
        // Always ends on the front layer; SetVisibleLayer(false) must be called later to hide it
        // behind.
        SetVisibleLayer(true);
    }

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
