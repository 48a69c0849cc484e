/*
 * Keeps a particle comet on a gem and hides it while that gem moves. WaitForFall hooks the gem's
 * moving event, GemMoving hides the comet and waits for the static event, and Activate shows it
 * again at the gem's new position and unhooks itself. Disabling the object also drops its GUI and
 * level-failed handlers, which OnEnable restores.
 */
using UnityEngine;

public class ScaleComet : MonoBehaviour {

    private float _length;
    private Gem gem;

    public float baseLength = 2f;
    public float zshift = -0.05f;

    public float length
    {
        get { return _length; }
        set
        {
            // Scales relative to the current length, so with the base length 2, setting 4 gives a
            // multiplier of 2 and doubles both start lifetime and start speed.
            float multiplier = value / _length;
            GetComponent<ParticleSystem>().startLifetime *= multiplier;
            GetComponent<ParticleSystem>().startSpeed *= multiplier;
            _length = value;
        }
    }

    //Call it when the comet stays alone
   public void RemoveActions()
    {
        if (gem != null)
        {
            gem.OnGemStatic -= Activate;
            gem.OnGemMoving -= GemMoving;
            gem = null;
        }
    }

    void Activate()
    {
        // Enabling first runs OnEnable, so the GUI and level-failed handlers are attached again
        // before the comet is moved.
        gameObject.SetActive(true);
        LinkGem(gem);
        gem.OnGemStatic -= Activate;
    }

    public void LinkGem(Gem g)
    {
        gameObject.transform.position = new Vector3(g.transform.position.x, g.transform.position.y, g.transform.position.z + zshift);
        gem = g;
    }

    void GemMoving()
    {
        gameObject.SetActive(false);
        gem.OnGemStatic += Activate;
        gem.OnGemMoving -= GemMoving;
    }
    void GemFall()
    {
        gameObject.SetActive(false);
    }

    public void WaitForGem(Gem g)
    {
        g.OnGemStatic += Activate;
        gem = g;

    }

    public void WaitForFall(Gem g)
    {
        g.OnGemMoving += GemMoving;
        gem = g;

    }


    public void GuiSwitched(bool b)
    {
        if (b)
            GetComponent<ParticleSystem>().Play();
        else
            GetComponent<ParticleSystem>().Stop();
    }


    void Awake()
    {
        _length = baseLength;

        GetComponent<Renderer>().sortingLayerName = "Effects";
    }

    void OnEnable()
    {
        SwitchGui.switchgui.OnGuiSwitched += GuiSwitched;
        Board.board.OnLevelFailed += GemFall;
    }
    void OnDisable()
    {
        SwitchGui.switchgui.OnGuiSwitched -= GuiSwitched;
        Board.board.OnLevelFailed -= GemFall;
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
