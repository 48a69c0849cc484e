/*
 * Switches the screen between the regular level GUI, the shop and the final GUI by first moving
 * the registered stranger objects through MoveZ, then swapping GUI element groups in Update once
 * strangers[0] reports it is static. Switch and ComeOut set the isMoving, isMovingBack or
 * iscomingout flags. While any flag is set and the readiness flag raised by TextClick or
 * GUIElementSwitch events is true, the regular and shop groups are hidden every frame. It also
 * routes status messages, store prices, gold notices, Facebook button visibility and level loading
 * with a progress bar.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using OnePF;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

public class SwitchGui : MonoBehaviour
{
	public GameObject facebookbutton, facebookGUI,FBAvatar,FBName;
	public UInames[] shopGui = new UInames[0];
	public UInames[] regularGui = new UInames[0];
	public UInames[] finalGui = new UInames[0];

	private bool isMoving, isMovingBack;
	
	/// <summary>
	/// Set in Awake, so the most recently awakened instance is the one other code reaches.
	/// </summary>
	public static SwitchGui switchgui;
	
	
	public bool LevelPanelOnBoard;

	public List<GameObject> strangers = new List<GameObject>();
	public List<GameObject> buybuttons = new List<GameObject>();
	public List<GameObject> portraitbuttons = new List<GameObject>();
	public List<GameObject> outcomers = new List<GameObject>();
	public List<GameObject> purchases = new List<GameObject>();
	public List<GameObject> turnoffAndroid = new List<GameObject>();
	public List<GameObject> portraitOnly;

	public event System.Action OnShowFinal;

	/// <summary>
	/// Strangers beyond the buy buttons; e.g. 7 strangers and 3 buy buttons give 4, and more buy
	/// buttons than strangers gives a negative value.
	/// </summary>
	public int buttonindex {
		get { return strangers.Count - buybuttons.Count; }
	}

	public bool NotClicked {
		get {
			bool b = true;
			// Starts at index 1, so strangers[0] is never checked, and stops before the last
			// buybuttons.Count entries; null entries are skipped, and with nothing checked the
			// result is true.
			for(int i=1; i<strangers.Count - buybuttons.Count; i++)
			{
				if(strangers[i]!=null)
					b &= strangers[i].GetComponent<MoveZ>().NotClicked;
			}
			return b;
		}
	}
	public bool shopActive;
	
	bool iscomingout;

	public GameObject goldGotWindow;
	public GameObject goldGotAmount;
	public GameObject[] prices;

	public GameObject status;
	public GameObject compitWindow;
	public GameObject compitCaptionWin,compitCaptionFail;
	public GameObject startMessage,portretMessage;

	public void AddGold(int g)
	{
		GameControl.control.gold += g;
	}
	void Awake()
	{
		switchgui = this;
		TextClick.ClearEvents();
		// A full click marks the GUI ready to be turned off, which Update acts on while a move is
		// underway.
		TextClick.onFullClicked += Readyforturnof;
	}

	public void ScreenChanged(bool toLandscape)
	{
	}

	/// <summary>
	/// Unsubscribes what Awake and Start added; the GUIElementSwitch, GameControl and
	/// LadscapeToPortrait instances are dereferenced here, so they must still exist when this runs.
	/// </summary>
	void OnDisable()
	{
		TextClick.onFullClicked -= Readyforturnof;
		GUIElementSwitch.theSwitch.OnFinishUIAnim -= Readyforturnof;
		GUIElementSwitch.theSwitch.OnQuitBlock -= NotReady;
		
		GameControl.control.OnGoldGot -= Got;
		GameControl.control.OnGoldSpent -= PlayCoin;
		LadscapeToPortrait.landscapeToPortrait.OnTransform -= ScreenChanged;
	}

	private AsyncOperation async;
	public Slider loadingBar;
	public GameObject loadingImage;
	public GameObject loadingColor;
	public GameObject loadingText;

	/// <summary>
	/// The message methods pass a dictionary index (86, 19, 95 or the given one) to the status
	/// HintPosition and then call AutoStop; the string overload shows its text directly.
	/// </summary>
	public void NeedMoreKeys()
	{
		status.GetComponent<HintPosition>().fixedText = 86;
		status.GetComponent<HintPosition>().AutoStop();
	}

	public void AnyMessage(int index)
	{
		status.GetComponent<HintPosition>().fixedText = index;
		status.GetComponent<HintPosition>().AutoStop();
	}

	public void AnyMessage(string s)
	{
		status.GetComponent<HintPosition>().ShowMessage(s);
	}

	public void ThanksForPurchase()
	{
		status.GetComponent<HintPosition>().fixedText = 19;
		status.GetComponent<HintPosition>().AutoStop();
	}

	public void PurchaseFailed()
	{
		status.GetComponent<HintPosition>().fixedText = 95;
		status.GetComponent<HintPosition>().AutoStop();
	}

	/// <summary>
	/// Exactly one of the win or fail captions is shown, and the result is reported to GameControl
	/// with 2f.
	/// </summary>
	public void ShowCompitFinal(bool win)
	{
		compitWindow.SetActive(true);
		compitCaptionWin.SetActive(win);
		compitCaptionFail.SetActive(!win);
		if(win)
		{
			GameControl.control.SuccesCompit(2f);
		}
		else
		{
			GameControl.control.FailCompit(2f);
		}
	}

	public void RestorePurchases()
	{
		OpenIAB.restoreTransactions();
		status.GetComponent<HintPosition>().ShowMessage(ReadDictionary.dictionary.GetbyIndex(80));
	}

	/// <summary>
	/// Every object in purchases must carry an ItemPurchased component, or the call throws a
	/// NullReferenceException.
	/// </summary>
	public void CheckPurchases()
	{
		foreach(GameObject g in purchases)
		{
			g.GetComponent<ItemPurchased>().ChekPurchase();
		}
	}

	/// <summary>
	/// The amount is ignored; every spend plays the same coin clip.
	/// </summary>
	public void PlayCoin(int gold)
	{
		source.clip = coinclip;
		source.Play();
	}

	/// <summary>
	/// Price slots map to SKU indices by array position, e.g. prices[2] shows GetSkuDetails(2); a
	/// missing SKU shows "--", and price and currency code are joined with no space.
	/// </summary>
	public void ApplyStoreInfo()
	{
		for(int i=0; i<prices.Length; i++)
		{
			SkuDetails s = GameControl.control.GetSkuDetails(i);
			if(s!=null)
			{
				prices[i].GetComponent<Text>().text = s.Price + s.CurrencyCode;
			}else{
				prices[i].GetComponent<Text>().text = "--";
			}
		}
	}

	void Got(int gold)
	{
		goldGotWindow.SetActive(true);
		goldGotAmount.GetComponent<Text>().text = gold.ToString();
	}

	public AudioClip coinclip;
	public AudioSource source;

	private bool isFBLoggedin;

	/// <summary>
	/// Acts only while the level panel is on board. Entering the shop takes the avatar's visibility
	/// as the login state and hides both Facebook objects; leaving shows the login button only if
	/// the avatar was hidden, and the logged-in GUI otherwise. A leave with no earlier enter uses
	/// the default false, so the login button is shown.
	/// </summary>
	private void fbtoShop(bool toShop)
	{
		if(LevelPanelOnBoard)
		{
			if(toShop)
			{
				isFBLoggedin = FBAvatar.activeSelf;
			
				facebookbutton.SetActive(false);
				facebookGUI.SetActive(false);
			}else
			{
				ActivateFBButton(!isFBLoggedin);
			}
		}
	}

	public void ActivateGems(bool b)
	{
		GameControl.control.ActivateGems(b);
	}

	public void Switch(bool toShop)
	{
		// Raised on every switch, in both directions.
		if(OnShowFinal!=null)
			OnShowFinal();
		
		if(toShop)
		{
			if(OnGuiSwitched!=null)
			{
				OnGuiSwitched(false);
			}
		}

		shopActive = toShop;
						
		// isactivecomet is only refreshed when entering the shop with a HintComet present;
		// SetActiveGui(false) later uses it to restore the comet.
		if(GameObject.Find("HintComet")!=null && toShop)
			{
				isactivecomet=GameObject.Find("HintComet").GetComponent<Comet>().hasactivecomet;
				if(isactivecomet)
				{
			
					GameObject.Find("HintComet").GetComponent<Comet>().UnHideComet(false);
				}	
			}	
		// Gems are deactivated in the shop and reactivated on return.
		GameControl.control.ActivateGems(!toShop);
		
		// Only the move starts here; the GUI groups swap later in Update when strangers[0] stops.
		if(toShop)
		{
		isMoving = true;
		foreach(GameObject g in strangers)
		   {
			g.GetComponent<MoveZ>().MoveDirect();
		   }
		}else{
			isMovingBack = true;
			foreach(GameObject g in strangers)
			{
				g.GetComponent<MoveZ>().MoveBack();
			}
		
		}
	}
	
	bool isactivecomet;
	/// <summary>
	/// Set by TextClick full clicks and GUIElementSwitch animation ends, cleared by OnQuitBlock;
	/// Update reads it to hide GUI during moves.
	/// </summary>
	bool isreadyforturnoff;
	/// <summary>
	/// Moves both strangers and outcomers forward and sets iscomingout, so Update shows the final
	/// GUI once strangers[0] is static; the comet is hidden here regardless of its earlier state.
	/// </summary>
	public void ComeOut()
	{
		if(GameObject.Find("HintComet")!=null)
			{
				GameObject.Find("HintComet").GetComponent<Comet>().UnHideComet(false);
				
			}
				iscomingout = true;
				foreach(GameObject g in strangers)
				{
				g.GetComponent<MoveZ>().MoveDirect();
				}
				foreach(GameObject g in outcomers)
				{
					g.GetComponent<MoveZ>().MoveDirect();
				}
	}	
		
	/// <summary>
	/// Hides the regular group and shows the final group; the shop group is left as it is.
	/// </summary>
	public void SetFinalGui()
	{
		for(int i=0; i<regularGui.Length; i++)
		{
			GUIElementSwitch.theSwitch.Switch(this.regularGui[i],false);
		}
		for(int i=0; i<finalGui.Length; i++)
		{
			GUIElementSwitch.theSwitch.Switch(this.finalGui[i],true);
		}
	}

	/// <summary>
	/// Leaves the final group untouched; Update calls this every frame while a move is underway and
	/// the ready flag is set.
	/// </summary>
	public void deActivateGui()
	{
		for(int i=0; i<regularGui.Length; i++)
		   {
		GUIElementSwitch.theSwitch.Switch(this.regularGui[i],false);
		}
		for(int i=0; i<shopGui.Length; i++)
		   {
			GUIElementSwitch.theSwitch.Switch(this.shopGui[i],false);
		}
	}

	private void NotReady()
	{
		isreadyforturnoff = false;
	}
	
	private void Readyforturnof()
	{
		isreadyforturnoff = true;
	}
	
	/// <summary>
	/// Called from Update when a move ends. Leaving the shop raises OnGuiSwitched(true), pairing
	/// with the false that Switch raises on entering; regular and shop groups are always set to
	/// opposite states.
	/// </summary>
	public void SetActiveGui(bool toShop)
	{
		if(!toShop){
			if(OnGuiSwitched!=null)
			{
				OnGuiSwitched(true);
			}
		}
		fbtoShop(toShop);
		for(int i=0; i<regularGui.Length; i++)
		{
			GUIElementSwitch.theSwitch.Switch(this.regularGui[i],!toShop);
		}
		for(int i=0; i<shopGui.Length; i++)
		{
			GUIElementSwitch.theSwitch.Switch(this.shopGui[i],toShop);
		}

		// While the level panel is on board these objects are turned off on every switch, in both
		// directions.
		if(LevelPanelOnBoard)
		{
			foreach(GameObject g in turnoffAndroid)
			{
				g.SetActive(false);
			}
		}
		CheckPurchases();

		if(!toShop)
		{
			AdjustLevelButtons();
		}
		
		if(GameObject.Find("HintComet")!=null && !toShop)
				GameObject.Find("HintComet").GetComponent<Comet>().UnHideComet(isactivecomet);
		}

	/// <summary>
	/// Does nothing unless LevelPanelOnBoard; then an object named LevelPanel with GridLayoutGroup
	/// and LevelGrid components must be active, since it is found by name three times.
	/// </summary>
	public void AdjustLevelButtons()
	{
		if(LevelPanelOnBoard)
		{
			GameObject.Find("LevelPanel").GetComponent<GridLayoutGroup>().BroadcastMessage("SetIndicatorColor");
			GameObject.Find("LevelPanel").GetComponent<GridLayoutGroup>().BroadcastMessage("ActivateMethod");
			GameObject.Find("LevelPanel").GetComponent<LevelGrid>().checkNextPrevious();
			
		}
		
	}
		
	
	/// <summary>
	/// Order matters: strangers[0] is the one Update watches to detect the end of a move, and
	/// NotClicked skips it.
	/// </summary>
	public void AddStranger(GameObject g)
	{
		strangers.Add(g);
	}
	
	public void AddOutComer(GameObject g)
	{
		outcomers.Add(g);
	}
	
	public void Stop()
	{
		foreach(GameObject g in strangers)
		{
			g.GetComponent<MoveZ>().Stop();
		}
		foreach(GameObject g in outcomers)
		{
			g.GetComponent<MoveZ>().Stop();
		}
	}

	public void LoadRandomLevel()
	{
		Application.LoadLevel(GameControl.control.RandomLevel());
	}

	/// <summary>
	/// Level types are looked up at scene number minus one; e.g. scene 5 uses LevelType(4),
	/// matching isLevelLast.
	/// </summary>
	public void LoadNextLevel()
	{
		int num = GameControl.control.leveltoload;
		LoadLevel(num,LevelMap.levelMap.LevelType(num-1));
	}

	/// <summary>
	/// Removes the small banner, then loads scene 1 through the loading bar with a black colour and
	/// dictionary text 1.
	/// </summary>
	public void LoadMenu()
	{
		Board.board.DestroySmallBanner();
		loadingImage.SetActive(true);
		loadingColor.GetComponent<Image>().color = GemColors.gemColors.GetColor("Black");
		loadingText.GetComponent<Text>().text = ReadDictionary.dictionary.GetbyIndex(1);
		StartCoroutine (LoadLevelWithBar (1));
	}
	
	void SetLoading(string type)
	{
		loadingColor.GetComponent<Image>().color = GemColors.gemColors.GetColor(type);
		loadingText.GetComponent<Text>().text = GemColors.gemColors.GetLevelType(type);
	}
	
	/// <summary>
	/// Green levels load at once with no loading screen; other levels show the bar. The check uses
	/// level - 1, while the bar's colour and text come from the type argument.
	/// </summary>
	public void LoadLevel(int level,string type)
	{
		if(LevelMap.levelMap.LevelType(level-1)!="Green")
		{
			loadingImage.SetActive(true);
			SetLoading(type);
			StartCoroutine (LoadLevelWithBar (level));
		}else{
			Application.LoadLevel (level);
		}
	}	
	
	
	/// <summary>
	/// Waits 1.5 seconds so the loading screen is seen, then copies the async load's progress to
	/// the bar each frame until it finishes.
	/// </summary>
	IEnumerator LoadLevelWithBar(int level)
	{
		yield return new WaitForSeconds (1.5f);
		async = Application.LoadLevelAsync (level);
		while(!async.isDone)
		{
			loadingBar.value = async.progress;
				
			yield return null;
		}
	}
	
	/// <summary>
	/// True when the current scene's entry, at build index minus one, has type Orange.
	/// </summary>
	bool isLevelLast
	{
		get{
			return LevelMap.levelMap.LevelType(SceneManager.GetActiveScene().buildIndex-1)=="Orange";
		}
	}
	
	/// <summary>
	/// With nofianl true it goes straight to the next level. Otherwise OnShowFinal fires; for the
	/// last level Z_fin starts loading asynchronously, while ComeOut and deActivateGui still run
	/// through the static instance.
	/// </summary>
	public void CompleteLevel(bool nofianl)
	{
		if(nofianl)
		{
		   LoadNextLevel();
		}else{
			if(OnShowFinal!=null)
				OnShowFinal();
			if(isLevelLast)
			{
				Debug.Log("Loading fin");
				SceneManager.LoadSceneAsync("Z_fin");
			}
				switchgui.ComeOut();
				switchgui.deActivateGui();		
		}
	}

	public void LoginFB()
	{
		
		GameControl.control.CallFBLogin();
	}

	/// <summary>
	/// The login button and the logged-in GUI are set to opposite states; null objects are skipped.
	/// </summary>
	public void ActivateFBButton(bool b)
	{
		Debug.Log("Activating fb button :"+b);
		if(LevelPanelOnBoard)
		{
			if(facebookbutton!=null)
				facebookbutton.SetActive(b);
			if(facebookGUI!=null)
				facebookGUI.SetActive(!b);
		}
	}
	
	
	void Start()
	{
		if(LevelPanelOnBoard)
		{
			GameControl.control.IfFacebookLoggedIn();
		}
		// Only the start message matching the current orientation is shown.
		startMessage.SetActive(LadscapeToPortrait.landscapeToPortrait.isLandscape);
		portretMessage.SetActive(!LadscapeToPortrait.landscapeToPortrait.isLandscape);
		ApplyStoreInfo();
        LadscapeToPortrait.landscapeToPortrait.OnTransform += ScreenChanged;
		// GameObject.Find does not see inactive objects, so both shop panels must be active at
		// start or Find returns null and SetActive throws.
		GameObject.Find("Shop Panel").SetActive(false);
		GameObject.Find("ShopPortrait").SetActive(false);
		GUIElementSwitch.theSwitch.OnFinishUIAnim += Readyforturnof;
		GUIElementSwitch.theSwitch.OnQuitBlock += NotReady;
		GameControl.control.OnGoldGot += Got;
		GameControl.control.OnGoldSpent += PlayCoin;
	}
	

	
	public void ActivateMethod(bool b)
	{
		foreach(GameObject g in strangers)
		   {
		   g.SetActive(b);
		   }
	}
	
	public void ResetGame()
	{
		GameControl.control.ResetGame();
		AdjustLevelButtons();
	}

	/// <summary>
	/// Raised with false when Switch heads to the shop, and with true when SetActiveGui leaves it.
	/// </summary>
	public event BoolParam OnGuiSwitched;

		
	
	// Update is called once per frame
	void Update()
	{
		// Non-short-circuit & on bools gives the same result as &&; while a move is underway and
		// ready is set, the GUI is hidden every frame.
		if((isMoving || isMovingBack || iscomingout) & isreadyforturnoff)
		{
			deActivateGui();
		}
		
		
		// Each phase ends when strangers[0] is static; with an empty list the flags stay set and
		// the GUI is never swapped.
		if(isMoving & strangers.Count > 0)
			{
				if(strangers[0].GetComponent<MoveZ>().isStatic)
				{
					isMoving = false;
					SetActiveGui(true);
				}
			}

		if(isMovingBack & strangers.Count > 0)
		   {
		   if(strangers[0].GetComponent<MoveZ>().isStatic)
		   {
			   isMovingBack = false;
			   SetActiveGui(false);
		   }
		   }
					   
		
		if(iscomingout & strangers.Count > 0)
		   {
			   if(strangers[0].GetComponent<MoveZ>().isStatic)
			   {
				   iscomingout = false;
				   SetFinalGui();
			   }
		   }
		
	
	}
}
