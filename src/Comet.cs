/*
 * Drives the per-mode hint on a puzzle board. SetHintType picks a start and end gem by fixed
 * indices into Board.board.gems and flags them, then either spawns comet particle prefabs under
 * this object or switches to blinking UI and graph indicators. Show and UnHideComet turn the main
 * particle and the extra particles in othercommets on or off together, and Show records starttime,
 * which Update checks against autoStopDelay. StartShow, StartHint and StopHint send the hint to
 * the start gem's flag or to the blink components, depending on isHintOnGem. SetHintType has to
 * run first, since the other methods read the gems and particle it assigns.
 */
using UnityEngine;
using System.Collections.Generic;

public class Comet : MonoBehaviour {

	// One possible link from/to the cell matching the hint
	public Gem startGem;
	public Gem endGem;

	//The particle of the hint
	public GameObject particleComet;
	//The ui hint visual effect
	public GameObject UIHintOn;
	//The graph hint visual effect
	public GameObject GraphHintOn;
	//The on gem visual effect (selected in inspector)
	public bool isHintOnGem = true;
	//To detect is there is an active comet
	public bool hasactivecomet {
		get{ 
			// Gives false when no particle was created, which is the case in the modes that use UI
			// hints; otherwise it follows the particle's own active flag, so it can differ from
			// isShown.
			if (particleComet == null) {
				return false;
			}
			return(particleComet.activeSelf);
		}
	}
	//Is the hint currently visible?
	public bool isShown;

	//Does this comet automatically stop itself ?
	public bool autoStop;
	//At what time did it start
	public float starttime;
	//In how many seconds should it stop itself ?
	public float autoStopDelay = 12;
	//Sometimes, there can be more than one comet shown, here they are listed
	public List<GameObject> othercommets = new List<GameObject>();

	//Let's position this comet so that the bird appears from one gem of our choice
	public void SetPositionNear(Gem g1)
	{		
		// Moving this object also moves the particles that SetHintType parented to it, and each
		// particle keeps its offset from this object.
		GetComponent <Transform>().position = new Vector3(g1.transform.position.x, g1.transform.position.y, g1.transform.position.z);
	}

	//Let's show the link
	public void StartHint()
	{
		isShown = true;
		// The blink indicators are used only when the hint is not drawn on a gem; in gem mode only
		// isShown changes. Each target is null-checked because some modes clear GraphHintOn or get
		// UIHintOn by a lookup that can find nothing.
		if (!isHintOnGem) {
			if (UIHintOn != null) {
				UIHintOn.GetComponent<ShowHintoOnMe> ().StartBlink ();
			}
			if (GraphHintOn != null) {
				GraphHintOn.GetComponent<ComboIndicator> ().StartBlink ();
			}
		}
	}

	//Let's hide the link
	public void StopHint()
	{
		isShown = false;
		// Undoes StartHint under the same isHintOnGem condition, so the same indicators that
		// started blinking are stopped.
		if (!isHintOnGem) {
			if (UIHintOn != null) {
				UIHintOn.GetComponent<ShowHintoOnMe> ().StopBlink ();
			}
			if (GraphHintOn != null) {
				GraphHintOn.GetComponent<ComboIndicator> ().StopBlink ();
			}
		}
	}
	//Show or hide the link between two gems by showing or hiding the bird
	public void Show(bool doShow) {
		// isShown is set even when there is no particle, so it can read true while hasactivecomet
		// stays false.
		isShown = doShow;
		if (particleComet != null) {
			particleComet.SetActive (doShow);
			// The extra particles are toggled only when a main particle exists.
			foreach (GameObject o in othercommets) {
				if (o != null) {
					o.SetActive (doShow);
				}
			}
			// The timer restarts on both show and hide. For example, Show(true) at 30 s with
			// autoStopDelay 12 lets Update stop the particle from 42 s on.
			starttime=Time.time;
			if (doShow) {
				// In the modes where startGem is null, particleComet is null too, so this line is
				// not reached with a null gem.
				SetPositionNear (startGem);
			}
		}
	}

	public void StartShow()
	{
		// In gem mode the start gem carries the help flag itself. startGem must be set, which only
		// the particle modes of SetHintType do.
		if (isHintOnGem) {
			startGem.helpAboutMe = true;
		} else {
			StartHint ();
		}
	}

	//Hide the link between two gems by turning off the bird
	public void UnHideComet(bool unhide)
	{
		// Unlike Show, this leaves isShown and starttime unchanged and toggles the extras whether
		// or not a main particle exists.
		if (particleComet != null) {
			particleComet.SetActive (unhide);
		}
		foreach (GameObject o in othercommets) {
			o.SetActive (unhide);
		}
	}

	//We have serveral helps and hints in this game, let's choose the one that correspond to the current game mode
	public bool SetHintType(int t) {
		// Every case indexes Board.board.gems with fixed numbers, so the board must already hold
		// enough gems for the mode; case 7 reads index 35, which needs at least 36. Modes 0 to 14
		// return true, and any other value returns false with nothing changed.
		switch (t) {
			//Chill
			case 0:
				// The start and end are the same cell in this mode.
				startGem = Board.board.gems [0];
				endGem = Board.board.gems [0];
				startGem.helpAboutMe = true;
				endGem.IamHelpKiller = true;
				// The prefab is loaded from Resources by path and spawned at the origin. Once it
				// is parented, the position set next is a world position, which becomes its offset
				// from this object.
				particleComet = (GameObject)Instantiate ((GameObject)Resources.Load ("Particles/CometRedHorizontal", typeof(GameObject)), new Vector3 (0, 0, 0), Quaternion.identity);
				particleComet.transform.parent = this.transform;
				particleComet.transform.position = new Vector3 (0.0f, 0.0f, -0.2f);
				particleComet.name = "ParticleComet";
				particleComet.GetComponent<ParticleSystem>().playbackSpeed=0.3125f;	
				particleComet.GetComponent<Renderer>().sortingLayerName="Effects";
				return true;
			//Easy Puzzle
			case 1:
				startGem = Board.board.gems [2];
				endGem = Board.board.gems [12];
				startGem.helpAboutMe = true;
				endGem.IamHelpKiller = true;
				particleComet = (GameObject)Instantiate ((GameObject)Resources.Load ("Particles/CometRedPurple", typeof(GameObject)), new Vector3 (0, 0, 0), Quaternion.identity);
				particleComet.transform.parent = this.transform;
				particleComet.transform.position = new Vector3 (0.0f, 0.0f, -0.2f);
				particleComet.name = "ParticleComet";
				// This mode plays at 0.625, twice the 0.3125 used by all other particle modes.
				particleComet.GetComponent<ParticleSystem>().playbackSpeed=0.625f;
				// The particle renders on the "Effects" sorting layer; every spawned particle in
				// this switch gets the same layer.
				particleComet.GetComponent<Renderer>().sortingLayerName="Effects";
				return true;					
			//Primed
			case 2:
				// No particle is used here. StartHint runs at once, so the blink begins when the
				// mode is chosen, without waiting for StartShow.
				startGem = null;
				endGem = Board.board.gems [15];
				endGem.IamHelpKiller = true;
				isHintOnGem = false;
				particleComet = null;
				StartHint ();
				return true;
			//Frenzy	
			case 3:
				startGem = null;
				endGem = Board.board.gems [3];
				endGem.IamHelpKiller = true;
				isHintOnGem = false;
				particleComet = null;
				GraphHintOn = null;
				// This mode drops the graph indicator and finds the UI target by object name; if
				// the lookup finds nothing, StartHint skips it through its null check.
				UIHintOn = GameObject.Find ("TurnsLeftUI");
				StartHint ();
				return true;
			//Zen
			case 4:
				startGem = null;
				endGem = Board.board.gems [0];
				// Zen flags every gem on the board as a help killer, so the endGem line after the
				// loop sets a flag that is already set.
				foreach (Gem g in Board.board.gems) {
					g.IamHelpKiller = true;
				}
				endGem.IamHelpKiller = true;
				isHintOnGem = false;
				particleComet = null;
				GraphHintOn = null;
				StartHint ();
				return true;
			//Beginner 3x3
			case 5:
				startGem = Board.board.gems [0];
				endGem = Board.board.gems [5];
				startGem.helpAboutMe = true;
				endGem.IamHelpKiller = true;
				particleComet = (GameObject)Instantiate ((GameObject)Resources.Load ("Particles/CometWhiteHorizontal", typeof(GameObject)), new Vector3 (0, 0, 0), Quaternion.identity);
				particleComet.transform.parent = this.transform;
				particleComet.transform.position = new Vector3 (-.0045f, -0.0095f, -0.05f);
				particleComet.name = "ParticleComet";
				particleComet.GetComponent<ParticleSystem>().playbackSpeed=0.3125f;
				particleComet.GetComponent<Renderer>().sortingLayerName="Effects";
				return true;
			//CLassic 5x5
			case 6:
				startGem = Board.board.gems [27];
				endGem = Board.board.gems [26];
				startGem.helpAboutMe = true;
				endGem.IamHelpKiller = true;
				particleComet = (GameObject)Instantiate ((GameObject)Resources.Load ("Particles/CometRedPurple2", typeof(GameObject)), new Vector3 (0, 0, 0), Quaternion.identity);
				particleComet.transform.parent = this.transform;
				particleComet.transform.position = new Vector3 (0.0f, 0.0f, -0.2f);
				particleComet.name = "ParticleComet";
				particleComet.GetComponent<ParticleSystem>().playbackSpeed=0.3125f;
				// Only cases 6 and 7 turn autoStop on, and case 8 turns it off. Every other mode
				// keeps whatever autoStop and autoStopDelay already held.
				autoStop = true;
				autoStopDelay = 12.0f;
				particleComet.GetComponent<Renderer>().sortingLayerName="Effects";
				return true;			
			//Intruder
			case 7:
				startGem = Board.board.gems [35];
				endGem = Board.board.gems [28];
				startGem.helpAboutMe = true;
				endGem.IamHelpKiller = true;
				particleComet = (GameObject)Instantiate ((GameObject)Resources.Load ("Particles/CometBlackHorizontal", typeof(GameObject)), new Vector3 (0, 0, 0), Quaternion.identity);
				particleComet.transform.parent = this.transform;
				particleComet.transform.position = new Vector3 (-0.045f, -0.055f, -0.5f);
				particleComet.name = "ParticleComet";
				particleComet.GetComponent<ParticleSystem>().playbackSpeed=0.3125f;
				autoStop = true;
				autoStopDelay = 12.0f;
				particleComet.GetComponent<Renderer>().sortingLayerName="Effects";
				return true;			
			//Beginner 4x4
			case 8:
				startGem = Board.board.gems [1];
				endGem = Board.board.gems [4];
				startGem.helpAboutMe = true;
				endGem.IamHelpKiller = true;
				particleComet = (GameObject)Instantiate ((GameObject)Resources.Load ("Particles/CometYellowHorizontal", typeof(GameObject)), new Vector3 (0, 0, 0), Quaternion.identity);
				particleComet.transform.parent = this.transform;
				particleComet.transform.position = new Vector3 (-.004f, 0.0095f, -0.05f);
				particleComet.name = "ParticleComet";
				particleComet.GetComponent<ParticleSystem>().playbackSpeed=0.3125f;
				autoStop = false;
				particleComet.GetComponent<Renderer>().sortingLayerName="Effects";
				return true;
			//Ant Trail
			case 9:
				startGem = Board.board.gems [12];
				endGem = Board.board.gems [12];
				startGem.helpAboutMe = true;
				endGem.IamHelpKiller = true;
				//four possible links
				particleComet = (GameObject)Instantiate ((GameObject)Resources.Load ("Particles/CometBlueDown", typeof(GameObject)), new Vector3 (0, 0, 0), Quaternion.identity);
				particleComet.transform.parent = this.transform;
				particleComet.transform.position = new Vector3 (0.0f, 0.0f, -0.2f);
				particleComet.name = "ParticleComet";
				particleComet.GetComponent<ParticleSystem>().playbackSpeed=0.3125f;
				particleComet.GetComponent<Renderer>().sortingLayerName="Effects";


				// Each extra particle is parented like the main one, so SetPositionNear carries it
				// along.
				GameObject p = (GameObject)Instantiate ((GameObject)Resources.Load ("Particles/CometBlueRight", typeof(GameObject)), new Vector3 (0, 0, 0), Quaternion.identity);
				p.transform.parent = this.transform;
				p.transform.position = new Vector3 (0.0f, 0.0f, -0.2f);
				p.name = "ParticleComet1";
				p.GetComponent<ParticleSystem>().playbackSpeed=0.3125f;

				// othercommets is only appended to and never cleared, so calling SetHintType again
				// adds more extras to the same list.
				othercommets.Add (p);
				p.GetComponent<Renderer>().sortingLayerName="Effects";

				p = (GameObject)Instantiate ((GameObject)Resources.Load ("Particles/CometBlueLeft", typeof(GameObject)), new Vector3 (0, 0, 0), Quaternion.identity);
				p.transform.parent = this.transform;
				p.transform.position = new Vector3 (0.0f, 0.0f, -0.2f);
				p.name = "ParticleComet2";
				p.GetComponent<ParticleSystem>().playbackSpeed=0.3125f;
				othercommets.Add (p);
				p.GetComponent<Renderer>().sortingLayerName="Effects";

				p = (GameObject)Instantiate ((GameObject)Resources.Load ("Particles/CometBlueUp", typeof(GameObject)), new Vector3 (0, 0, 0), Quaternion.identity);
				p.transform.parent = this.transform;
				p.transform.position = new Vector3 (0.0f, 0.0f, -0.2f);
				p.name = "ParticleComet3";
				p.GetComponent<ParticleSystem>().playbackSpeed=0.3125f;
				othercommets.Add (p);
				p.GetComponent<Renderer>().sortingLayerName="Effects";
				return true;	
			//Intuitif
			case 10:
				startGem = null;
				endGem = Board.board.gems [2];
				endGem.IamHelpKiller = true;
				isHintOnGem = false;
				particleComet = null;
				StartHint ();
				return true;
			//Classique
			case 11:
				startGem = null;
				endGem = Board.board.gems [0];
				foreach (Gem g in Board.board.gems) {
					g.IamHelpKiller = true;
				}
				endGem.IamHelpKiller = true;
				isHintOnGem = false;
				particleComet = null;
				GraphHintOn = null;
				StartHint ();
				return true;
				//Spinners
			case 12:
				startGem = Board.board.gems [14];
				endGem = Board.board.gems [22];
				startGem.helpAboutMe = true;
				endGem.IamHelpKiller = true;
				particleComet = (GameObject)Instantiate ((GameObject)Resources.Load ("Particles/CometOrangeRight1", typeof(GameObject)), new Vector3 (0, 0, 0), Quaternion.identity);
				particleComet.transform.parent = this.transform;
				particleComet.transform.position = new Vector3 (0.0f, 0.0f, -0.2f);
				particleComet.name = "ParticleComet";
				particleComet.GetComponent<ParticleSystem>().playbackSpeed=0.3125f;
				particleComet.GetComponent<Renderer>().sortingLayerName="Effects";


				// Unlike Ant Trail, the Spinners extras get their own fixed offsets instead of
				// sharing the main particle's position.
				GameObject p1 = (GameObject)Instantiate ((GameObject)Resources.Load ("Particles/CometOrangeRight6", typeof(GameObject)), new Vector3 (0, 0, 0), Quaternion.identity);
				p1.transform.parent = this.transform;
				p1.transform.position = new Vector3 (1.1f, 0.9f, -0.2f);
				p1.name = "ParticleComet2";
				p1.GetComponent<ParticleSystem>().playbackSpeed=0.3125f;

				othercommets.Add (p1);
				p1.GetComponent<Renderer>().sortingLayerName="Effects";

				p1 = (GameObject)Instantiate ((GameObject)Resources.Load ("Particles/CometOrangeUp", typeof(GameObject)), new Vector3 (0, 0, 0), Quaternion.identity);
				p1.transform.parent = this.transform;
				p1.transform.position = new Vector3 (1.0f, 0.06f, -0.2f);
				p1.name = "ParticleComet3";
				p1.GetComponent<ParticleSystem>().playbackSpeed=0.3125f;
				othercommets.Add (p1);
				p1.GetComponent<Renderer>().sortingLayerName="Effects";
				return true;
			//ThinkAlike 3x3
			case 13:
				startGem = Board.board.gems [0];
				endGem = Board.board.gems [5];
				startGem.helpAboutMe = true;
				endGem.IamHelpKiller = true;
				particleComet = (GameObject)Instantiate ((GameObject)Resources.Load ("Particles/CometBlueGreenHorizontal", typeof(GameObject)), new Vector3 (0, 0, 0), Quaternion.identity);
				particleComet.transform.parent = this.transform;
				particleComet.transform.position = new Vector3 (0.0f, 0.0f, -0.2f);
				particleComet.name = "ParticleComet";
				particleComet.GetComponent<ParticleSystem>().playbackSpeed=0.3125f;
				particleComet.GetComponent<Renderer>().sortingLayerName="Effects";
				return true;
			// Same pattern as case 13, with a different end gem, start gem and prefab.
			case 14:
				startGem = Board.board.gems [1];
				endGem = Board.board.gems [5];
				startGem.helpAboutMe = true;
				endGem.IamHelpKiller = true;
				particleComet = (GameObject)Instantiate ((GameObject)Resources.Load ("Particles/CometBluePurple", typeof(GameObject)), new Vector3 (0, 0, 0), Quaternion.identity);
				particleComet.transform.parent = this.transform;
				particleComet.transform.position = new Vector3 (0.0f, 0.0f, -0.2f);
				particleComet.name = "ParticleComet";
				particleComet.GetComponent<ParticleSystem>().playbackSpeed=0.3125f;
				particleComet.GetComponent<Renderer>().sortingLayerName="Effects";
				return true;	
		}
		// Reached only for a mode number no case handles.
		return false;
	}
		
	void Awake()
	{
	}
	// Use this for initialization
	void Start () {
	}

	// Update is called one per frame
	void Update () {
		//Stop the particle after enough time
		if (particleComet != null && autoStop &&((Time.time-starttime) >= autoStopDelay)) {
			// This stops only the main particle system, not the extras. Its GameObject stays
			// active, so hasactivecomet still reads true. The check passes on every frame after
			// the delay, until Show resets starttime.
			particleComet.GetComponent<ParticleSystem>().Stop();
		}
	}
}
