using UnityEngine;
using System.Collections.Generic;
using GoogleMobileAds; 
using GoogleMobileAds.Api;

public class Board : MonoBehaviour, ISkinner {
	public event System.Action OnTurnBegan;
	public event System.Action OnHelpIgnored;
	public event System.Action OnLevelFailed;
	public List<Gem> gems = new List<Gem>();
	public int GridWidth;
	public int GridHeight;
	public GameObject gemPrefab;
	public float swapRate = 2f;
	public Gem LastGem;
	public Vector3 gem1Start, gem1End, gem2Start, gem2End;
	public bool isSwapping;
	public Gem gem1, gem2;
	public float startTime;
	public bool isMatched;
	public int AmountToMatch = 3;
	public Gem GemSource;
	public bool isColoring;
	public List<Gem> GemsToColor = new List<Gem>();
	List<Gem> GemsLeft = new List<Gem>();
	List<Gem> GemsRight = new List<Gem>();
	List<Gem> GemsUp = new List<Gem>();
	List<Gem> GemsDown = new List<Gem>();
	public GameObject ProgressBar;
	public GameObject ProgressUI;

	public bool isRotating;
	public int gemsToGen;
	List<Gem> gems4Match = new List<Gem>();

	public int TargetLeft = 20;
	public int turnsLeft;
	
	public AudioClip failSound;
	public AudioClip selectSound;
	public AudioClip victorySound;
	public AudioClip levelCompleteSound;
	public AudioClip fallSound;
	public AudioSource source;
	
	public bool isRestarting;
	public GameObject TargetIndicatorPrefab;
	public GameObject TargetIndicator;
	bool isSuccess;
		
	public int tries;
	
	private BannerView bannerView; //new banner

	
	public Board() { }
	public bool mustRotate = true;
	public List<ComboIndicator> triesindicator = new List<ComboIndicator>();
	public Color theblack;
	public GameObject backboard;
	public GameObject backcube;
	public GameObject backcubeborder;
    public GameObject finalcube;
	public GameObject[] helpers;
	public GameObject helpHolderPrefab;
	public float playIdleDelay = 5;
	public string matchColor = string.Empty;
	private bool levelwithoutfinal = false;
	private float idle_time;
	public int yShift = -4;
	public int targetSurplus;
	
	private int plusmovetier;
	int gemsBetweenWhites;
	public bool wereMovesCorrect = true;
	
	private bool HolesFixed;
	private int holecount;
	private int holes;
	public int gemsInMatch {
		get {
			if (gemsBetweenWhites>0) return gemsBetweenWhites;
			return gems4Match.Count;
		}
	}
	public int turnNumber {
		get {
			return LevelSettings.levelsettings.Turns - turnsLeft;
		}
	}
	
	/**
	 * Method to track time and push help out
	 */ 
	public float idletime {
		get {
			return this.idle_time;
		}
		set {
			this.idle_time = value;
		}
	}
	
	/**
	 * Method to find out z-distance from camera to a grid of gems
	 */ 
	public float cameraZ
	{
		get {
			return Camera.main.transform.position.z-transform.position.z;
		}
	}
	
	public int XGridOffset
	{
		get {
			return Mathf.RoundToInt(GridWidth/4);
		}
	}
	
	public int YGridOffset
	{
		get {
			return Mathf.RoundToInt((8-GridHeight)/2);
		}
	}
	
	/**
	 * @var float - Get world screen x-position of first gem in a grid
	 */
	
	public float LeftCorner {
		get {
			return Camera.main.WorldToScreenPoint(gems[0].transform.position).x;
		}
	}
	/**
	 * @var Vector3 - Get world position of left-down corner point of grid
	 */
	 
	 public Vector3 LeftDown {
	 	get {
			return gemsPosition-gemsSize/2;
		}
	 }
	 
	 /**
	 * @var Vector3 - Get world position of right-top corner point of grid
	 */
	 
	 public Vector3 RightUP {
	 	get {
			return gemsPosition+gemsSize/2;
		}
	 }
	 
	  /**
	 * @var Vector3 - Get screen size of gem grid
	 */
	 
	 public Vector2 gemsScreenSize {
		get {
			return new Vector2(
				Camera.main.WorldToScreenPoint(RightUP).x-Camera.main.WorldToScreenPoint(LeftDown).x,
				Camera.main.WorldToScreenPoint(RightUP).y-Camera.main.WorldToScreenPoint(LeftDown).y
			);
		}
	 }
	 
	/**
	 * @var float - Workaround for camera offset due glitches
	 */
	 
	 public float YCameraOffset {
		get {
			switch (GridHeight)
			{
				case 0:
				case 1:
					return -4.1f;
				case 2:
				case 3:
				case 4:
					return -2.65f;
				case 5:
					return -2.25f;
				case 6:
					return -1.6f;
				case 7:
					return -1f;
				case 8:
					return -0.7f;
				case 9:
					return -0.1f;
				case 10:
					return 0.4f;
				case 11:
					return 1f;
				case 12:
					return 1.5f;
				
				
				default:
				return -0.5f;
			}
		}
	}
	/**
	 * @var float - Workaround for horizontal camera offset due glitches
	 */
	 
	 public float XCameraOffset {
		get {
			switch (GridWidth)
			{
				case 0:
				case 1:
					return 0.3f;
				case 2:
				case 3:
				case 4:
					return 0.5f;
				case 5:
					return 1.11f;
				case 6:
					return 1.59f;
				case 7:
					return 2.15f;
				case 8:
					return 1.62f;
				case 9:
					return 2.15f;
				case 10:
					return 2.15f;
				case 11:
					return 2.15f;
				case 12:
					return 2.15f;
				
				default:
				return 2.1f;
			}
		}
	}
	 
	 /**
	 * @var Vector3 - Get world center position of grid
	 */ 
	 public Vector3 gemsPosition {
	 	get {
			Vector3 Position = (gems[0].transform.position+gems[gems.Count-1].transform.position)/2;
			return Position;
		}
	 }
	
	/**
	 * @var Vector3 - Get world size of gem grid
	 */ 
	 public Vector3 gemsSize {
		get {
			float X = gems[gems.Count-1].transform.position.x-gems[0].transform.position.x;
			float Y = gems[gems.Count-1].transform.position.y-gems[0].transform.position.y;
			return new Vector3(X+1.5f,Y+1.5f,1);
		}
	}
	
	public void ResetNeighbours() {
		foreach (Gem g in gems) {
			g.ResetNeighbours();
		}
	}
	
	public bool AreAllHolesSet {
		get {
			foreach (Gem g in gems) {
				if (g.ShouldBeHole) return false;
			}
			return true;
		}
	}
	
	public void PlusMove() {
		turnsLeft++;
		plusmovetier++;
		GameControl.control.LogEvent("Plus 1 move ",new Dictionary<string,string>{
			{"Level: ",GameControl.control.currentLevel.ToString()}
		});
	}
	
	public void TurnHelp() {
		if (LevelSettings.levelsettings.moves.Length>turnNumber) {
			GameControl.control.LogEvent(
				"Turn help ",
				new Dictionary<string,string>{
					{
						"Level: "+GameControl.control.currentLevel.ToString(),
						"Turn: "+turnNumber.ToString()
					}
				}
			);
			int HelperNo = (int)LevelSettings.levelsettings.moves[turnNumber].z;
			int GemNo = (int)LevelSettings.levelsettings.moves[turnNumber].x;
			if ((HelperNo>=0)&(HelperNo<helpers.Length)){
				helpers[HelperNo].SetActive(true);
				helpers[HelperNo].GetComponent<ScaleComet>().LinkGem(gems[GemNo]);
				helpers[HelperNo].GetComponent<ParticleSystem>().startColor = GemColors.gemColors.GetColor(gems[GemNo].color);
				helpers[HelperNo].GetComponent<ParticleSystem>().playbackSpeed = 0.4f;
				helpers[HelperNo].GetComponent<ScaleComet>().length = LevelSettings.levelsettings.moves[turnNumber].y;
				if (!gems[GemNo].isStatic) {
					helpers[HelperNo].SetActive(false);
					helpers[HelperNo].GetComponent<ScaleComet>().WaitForGem(gems[GemNo]);
				} else {
					helpers[HelperNo].GetComponent<ScaleComet>().WaitForFall(gems[GemNo]);
				}
			}
		}
	}
	
	public bool isHelpOpened {
		get {
			if (!GameControl.control.helps.ContainsKey(Application.loadedLevel-1)) return false;
			return (
				(GameControl.control.helps[Application.loadedLevel-1]>=turnNumber)
			);
		}
	}
	
	private void RemoveHelp() {
		for (int i=0;i<helpers.Length;i++) {
			helpers[i].GetComponent<ScaleComet>().RemoveActions();
			helpers[i].SetActive(false);
		}
	}
	
	/**
	 * @var int - Price for plus move
	 */
	 
	 public int plusMovePrice {
	 	get {
			return GameControl.control.plusMovePrice(plusmovetier);
		}
	 }
	
	/**
	 * @var int - Price of turn help
	 */
	 
	 public int helpTurnPrice {
	 	get {
			return GameControl.control.TurnHelPrice(turnNumber);
		}
	 }
	 
	public int skinid {
		get {
			return GameControl.control.currentSkinId;
		}
	}
	
	public void changeskin(int id) {
		Material mt;
		if (this.backboard!=null) {
			mt =  Resources.Load(GameControl.control.skinfolder+"BackGround") as Material;
			this.backboard.GetComponent<Renderer>().material = mt;
		}
		
		if (this.backcube!=null) {
			mt =  Resources.Load(GameControl.control.skinfolder+"BackGround") as Material;
			this.backcube.GetComponent<Renderer>().material = mt;
		}
		
		if (this.backcubeborder!=null) {
			mt =  Resources.Load(GameControl.control.skinfolder+GameObject.Find("LevelSettings").GetComponent<LevelSettings>().TargetColor) as Material;
			this.backcubeborder.GetComponent<Renderer>().material = mt;
		} 
	}
	
	public void addMeToControl(){
		GameControl.control.objectstoskin.Add(this);
	}
private void ShowSmallBanner()
    {
		
		if (GameControl.control.showAdd) {
			#if UNITY_ANDROID
 				string adUnitId = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
			#elif UNITY_IPHONE
 				string adUnitId = "YOUR_IOS_BANNER_AD_UNIT_ID";
			#else 
				string adUnitId = "unexpected_platform";
			#endif

			this.bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.BottomRight);
			if (GameControl.control.bannerlevel < Application.loadedLevel)
			{
				AdRequest request = new AdRequest.Builder().Build();
				 bannerView.LoadAd(request);
			}
		}
    }
	
	public void DestroySmallBanner() {
		try
		{
			if (this.bannerView != null) {
				this.bannerView.Destroy();
			}
		}
		catch(System.Exception ex)
		{
			Debug.Log(ex.Message);
		}
    }
	
	public void SetTriesIndication(int t) {
	}
	
	public void SetFinalCube() {
		GameObject fincbe = finalcube;
		Vector3 cmp = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.pixelWidth/2,Camera.main.pixelHeight/2,10));
		fincbe.transform.position = new Vector3(cmp.x, cmp.y, fincbe.transform.position.z);
	}
	
	public void SetBackCube() {
		GameControl.control.ActivateGems(true);
		GUIElementSwitch.theSwitch.Element(UInames.StartMessage).GetComponent<StartMessage>().OpenWindow();
		
		SwitchGui.switchgui.AddStranger(backboard);
		/**
		 * Try to show help
		 */ 
		if (isHelpOpened) {
			TurnHelp();
		}
		/**
		 * Event to rise before turn is started
		 */ 
		if (OnTurnBegan!=null) OnTurnBegan();
		GameObject backCube = Instantiate(Resources.Load("Prefabs/BackCube",typeof(GameObject))
			as GameObject,gemsPosition,Quaternion.identity) as GameObject;
		backCube.name = "BackCube";
		backCube.transform.parent = transform;
		backCube.transform.position = new Vector3(
			gemsPosition.x+GridWidth*0.021f,
			gemsPosition.y+0.06f,
			gemsPosition.z+0.75f
		);
		backCube.transform.localScale = new Vector3(
			gemsSize.x*1.03f,
			gemsSize.y*1.03f,
			0.05f
		);
		backCube.AddComponent<MoveZ>();
		backCube.GetComponent<MoveZ>().defdirection = 1;
		backCube.GetComponent<MoveZ>().track = 2f;
		backCube.GetComponent<MoveZ>().framesinroad = 1f;
		backCube.GetComponent<MoveZ>().framesclick = 1f;
		backCube.GetComponent<MoveZ>().positionnearstart = true;
		backCube.GetComponent<Renderer>().sortingLayerName = "AfterBack";
		Material mt =  Resources.Load(GameControl.control.skinfolder+"BackGround") as Material;
		backCube.GetComponent<Renderer>().material = mt;
		this.backcube = backCube;
		SwitchGui.switchgui.AddStranger(backCube);
		backCube = Instantiate(Resources.Load("Prefabs/BackCube",typeof(GameObject))
			as GameObject,gemsPosition,Quaternion.identity) as GameObject;
		backCube.name = "BackCubeBorder";
		backCube.transform.parent = transform;
		backCube.transform.position = new Vector3(
			gemsPosition.x+GridWidth*0.021f+0.01f,
			gemsPosition.y+0.064f,
			gemsPosition.z+0.81f
		);
		backCube.transform.localScale = new Vector3(
			gemsSize.x*1.03f+0.26f,
			gemsSize.y*1.03f+0.26f,
			0.05f
		);
		backCube.AddComponent<MoveZ>();
		backCube.GetComponent<MoveZ>().defdirection = 1;
		backCube.GetComponent<MoveZ>().track = 2f;
		backCube.GetComponent<MoveZ>().framesinroad = 1f;
		backCube.GetComponent<MoveZ>().framesclick = 1f;
		backCube.GetComponent<MoveZ>().positionnearstart = true;
		backCube.GetComponent<Renderer>().sortingLayerName = "BackGround";
		mt = Resources.Load(GameControl.control.skinfolder+GameObject.Find("LevelSettings").GetComponent<LevelSettings>().TargetColor)
			as Material;
		backCube.GetComponent<Renderer>().material = mt;
		this.backcubeborder = backCube;
		SwitchGui.switchgui.AddStranger(backCube);
	}
	
	private void Awake() {
		board = this;
		source = GetComponent<AudioSource>();
	}
	
	private void HoleMade() {
		holecount++;
		if (holecount>=holes) {
			TakeHoles();
		}
	}
	
	void Start () {
		startTime = 0f;
		idle_time = Time.time;
		if(gems.Count>0)
		{
			for(int i = 0;i<gems.Count;i++)
			{
				Destroy(gems[i]);
			}
			gems.Clear();
		}
		GameControl.control.objectstoskin.Clear();
		addMeToControl();
		GameObject.Find("Scenery").GetComponent<SetUpScenery>().addMeToControl();
		GameControl.control.changeskin(GameControl.control.skinid);
		GameControl.control.GetInterstitial();
		GameObject.Find("DownHolder").GetComponent<BottomHolder>().Activate(true);
		GridWidth = LevelSettings.levelsettings.GridWidth;
		GridHeight = LevelSettings.levelsettings.GridHeight;
		
		gemsToGen = LevelSettings.levelsettings.MaxGem;
		turnsLeft = LevelSettings.levelsettings.Turns;
		GameObject.Find("Combo").GetComponent<Combo>().Activate(LevelSettings.levelsettings.isCombo);
        GameControl.control.ActivateGems(false);
		for (int y = 0; y < GridHeight; y++) {
			for (int x = 0; x < GridWidth; x++) {
				GameObject gem = Instantiate(
					gemPrefab, 
					new Vector3((float)(x - XGridOffset), (float)(y - 2), 0), 
					Quaternion.identity
				) as GameObject;
				gem.transform.parent = this.gameObject.transform;
				gem.GetComponent<Renderer>().sortingLayerName = "Gems";
				int color = LevelSettings.levelsettings.Lines[x,y];
				gem.GetComponent<Gem>().CreateGem(color);
				gems.Add(gem.GetComponent<Gem>());
				gem.GetComponent<Gem>().mynumber = gems.Count - 1;
				if (color == -2) {
					gem.GetComponent<Gem>().OnHoleMade += HoleMade;
					holes ++;
				}
				
				gemsToGen --;
			}
		}
		GameObject helpholder = Instantiate(
			helpHolderPrefab,
			new Vector3(0,0,0),
			Quaternion.identity
		) as GameObject;
		helpholder.name = "HelpHolder";
		StartTargetUI();
		if (GameObject.Find("LevelSettings").GetComponent<LevelSettings>().CometType>=0) {
			GameObject.Find("HintComet").GetComponent<Comet>().SetHintType(
				GameObject.Find("LevelSettings").GetComponent<LevelSettings>().CometType
			); 
		}
		TargetLeft = LevelSettings.levelsettings.TargetNumber;
		isRestarting = false;
		ShowSmallBanner();

    }

    public void StartTargetUI() 
    {
    }

	
	public void KillHelp() {
		if (!GameObject.Find("HintComet").GetComponent<Comet>().isHintOnGem) {
			GameObject.Find("HintComet").GetComponent<Comet>().StopHint();
		} else {
			GameObject.Find("HintComet").GetComponent<Comet>().Show(false);
		}
	}
	
	public void StatusMessage(int msgindex) {
		if (GameObject.Find("LevelSettings").GetComponent<LevelSettings>().CometType>=0) {
			KillHelp();
		}
	}

	public void TakeHoles() {
		Debug.Log("Taking holes");
		
		List<Gem> ActiveHoles = new List<Gem>();
		//Searching for holes that are source of black spread;
		foreach (Gem g in gems) {
			if (g.isActiveHole) {
				g.myActiveHole = g;
				ActiveHoles.Add(g);
			}
		}
		List<Gem> Permanent = ActiveHoles;
		while (ActiveHoles.Count > 0) {
			List<Gem> ActiveHolesList = new List<Gem>();
			foreach (Gem g in ActiveHoles) {
				List<Gem> NewActivePassives = g.SpreadActiveHole();
				if (NewActivePassives != null) {
					foreach (Gem gg in NewActivePassives) {
						ActiveHolesList.Add(gg);
					}
				}
			}
			ActiveHoles = ActiveHolesList;
		}
		
		foreach (Gem g in Permanent) {
			foreach (Gem gg in gems) {
				if ((gg.myActiveHole == g) & (!g.MyPassiveHoles.Contains(gg)) & (gg != g)) g.MyPassiveHoles.Add(gg);
			}
		}
		
		foreach (Gem s in gems) {
			s.SetGemsBellow();
		}
	}

	public int GemCollumnSift(Gem g) {
		int shift = g.YCoord;
		foreach (Gem t in gems) {
			if ((t.isMatched) & (t.XCoord == g.XCoord) & (t.YCoord < shift)) {
				shift = t.YCoord;
			}
		}
		g.collumShift = shift;
		return shift;
	}
	
	public void TakeGem(Gem g) {
		if ((g.IamHelpKiller)&&(GameObject.Find("HintComet").GetComponent<Comet>().isShown))
			KillHelp();
		g.NormalizeSpin();
		if (gemsToGen > 0) {
			g.transform.position = new Vector3(g.transform.position.x, g.transform.position.y + GridHeight+yShift-g.collumShift,g.transform.position.z);
			g.CreateGem(-1);
			gemsToGen--;
		} else {
			g.isMatched = false;
			g.transform.position = new Vector3(g.transform.position.x, g.transform.position.y, g.transform.position.z-3f);
			int i = gems.Count-1;
			while (i>0) {
				if (gems[i].XCoord == g.XCoord) {
					gems[i].transform.position = new Vector3(gems[i].transform.position.x, gems[i].transform.position.y + 0.02f, gems[i].transform.position.z);
					i = 0;
				} else {
					i--;
				}
			}
		}
	}
	
	public void GetDragLists(Gem g) {
		GemsLeft.Clear();
		GemsRight.Clear();
		GemsUp.Clear();
		GemsDown.Clear();
		for (int i=0; i<gems.Count;i++) {
			if (g.XCoord == gems[i].XCoord) {
				if (g.YCoord > gems[i].YCoord) GemsDown.Add(gems[i]);
				if (g.YCoord < gems[i].YCoord) GemsUp.Add(gems[i]);
			}
			if (g.YCoord == gems[i].YCoord) {
				if (g.XCoord > gems[i].XCoord) GemsLeft.Add(gems[i]);
				if (g.XCoord < gems[i].XCoord) GemsRight.Add(gems[i]);
			}
		}
	}
	
	public void ClearGemsToColor() {
		matchColor = string.Empty;
		gemsBetweenWhites = 0;
		foreach(Gem g in gems4Match) {
			g.StopRotation();
		}
		gems4Match.Clear();
		for(int i=0;i<GemsToColor.Count;i++) {
			if ((!isMatched) & (isColoring)) {
			
				GemsToColor[i].RevertColor();
			}
			GemsToColor[i].UseSelector(false);
			GemsToColor[i].NextColor = GemsToColor[i].color;
			GemsToColor[i].ChangeNextColor(GemsToColor[i].color);
		}
		GemsToColor.Clear();
	}
	
	public bool ChekGemsToColor(Gem g) {
		ClearGemsToColor();
		if (g != GemSource) {	
			if (GemsLeft.Contains(g)) {
				for(int i=0;i<GemsLeft.Count;i++) {
					if (g.XCoord<=GemsLeft[i].XCoord) {
						GemsToColor.Add(GemsLeft[i]);
						GemsLeft[i].ChangeNextColor(GemSource.color);
						GemsLeft[i].UseSelector(true);
					}
				}
				return true;
			} else if (GemsRight.Contains(g)) {
				for(int i=0;i<GemsRight.Count;i++) {
					if (g.XCoord>=GemsRight[i].XCoord) {
						GemsToColor.Add(GemsRight[i]);
						GemsRight[i].ChangeNextColor(GemSource.color);
						GemsRight[i].UseSelector(true);
					}
				}
				return true;
			} else if (GemsUp.Contains(g)) {
				for(int i=0;i<GemsUp.Count;i++) {
					if (g.YCoord>=GemsUp[i].YCoord) {
						GemsToColor.Add(GemsUp[i]);
						GemsUp[i].ChangeNextColor(GemSource.color);
						GemsUp[i].UseSelector(true);
					}
				}
				return true;
			} else if (GemsDown.Contains(g)) {
				for(int i=0;i<GemsDown.Count;i++) {
					if (g.YCoord<=GemsDown[i].YCoord) {
						GemsToColor.Add(GemsDown[i]);
						GemsDown[i].ChangeNextColor(GemSource.color);
						GemsDown[i].UseSelector(true);
					}
				}
				return true;
			} else {
				ClearGemsToColor();
				return false;
			}
		} else {
			ClearGemsToColor();
			return false;
		}
	}
	
	public void SwapGems(Gem currentGem) {
		if (LastGem == null) {
			LastGem = currentGem;
		} else if (LastGem == currentGem) {
			LastGem = null;
		} else if (LastGem.IsNeighborWith(currentGem)) {
			string storedColor = currentGem.color;
			if (currentGem.AddColor(LastGem) != storedColor) {
				gem2 = LastGem;
				gem1 = currentGem;
					if (LastGem.color != "Black") CheckMatch();
				currentGem.ToggleSelector();
			} else {
				LastGem.ToggleSelector();
				LastGem = currentGem;
			}
		} else {
			LastGem.ToggleSelector();
			LastGem = currentGem;
		}
	}
	
	public Vector3 MoveMade() {
		Vector3 move = new Vector3(0,0,0);
		// [x] = number of gem to move
		move.x = GemSource.mynumber;
		// [y] = length from selected gem
		move.y = GemsToColor.Count;
		// [z] = directoin 0 - right, 1 - down, 2 - left, 3 - up
		int r = GemsToColor[GemsToColor.Count-1].XCoord - GemSource.XCoord;
		int v = GemsToColor[GemsToColor.Count-1].YCoord - GemSource.YCoord;
		if (v==0) {
			if (r>0) {
				move.z = 0;
			} else {
				move.z = 2f; 
			}
		} else {
			if (v>0) {
				move.z = 3f;
			} else {
				move.z = 1f;
			}
		}
		return move;
	}
	
	bool isHelpActive {
		get {
			for (int i=0;i<helpers.Length;i++) {
				if (helpers[i].activeSelf) return true;
			}
			return false;
		}
	}
	
	public void EndColoring() {
		isColoring = false;
		if (GemsToColor.Count > 0) {
			bool wasMovesCorrect = wereMovesCorrect;
			Vector3 move = MoveMade();
			if (LevelSettings.levelsettings.moves.Length>turnNumber) {
				wereMovesCorrect = (wereMovesCorrect)&(move == LevelSettings.levelsettings.moves[turnNumber]);
				if (wereMovesCorrect) {
						GameControl.control.LogEvent(
							"Correct move, level: "+GameControl.control.currentLevel,
							new Dictionary<string,string>{
								{"Turn: ",turnNumber.ToString()},
								{"Gem: ",move.x.ToString()},
								{"Length: ",move.y.ToString()},
								{"Diretion: ",move.z.ToString()}
							}
						);
					} else {
						GameControl.control.LogEvent(
							"Wrong move, level: "+GameControl.control.currentLevel.ToString(),
							new Dictionary<string,string>{
								{"Turn: ",turnNumber.ToString()},
								{"Gem: ",move.x.ToString()},
								{"Length: ",move.y.ToString()},
								{"Diretion: ",move.z.ToString()}
							}
						);
					}
			} else {
				wereMovesCorrect = false;
				GameControl.control.LogEvent(
					"Move, level: "+GameControl.control.currentLevel.ToString(),
					new Dictionary<string,string>{
						{"Turn: ",turnNumber.ToString()},
						{"Gem: ",move.x.ToString()},
						{"Length: ",move.y.ToString()},
						{"Diretion: ",move.z.ToString()}
					}
				);
			}
			if ((wasMovesCorrect)&(!wereMovesCorrect)&(isHelpActive)) {
				GUIElementSwitch.theSwitch.Switch(UInames.StartMessage,true);
				if (OnHelpIgnored!=null) OnHelpIgnored();
			}
		}
		if (LastGem != GemSource) {
			if (GemSource.color != "White") {
				if (GemsToColor.Count > 0) {
					turnsLeft--;
	
					CheckMatch();
					if (!isMatched) {
						GameObject.Find("Combo").GetComponent<Combo>().ResetCombo();
					} else {
						foreach(Gem g in gems) {
							if (g.isMatched) {
								GemCollumnSift(g);
							}
						}
						GameObject.Find("Combo").GetComponent<Combo>().AddCombo();
					}
				}
			} else if ((LastGem.color == "White") & (GemsToColor.Count>=2)) {
				turnsLeft --;
				for (int i=0;i<GemsToColor.Count;i++) {
					if (!GemsToColor[i].isHole) GemsToColor[i].isMatched = true;
				}
				GameObject.Find("Combo").GetComponent<Combo>().ResetCombo();
				GemSource.isMatched = true;
				foreach(Gem g in gems) {
							if (g.isMatched) {
								GemCollumnSift(g);
							}
						}
				isMatched = true;
			}
		}
		ClearGemsToColor();
		RemoveHelp();
		if ((isHelpOpened)&(wereMovesCorrect)) TurnHelp();
		if (OnTurnBegan!=null) OnTurnBegan();
		GemSource.UseSelector(false);
		GemSource = null;
	}
	
	public void GenerateWhite(int num) {
		int whiteCount = 0;
		int attemptCount = 0;
		while((whiteCount < num)&(attemptCount<gems.Count)) {
			int i = Random.Range(0,gems.Count);
			if (gems[i].color != "White") {
				gems[i].ChangeColor("White");
				gems[i].isRotating = true;
				whiteCount ++;
			} else {
				attemptCount ++;
			}
		}
	}
	
	public void ChekTwoWhites() {
		if ((GemSource == null)|(LastGem == null)|(GemsToColor == null)) return;
		if ((GemSource.color != "White")|(LastGem.color != "White")|(GemsToColor.Count < 2)) return;
		for(int j=0;j<GemsToColor.Count;j++) {
			if ((!GemsToColor[j].isHole)&(!gems4Match.Contains(GemsToColor[j]))) gems4Match.Add(GemsToColor[j]);
		}
		Dictionary<string,int> Stats = new Dictionary<string, int>();
		foreach(Gem g in gems4Match) {
			g.RotateMe();
			if (!Stats.ContainsKey(g.color)) {
				Stats.Add(g.color,1);
			} else {
				Stats[g.color]++;
			}
		}
		gemsBetweenWhites = 0;
		if (Stats.ContainsKey(LevelSettings.levelsettings.TargetColor)) {
			matchColor = LevelSettings.levelsettings.TargetColor;
			gemsBetweenWhites = Stats[LevelSettings.levelsettings.TargetColor];
		} else {
			foreach(KeyValuePair<string,int> k in Stats) {
				if (k.Value>gemsBetweenWhites) {
					gemsBetweenWhites = k.Value;
					matchColor = k.Key;
				}
			}
		}
	}
	
	public void CheckMatch() {
		// check 4 row/collumn match
		for(int i=0;i<GemsToColor.Count;i++) {
			if (GemsToColor[i].color != "Black") {
				
				List<Gem> MatchList = new List<Gem>();
				ConstractMatchList(GemsToColor[i].color,GemsToColor[i],GemsToColor[i].XCoord,GemsToColor[i].YCoord,ref MatchList);
				FixMatchList(GemsToColor[i],MatchList);
			}
		}
		// set up rotaton of matched gems
		foreach(Gem g in gems4Match)  {
			g.RotateMe();
		}
	}
	
	public void ConstractMatchList(string color, Gem gem, int XCoord, int YCoord, ref List<Gem> MatchList) {
		if (gem == null) return;
		if (gem.color != color) return;
		if (MatchList.Contains(gem)) return;
		MatchList.Add(gem);
		if ((XCoord == gem.XCoord)|(YCoord == gem.YCoord)) {		
			foreach(Gem g in gem.Neighbors) {
				if (g.color != "Black") {
					ConstractMatchList(color,g,XCoord,YCoord,ref MatchList);
				}
			}
		}
	}

	public void FixMatchList(Gem gem, List<Gem> ListToFix) {
			if (matchColor!=LevelSettings.levelsettings.TargetColor) matchColor = gem.color;
		List<Gem> xMatch = new List<Gem>();
		List<Gem> yMatch = new List<Gem>();
		bool theSameX = true;
		bool theSameY = true;

 		for(int j=0;j<ListToFix.Count;j++)  {
			if (gem.XCoord == ListToFix[j].XCoord) {
				xMatch.Add(ListToFix[j]);
			}
			if (gem.YCoord == ListToFix[j].YCoord) {
				yMatch.Add(ListToFix[j]);
			}
		}
		for (int j=0;j<xMatch.Count;j++) {
			if (!xMatch[j].samecolor) theSameX = false;
		}
		for (int j=0;j<yMatch.Count;j++) {
			if (!yMatch[j].samecolor) theSameY = false;
		}
		if ((xMatch.Count >= AmountToMatch)&(!theSameX)) {
			if (!isColoring) isMatched = true;
			for(int i=0;i<xMatch.Count;i++) {
				if (!isColoring) xMatch[i].isMatched = true;
				if ((xMatch[i].color == matchColor)&(!gems4Match.Contains(xMatch[i]))) {
					gems4Match.Add(xMatch[i]);
				}
			}
		} 
		if ((yMatch.Count >= AmountToMatch)&(!theSameY)) {
			if (!isColoring) isMatched = true;
			for(int i=0;i<yMatch.Count;i++) {
				if (!isColoring) yMatch[i].isMatched = true;
				if ((yMatch[i].color == matchColor)&(!gems4Match.Contains(yMatch[i]))) {
					gems4Match.Add(yMatch[i]);
				}
			}
		}
	}
	
	public void MoveGem(Gem gemToMove, Vector3 toPos, Vector3 fromPos) {
		Vector3 centerPoint = (fromPos + toPos)*.5f;
		centerPoint -= new Vector3(0,0,0.1f);
		Vector3 fromPointRelCenter = fromPos - centerPoint;
		Vector3 toPointRelCenter = toPos - centerPoint;
		float fractionDone = (Time.time - startTime) / swapRate;
		gemToMove.transform.position = Vector3.Slerp(fromPointRelCenter, toPointRelCenter, fractionDone);
		gemToMove.transform.position += centerPoint;
	}
	
	public void MoveNegGem(Gem gemToMove, Vector3 toPos, Vector3 fromPos) {
		Vector3 centerPoint = (fromPos + toPos)*.5f;
		centerPoint -= new Vector3(0,0,-0.1f);
		Vector3 fromPointRelCenter = fromPos - centerPoint;
		Vector3 toPointRelCenter = toPos - centerPoint;
		float fractionDone = (Time.time - startTime) / swapRate;
		gemToMove.transform.position = Vector3.Slerp(fromPointRelCenter, toPointRelCenter, fractionDone);
		gemToMove.transform.position += centerPoint;
	}
	
	public void TogglePhysics(bool isOn) {
		for(int i=0;i<gems.Count;i++) {
			gems[i].GetComponent<Rigidbody>().isKinematic = isOn;
		}
	}
	
	public static Board board;
	
	public bool FailLevel(float timing) {
		if (startTime <= 0) {
			if (failSound!=null) {
				source.volume = 0.2f;
				source.clip = failSound;
				source.Play();
			}

			GUIElementSwitch.theSwitch.Switch(UInames.StartMessage,true);
            if (OnLevelFailed!=null)
            {
				OnLevelFailed();
			}
			GameObject.Find("DownHolder").GetComponent<BottomHolder>().Activate(false);
			startTime = Time.time;
			for (int i = 0; i<gems.Count;i++) {
				gems[i].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			}
			return false;
		} else {
			if (timing-startTime <= 2.5f) {
				return false;
			} else {
				startTime = 0;
				return true;
			}
		}
	}
	
	public bool SuccedLevel(float timing) {
		if (startTime <= 0) {
			/**
			 * Checking level to be for first time complete
			 */ 
			levelwithoutfinal = GameControl.control.CompleteLevel(Application.loadedLevel-1,turnsLeft);

            GameControl.control.ShowInterstitial();
            for (int i = 0; i<gems.Count;i++) {
				gems[i].matchRotation = 360f;
				gems[i].isRotating = true;
				gems[i].Selector.SetActive(false);
			}
			isSuccess = true;
			isRotating = true;
			startTime = timing;
			if (!levelwithoutfinal) {
				source.clip = levelCompleteSound;
				source.Play();
			}
		}
		return false;
	}

	public void RestartLevel() {
		turnsLeft = 0;
	}

	public void ResetIdleTime() {
		idletime = Time.time;
	}
	
	void PlayIdle() {
		int i = Mathf.RoundToInt(Random.Range(0f,(float)(gems.Count-1)));//selecting random gem
		gems[i].IdleSelect();
		if (Random.value>0.5f) PlayIdle();
	}
	
	public void playVictory() {
		source.clip = victorySound;
		source.Play();
	}
	
	public void PlayFallSound() {
		if (!source.isPlaying) {
			source.clip = fallSound;
			source.Play();
		}
	}
	
	void PlayTargetColorAnim() {
		GUIElementSwitch.theSwitch.Play(UInames.TargetLeftPanel);
	}

	void Update () {
		if (!HolesFixed) {
			if (AreAllHolesSet) {
				foreach(Gem g in gems) {
					if ((g.isPassiveHole)&(g.MyPassiveHoles.Count<=0)) {
						g.HolesToMother();
					}
				}
				HolesFixed = true;
			}
		}
		if (turnsLeft <= 0 & TargetLeft > 0 & !isMatched && FailLevel(Time.time)) {

            DestroySmallBanner();

            if (GameControl.control.isCompit)
            {
                SwitchGui.switchgui.ShowCompitFinal(false);
            }
            else
            {
                GameControl.control.FailLevel(Application.loadedLevel - 1);

                Application.LoadLevel(Application.loadedLevel);
            }

		}
		if (TargetLeft <= 0) {
			SuccedLevel(Time.time);
		}
		if (isSuccess & !isRotating) {
			DestroySmallBanner();
			isSuccess = false;
			for (int i = 0; i<gems.Count;i++) {
				gems[i].Selector.SetActive(false);
			}

            if (GameControl.control.isCompit)
            {
                SwitchGui.switchgui.ShowCompitFinal(true);
            }
            else
            {
                SwitchGui.switchgui.CompleteLevel(levelwithoutfinal);
            }

		}
		if (isMatched) {
			if (!mustRotate) {
				int s = TargetLeft;
				for (int i = 0; i<gems.Count;i++) {
					if (gems[i].isMatched) {
						if (gems[i].color == LevelSettings.levelsettings.TargetColor) {
							if (TargetLeft>0) {
								TargetLeft--;
							} else {
								targetSurplus++;
							}
							PlayTargetColorAnim();
						}
						TakeGem(gems[i]);
					}
				}
				if (s>TargetLeft) playVictory();
				isMatched = false;
				mustRotate = true;
			} else {
				if (!isRotating) {
					isRotating = true;
					for (int i = 0; i<gems.Count;i++) {
							if (gems[i].isMatched) {
									gems[i].isRotating = true;
							}
					}
				}
			}
		} else {
			if (isSwapping) {
				MoveGem(gem1,gem1End,gem1Start);
				MoveNegGem(gem2,gem2End,gem2Start);
				if (Vector3.Distance(gem1.transform.position,gem1End) < 0.1f | Vector3.Distance(gem2.transform.position,gem2End) < 0.1f) {
					gem1.transform.position = gem1End;
					gem2.transform.position = gem2End;
					gem1.ToggleSelector();
					gem2.ToggleSelector();
					LastGem = null;
					isSwapping = false;
					TogglePhysics(true);
				}
			}
		}
	}
}
