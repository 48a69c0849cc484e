using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One board cell. It tracks its colour, whether it is or will become a hole, whether it is moving,
/// and the freezing of gems above a gap it opens.
/// </summary>
public class Gem : MonoBehaviour
{

    //------------Script setup--------

    //Holders
    public List<Gem> Neighbors = new List<Gem>();
    public List<Gem> GemsAbove = new List<Gem>();

    //Selector link
    public GameObject Selector;

    public GameObject Sphere;
    public GameObject InnerLight;

    public GameObject FillerHolder;


    //------------Script cycle--------
    public bool isSelected = false;
    public bool isMatched = false;
    public bool isRotating = false;
    bool constRotating = false;

    float currentRotation = 0;

    public Quaternion gemDirection;

    public bool samecolor = false;

    //------------Sound-----------
    public AudioClip selectSound;
    AudioSource source;

    //------------Hole settings------------
    public bool ShouldBeHole;
    public bool isHole;
    public bool isStatic;



    //-----------Gems below for holes----------
    private Vector3 lastPosition = new Vector3(0, 0, 0);
    float checkMotionTime;

    public int gemsBelow;
    public int gemsBelowNow;

    public PhysicMaterial holeMaterial;

    public bool isGap = false;
    public bool isPassiveHole = false;
    public Gem myActiveHole = null;


    public bool helpAboutMe = false;
    public bool IamHelpKiller = false;
    public bool isFrozen;

    public bool wasTaken;


    public string color = string.Empty;

    private string[] GemMaterials = { "White", "Red", "Orange", "Yellow", "Green", "Blue", "Dark blue", "Purple", "Brown", "Black" };

    public string NextColor = string.Empty;
    string previousColor = string.Empty;

    public List<float> skinwidth;

    public float matchRotation = 90;

    //this position in screencords, needed for checkers
    public Vector3 screenPos = new Vector3(0f, 0f, 0f);


    public event System.Action OnGemStatic;
    public event System.Action OnGemMoving;
    public event System.Action OnHoleMade;

    //change it to rounded position
    public int XCoord
    {
        // Coordinates are rounded, so gems within half a unit of the same local x count as the
        // same column.
        get { return Mathf.RoundToInt(transform.localPosition.x); }
    }

    public int YCoord
    {
        get { return Mathf.RoundToInt(transform.localPosition.y); }
    }

    public float holeShift = 0.7f;


    /// <summary>
    /// For white hole this collumn is only below
    /// for a non-white hole it contains the upper part
    /// </summary>

    public List<Gem> MyPassiveHoles = new List<Gem>();
    public List<Gem> Frozen = new List<Gem>();
    public List<Gem> Freezers = new List<Gem>();

    public bool IsOrWillBeHole
    {
        get
        {
            return (isHole || ShouldBeHole);
        }
    }

    public bool isActiveHole
    {
        get
        {
            return (IsOrWillBeHole && !isPassiveHole);
        }
    }

    /// <summary>
    /// Договорились что моего номера, это номер ряда моего соседа сверху.
    /// Для общего решения это correct
    /// </summary>
    public int mynumber = -1;

    /// <summary>
    /// Collumns are different for HexMaps, so its easier to create 
    /// a shift for it when filling the board, but this 
    /// brings a problem when we have to find the collumn
    /// </summary>
    public int collumShift = -4;


    //Collumn is counted by X coords and must be eql
    public List<Gem> myCollumn = new List<Gem>();


    /// <summary>
    /// Filles the gems in own collumn,
    /// must be called after the board is made
    /// </summary>
    public void FillCollumn()
    {
        // The gem adds itself too. The Contains check keeps a second call from adding duplicates.
        foreach (Gem g in Board.board.gems)
        {
            if (g.XCoord == XCoord && !myCollumn.Contains(g))
                myCollumn.Add(g);
        }
    }

    /// <summary>
    /// Spreads active hole blocks from the white hole
    /// </summary>
    public List<Gem> SpreadActiveHole()
    {
        // Returns null rather than an empty list when there are no passive holes, so callers must
        // check for null.
        if (MyPassiveHoles.Count <= 0)
            return null;

        List<Gem> Changed = new List<Gem>();
        //When color changes we must move black gems from mother gems
        foreach (Gem g in MyPassiveHoles)
        {
            g.myActiveHole = myActiveHole;
            Changed.Add(g);
        }
        return Changed;
    }



    void Awake()
    {
        //Cache reference to audiosource so we don't use GetComponent everytime
        source = gameObject.GetComponent<AudioSource>();
    }

    /// <summary>
    /// A value of 0 or more indexes GemMaterials directly (0 to 9). A negative value picks a
    /// weighted random colour, and -2 also marks the gem to become a hole once it rests.
    /// </summary>
    public void CreateGem(int gemSettings)
    {
        if (gemSettings < 0)
        {
            int gemtype = 0;

            float GemCountTotal = 0f;
            for (int s = 0; s < LevelSettings.levelsettings.GemProbability.Length; s++)
            {
                GemCountTotal += LevelSettings.levelsettings.GemProbability[s];
            }

            // GemProbability[s] is the weight of GemMaterials[s]. With weights {2,1,1} the total
            // is 4: a roll in [0,2) gives White, [2,3) gives Red, and [3,4) gives Orange.
            float randomGem = Random.Range(0f, GemCountTotal);

            float Counter = 0f;

            //Gems probability counter
            for (int s = 0; s < LevelSettings.levelsettings.GemProbability.Length; s++)
            {
                Counter += LevelSettings.levelsettings.GemProbability[s];
                if (randomGem >= Counter)
                    gemtype = s + 1;
            }

            color = GemMaterials[gemtype];
            if (gemSettings == -2)
            {
                ShouldBeHole = true;
            }
        }
        else
        {
            color = GemMaterials[gemSettings];
        }

        // ChangeNextColor with the same colour mixes the colour with itself and gets the same
        // colour back. It is called here to load the voice clip and set the selector colour.
        ChangeColor(color);
        ChangeNextColor(color);

        isMatched = false;
        collumShift = Board.board.yShift;
        Selector.GetComponent<ParticleSystem>().playbackSpeed = 0.25f;
    }

    public Vector3 ScreenPos()
    {
        return Camera.main.WorldToScreenPoint(this.transform.position);
    }

    public void NormalizeSpin()
    {
        Sphere.transform.rotation = gemDirection;
    }

    //called when gem changes color
    public void ChangeColor(string NewColor)
    {
        // Only one step is remembered, so RevertColor undoes just the last change.
        previousColor = color;
        if (color == NewColor)
            samecolor = true;
        else
            samecolor = false;

        // A material named exactly like the colour must exist under the current skin folder,
        // because its colour is read straight away.
        Material m = Resources.Load(GameControl.control.skinfolder + NewColor) as Material;
        Sphere.GetComponent<Renderer>().material = m;
        color = NewColor;
        Selector.GetComponent<ParticleSystem>().startColor = m.color;
    }

    //Counts the color of the sum of 2 gems
    public string ColorSum(string color1, string color2)
    {
        // Black absorbs everything, White changes nothing, and equal colours stay the same. The
        // listed pairs give the same result in either order. Any other pair, such as anything with
        // Brown, falls through to Brown.
        if ((color1 == "Black") | (color2 == "Black"))
            return "Black";

        if (color1 == "White")
            return color2;
        else if (color2 == "White")
            return color1;

        if (color1 == color2)
            return color1;

        if (color1 == "Red")
            switch (color2)
            {
                case "Orange":
                    return "Black";
                case "Yellow":
                    return "Orange";
                case "Green":
                    return "Black";
                case "Dark blue":
                    return "Purple";
                case "Purple":
                    return "Black";
                case "Blue":
                    return "Black";
            }

        if (color1 == "Orange")
            switch (color2)
            {
                case "Red":
                    return "Black";
                case "Yellow":
                    return "Black";
                case "Green":
                    return "Black";
                case "Dark blue":
                    return "Black";
                case "Purple":
                    return "Black";
                case "Blue":
                    return "Black";
            }

        if (color1 == "Yellow")
            switch (color2)
            {
                case "Red":
                    return "Orange";
                case "Orange":
                    return "Black";
                case "Green":
                    return "Black";
                case "Dark blue":
                    return "Green";
                case "Purple":
                    return "Red";
                case "Blue":
                    return "Green";
            }

        if (color1 == "Green")
            switch (color2)
            {
                case "Red":
                    return "Black";
                case "Orange":
                    return "Black";
                case "Yellow":
                    return "Black";
                case "Dark blue":
                    return "Black";
                case "Purple":
                    return "Black";
                case "Blue":
                    return "Black";
            }

        if (color1 == "Dark blue")
            switch (color2)
            {
                case "Red":
                    return "Purple";
                case "Orange":
                    return "Black";
                case "Green":
                    return "Black";
                case "Yellow":
                    return "Green";
                case "Purple":
                    return "Black";
                case "Blue":
                    return "Black";
            }

        if (color1 == "Purple")
            switch (color2)
            {
                case "Red":
                    return "Black";
                case "Orange":
                    return "Black";
                case "Green":
                    return "Black";
                case "Yellow":
                    return "Red";
                case "Dark blue":
                    return "Black";
                case "Blue":
                    return "Dark blue";
            }
        if (color1 == "Blue")
            switch (color2)
            {
                case "Red":
                    return "Black";
                case "Orange":
                    return "Black";
                case "Green":
                    return "Black";
                case "Yellow":
                    return "Green";
                case "Dark blue":
                    return "Black";
                case "Purple":
                    return "Dark blue";
            }
        return "Brown";
    }

    void ChangeGemSound(string c)
    {
        AudioClip clip = Resources.Load("Sounds/GemVoices " + c) as AudioClip;
        selectSound = clip;
    }

    /// <summary>
    /// Mixes the current colour with c and applies the result, including Black. The voice clip and
    /// selector colour follow the mixed colour.
    /// </summary>
    public void ChangeNextColor(string c)
    {
        {
            NextColor = ColorSum(color, c);
            Material m = Resources.Load(GameControl.control.skinfolder + NextColor) as Material;
            Selector.GetComponent<ParticleSystem>().startColor = m.color;
        }
        ChangeGemSound(NextColor);

        ChangeColor(NextColor);
    }

    public void RevertColor()
    {
        ChangeColor(previousColor);
    }

    void playGemVoice()
    {
        source.clip = selectSound;
        source.Play();
    }

    public void UseSelector(bool b)
    {
        isSelected = b;
        Selector.SetActive(b);
    }

    public void ToggleSelector()
    {
        isSelected = !isSelected;
        Selector.SetActive(isSelected);
    }

    //Neighbors-------------------
    public void AddNeighbor(Gem g)
    {
        if (!Neighbors.Contains(g))
            Neighbors.Add(g);
    }

    public void RemoveNeighbor(Gem g)
    {
        Neighbors.Remove(g);
    }

    public void RemoveAllNeighbors()
    {
        Neighbors.Clear();
    }


    //Manage click on gems -------------
    public void GemUp()
    {
        if (Board.board.isColoring)
            Board.board.EndColoring();
    }

    /// <summary>
    /// This method is called when we press and hold a gem
    /// </summary>
    public void GemDrag()
    {
        // The drag starts only once per colouring session. GemSource is set before the drag lists
        // are built from it.
        if (!Board.board.isColoring)
        {

            Board.board.ResetNeighbours();
            //reset neighbours on the touched gem, force it to find a new ones

            UseSelector(true);

            Debug.Log("Start drag>>>>>" + mynumber);
            Board.board.isColoring = true;
            Board.board.GemSource = this;

            Board.board.ClearGemsToColor();

            //Create lists of gems to drag
            Board.board.GetDragLists(this);
            //----
        }
    }

    //Puts the gem we entered on the top of the drag list
    public void GemEnter()
    {

        Board.board.LastGem = this;
        if (Board.board.isColoring)
            Board.board.ChekGemsToColor(this);

        playGemVoice();
        Board.board.CheckMatch();
        Board.board.ChekTwoWhites();
    }

    /// <summary>
    /// Returns true if the tow gems are hole neighbooring
    /// </summary>
    public bool IsNeighborWith(Gem g)
    {
        if (Neighbors.Contains(g))
            return true;
        return false;
    }

    //Another version of ColorSum, with color result returned
    public string AddColor(Gem g)
    {
        // A Black result is refused here: the gem keeps its colour and returns it unchanged.
        string newcolor = ColorSum(color, g.color);
        if (newcolor != "Black")
        {
            ChangeColor(newcolor);
            return newcolor;
        }
        else
            return color;
    }

    //Remembers the amount of gems below a hole
    public void SetGemsBellow()
    {
        if (isHole)
            gemsBelow = CountGemsBelow();
    }

    //Make the gem hole
    public void MakeHole()
    {
        // ShouldBeHole is cleared only after isHole is set, so IsOrWillBeHole stays true.
        // CountGemsAbove may mark this gem passive and register it with the hole directly above.
        ShouldBeHole = false;
        isHole = true;
        ChangeColor("Black");
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
        GetComponent<BoxCollider>().material = holeMaterial;
        CountGemsAbove();
        transform.localScale = new Vector3(0.73f, 0.9f, 1.2f);
        Sphere.SetActive(false);


        if (this.OnHoleMade != null)
        {
            OnHoleMade();
        }
    }

    //Holes block the gems, counts the amount of proper gems under this hole
    private int CountGemsBelow()
    {
        // Without passive holes, it counts gems in the same column lying more than holeShift (0.7)
        // below this one, so a gem at the same height is not counted. With passive holes, it takes
        // the smallest of their stored counts without recomputing them.
        gemsBelowNow = 0;
        if (MyPassiveHoles.Count <= 0)
        {
            for (int a = 0; a < Board.board.gems.Count; a++)
            {
                if (Board.board.gems[a] != this && Board.board.gems[a].XCoord == XCoord)
                {
                    if ((Board.board.gems[a].transform.position.y + holeShift) < transform.position.y)
                        gemsBelowNow++;
                }
            }
        }
        else
        {
            gemsBelowNow = MyPassiveHoles[0].gemsBelowNow;
            foreach (Gem g in MyPassiveHoles)
            {
                if (g.gemsBelowNow < gemsBelowNow)
                    gemsBelowNow = g.gemsBelowNow;
            }
        }
        return gemsBelowNow;
    }

    //Check for gems above this hole and save them in a list
    private void CountGemsAbove()
    {
        // Non-hole gems above are collected. A hole above matters only when it is the direct
        // neighbour above, and then this gem becomes its passive hole.
        GemsAbove.Clear();
        for (int a = 0; a < Board.board.gems.Count; a++)
        {
            if ((Board.board.gems[a] != this) && (Board.board.gems[a].XCoord == XCoord))
            {
                if (Board.board.gems[a].transform.position.y > transform.position.y)
                {
                    if ((!Board.board.gems[a].isHole) & (!Board.board.gems[a].ShouldBeHole))
                    {
                        GemsAbove.Add(Board.board.gems[a]);
                    }
                    else //if it is a hole - check for more holes above
                    {
                        Gem ha = HoleAbove();
                        if (ha == Board.board.gems[a])
                        {
                            isPassiveHole = true;
                            if (!Board.board.gems[a].MyPassiveHoles.Contains(this))
                                Board.board.gems[a].MyPassiveHoles.Add(this);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Passes the passive holes up to the hole above, up to the mother hole
    /// </summary>
    public void HolesToMother()
    {
        // Walks up the chain of holes directly above. Each one receives this hole's passive holes,
        // and the walk stops at the first hole with no hole above it.
        Gem NextHole = HoleAbove();
        if (NextHole != null)
        {
            foreach (Gem g in MyPassiveHoles)
                NextHole.MyPassiveHoles.Add(g);
            NextHole.HolesToMother();
        }
    }

    //check for a neigbour hole above
    bool isHoleAbove()
    {
        // If several neighbours lie above in this column, the last one in Neighbors wins.
        // HoleAbove behaves the same way.
        Gem Above = null;
        foreach (Gem g in Neighbors)
        {
            if ((g.XCoord == XCoord) & (g.YCoord > YCoord))
            {
                Above = g;
            }
        }
        if (Above == null)
            return false;
        else
            return Above.IsOrWillBeHole;
    }

    Gem HoleAbove()
    {
        Gem Above = null;
        foreach (Gem g in Neighbors)
        {
            if ((g.XCoord == XCoord) & (g.YCoord > YCoord))
            {
                Above = g;
            }
        }
        if (Above == null)
            return null;

        if (Above.IsOrWillBeHole)
            return Above;
        else
            return null;
    }

    //close the gap between this and the gem bellow if it stayed
    private void CloseGap()
    {
        DeFreezeAll();
        isGap = false;
        OpenHole(false);
    }

    public void WaitThenClose()
    {
        // The string must match the method name _Close. The collider comes back 0.1 s later.
        Invoke("_Close", 0.1f);
    }

    void _Close()
    {
        GetComponent<BoxCollider>().enabled = true;
    }

    //closes or opens the hole when the gem under it is destroyed
    public void OpenHole(bool isOpen)
    {
        // On opening, passive holes lose their colliders at once. On closing, they get them back
        // only after the WaitThenClose delay.
        GetComponent<BoxCollider>().enabled = !isOpen;

        foreach (Gem g in MyPassiveHoles)
            if (isOpen)
                g.GetComponent<BoxCollider>().enabled = false;
            else
                g.WaitThenClose();
    }

    /// <summary>
    /// Freezing is counted per freezer, so the gem turns non-kinematic only when its last freezer
    /// releases it. Releasing a freezer that is not in the list changes nothing.
    /// </summary>
    public void Freeze(bool doFreeze, Gem frezer)
    {
        if (doFreeze)
        {
            if (!Freezers.Contains(frezer))
                Freezers.Add(frezer);
            GetComponent<Rigidbody>().isKinematic = true;
            isFrozen = true;
        }

        if (!doFreeze)
        {
            Freezers.Remove(frezer);
            Debug.Log(this.mynumber);
            Debug.Log(Freezers.Count);
            if (Freezers.Count <= 0)
            {
                GetComponent<Rigidbody>().isKinematic = false;
                isFrozen = false;
                Sphere.transform.rotation = gemDirection;
                //shaking
                transform.position = new Vector3(transform.position.x, transform.position.y + 0.1f, transform.position.z);
                //---------
            }
        }
    }

    /// <summary>
    /// Only works for hole lines
    /// </summary>
    private void FreezeAbove(bool doFreeze)
    {
        //We freeze and defreeze the gems above for closing the gap
        CountGemsAbove();
        Frozen.Clear();
        Gem high = null;

        //Freeze needed amount of gem above this gap
        for (int a = (GemsAbove.Count - gemsBelow) + gemsBelowNow; a > 0; a--)
        {
            high = GemsAbove[0];
            foreach (Gem g in GemsAbove)
            {
                if (g.YCoord > high.YCoord)
                    high = g;
            }

            high.Freeze(doFreeze, this);
            GemsAbove.Remove(high);
            Frozen.Add(high);
        }

        //Shake the rest
        foreach (Gem g in GemsAbove)
        {
            g.transform.position = new Vector3(g.transform.position.x, g.transform.position.y - 0.2f, g.transform.position.z);
        }
    }

    private void DeFreezeAll()
    {
        foreach (Gem g in Frozen)
        {
            g.Freeze(false, this);
        }
        Frozen.Clear();
    }

    public void SetStranger()
    {
        SwitchGui.switchgui.AddStranger(Sphere);
    }


    // Use this for initialization
    void Start()
    {
        // Skins with no skinwidth entry keep the prefab's sphere height.
        if (GameControl.control.skinid < skinwidth.Count)
            Sphere.transform.localScale = new Vector3(Sphere.transform.localScale.x,
                                                        skinwidth[GameControl.control.skinid],
                                                        Sphere.transform.localScale.z);

        gemDirection = Sphere.transform.rotation;

        lastPosition = new Vector3(0, 0, 0);
        checkMotionTime = Time.time;

        SetStranger();
    }



    /// <summary>
    /// Checks if a falling check should be performed
    /// </summary>
    bool TimeHasCome(float currentTime)
    {
        // The interval is three of the current frame's durations, so it changes with the frame
        // rate.
        if (currentTime - checkMotionTime > 3 * Time.deltaTime)
        {
            checkMotionTime = currentTime;
            return true;
        }

        return false;
    }

    public void ShowHelpAboutMe()
    {
        GameObject.Find("HintComet").GetComponent<Comet>().Show(true);
        helpAboutMe = false;
    }
    bool isIdleSelected = false;

    public void IdleSelect()
    {
        UseSelector(true);
        playGemVoice();
        isIdleSelected = true;
    }

    void idleUnSelect()
    {
        UseSelector(false);
        isIdleSelected = false;
    }

    public void ResetNeighbours()
    {
        Neighbors.Clear();
        // Turning the holder off and on makes its components go through disable and enable again.
        FillerHolder.SetActive(false);
        FillerHolder.SetActive(true);
    }

    /// <summary>
    /// If the gem is winning a procedure of rotation 
    /// starts till idle "isRotating"
    /// </summary>
    public void RotateMe()
    {
        constRotating = true;
        UseSelector(false);
    }

    /// <summary>
    /// Stopping the gem from constant rotation
    /// </summary>
    public void StopRotation()
    {
        constRotating = false;
        NormalizeSpin();
    }

    void Update()
    {
        screenPos = ScreenPos();


        if (isIdleSelected)
        {
            if (!source.isPlaying)
                idleUnSelect();
        }
        //Check if its time to check motion and check it
        if (TimeHasCome(Time.time))
        {
            bool wasStatic = isStatic;
            // Unity's Vector3 == allows a tiny tolerance, so a gem that has almost stopped counts
            // as static.
            isStatic = (transform.position == lastPosition);
            lastPosition = transform.position;
            if ((OnGemMoving != null) && (!isStatic))
            {
                OnGemMoving();
            }
            if ((isStatic & helpAboutMe))
            {
                ShowHelpAboutMe();
            }
            if (isStatic & ShouldBeHole)
            {
                MakeHole();

            }
            // Only the change from moving to resting restarts the board idle timer, refreshes
            // neighbours and raises OnGemStatic.
            if (!wasStatic & isStatic)
            {
                Board.board.idletime = Time.time;
                Board.board.PlayFallSound();

                ResetNeighbours();

                if (this.OnGemStatic != null)
                    OnGemStatic();
            }
        }

        //We close the gap between a hole and the gem below it 
        //only then the gem below is destroyed
        if (gemsBelow != 0)

            if (gemsBelow > CountGemsBelow())
            {
                // A gemsBelow of 0 means no count was recorded, so the gap logic is skipped. The
                // gap opens when gems below are lost and closes once the count is back.
                if (!isPassiveHole & !isGap)
                {
                    OpenHole(true);
                    FreezeAbove(true);
                    isGap = true;
                }
            }
            else
            {
                if (isGap)
                {
                    CloseGap();
                }
            }

        if (isRotating)
        {
            Sphere.transform.Rotate(new Vector3(0, 0, 300 * Time.deltaTime));
            currentRotation += 300 * Time.deltaTime;

            // At 300 degrees per second, the default 90 takes about 0.3 s. Any overshoot past
            // matchRotation is left as it is.
            if (currentRotation >= matchRotation)
            {

                isRotating = false;
                currentRotation = 0;
                Board.board.mustRotate = false;
                Board.board.isRotating = false;

            }

        }
        if (constRotating)
        {
            
                Sphere.transform.Rotate(new Vector3(0, 0, 200 * Time.deltaTime));
                
        }

        if (isFrozen)
        {
            Sphere.transform.Rotate(new Vector3(500 * Time.deltaTime, 0, 0));
        }

    }
}
