/*
 * Runs the level's start window: it opens with an animation and hides the gems while it is open.
 * On shutting, it either plays the shut animation or, in tutorial levels, lifts the window up one
 * step per frame until it is within deltamin pixels of the top. After the lift, the hint index
 * decides which parts of the game UI are switched on. Board events reopen the window with a
 * help-ignored or level-failed label. The final screen shuts the window without starting the UI on
 * deactivation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartMessage : MonoBehaviour
{

    public float transfertime = 1.5f;
    [SerializeField]
    Animator animator;
    public bool wasOpen, wasStarted;
    public int deltamin = 5;
    public bool isLandscape = true;
    public GameObject label, hint, helpIgnored, levelFailed;
    bool needLift, wasLifted, isShutting, isFailed;
    float initialDistance;
    public GameObject portraitPanel;
    bool isReopen;

	public StartMessage()
	{
	}

	/// <summary>
	/// Computes (screen height − window height) / 2 − y: a 1000-pixel screen, a 400-high window and
	/// y of 100 give 200. When not landscape, it also subtracts the panel height.
	/// </summary>
	float distanceAbove
	{
		get
		{
            if (isLandscape)
            {
                return (Screen.height - GetComponent<RectTransform>().sizeDelta.y) / 2.0f
                           - direction * GetComponent<RectTransform>().anchoredPosition.y;
            }
            else
            {
                return (Screen.height - GetComponent<RectTransform>().sizeDelta.y) / 2.0f
                           - direction * GetComponent<RectTransform>().anchoredPosition.y - panelHeight;
            }
		}
	}

    /// <summary>
    /// When the portrait panel is inactive, its height is multiplied by what CorrectScale returns
    /// for the current resolution type; with no panel assigned, the height counts as 0.
    /// </summary>
    float panelHeight
    {
        get
        {
            if (portraitPanel == null)
            {
                return 0.0f;
            }
            if (portraitPanel.activeSelf)
            {
                return portraitPanel.GetComponent<RectTransform>().sizeDelta.y;
            }
            else
            {
                return portraitPanel.GetComponent<RectTransform>().sizeDelta.y * 
                    portraitPanel.GetComponent<ScaleImageToSceen>().CorrectScale(GameControl.control.ScreenResolutionType);
            }
        }
    }

	int direction
	{
		get
		{
            return 1;
		}
	}

    float xShift
    {
        get
        {
            if (isLandscape)
            {
                return 0.0f;
            }
            else
            {
                return 10;
            }
        }
    }

    /// <summary>
    /// Covers the distance measured at Lift in transfertime seconds, so 200 pixels over 1.5 s at 60
    /// fps moves about 2.2 pixels a frame.
    /// </summary>
    float stepperFrame
	{
		get
		{
			return direction * initialDistance * Time.deltaTime/transfertime;
		}
	}

    public bool isTutorial
    {
        get
        {
            return LevelSettings.levelsettings.HintIndex > 0;
        }
    }

    bool checkDistanceAbove()
    {
        // Stores the result in needLift, so the lift stops on the first frame the gap falls below
        // deltamin.
        needLift = distanceAbove >= deltamin;
        return needLift;
    }

    public void OpenWindow()
    {

        // wasOpen stops repeated calls from replaying the open animation; HelpIgnored and ShowFail
        // clear it so the window can reopen.
        if (!wasOpen)
        {
            GameControl.control.ActivateGems(false);
            animator.Play("Window open");
            wasOpen = true;
        }
    }



    public void ShutWindow()
    {



        // Does nothing while a lift is running or after one has finished.
        if (needLift ||wasLifted)
        {
            return;
        }
        
        GameControl.control.ActivateGems(true);
        if (isTutorial)
        {
            Lift();
        }
        else
        {
            // A reopened help or fail window is not shut here, whereas ClickShut shuts it
            // regardless.
            if (!isReopen)
                animator.SetBool("Shut", true);
        }
    }

    public void ClickShut()
    {
        if (needLift || wasLifted)
        {
            return;
        }

        GameControl.control.ActivateGems(true);
        if (isTutorial)
        {
            Lift();
        }
        else
        {
            animator.SetBool("Shut", true);
        }
    }

    /// <summary>
    /// Clears isReopen so that later ShutWindow calls animate the shut again; tutorial windows are
    /// left open.
    /// </summary>
    void ShutNow()
    {
        if (!isTutorial)
        {
            animator.SetBool("Shut", true);
            isReopen = false;
        }
    }

    void _ShutNow()
    {
        // Marks the shut as coming from the final screen, so Deactivate skips starting the game
        // UI.
        isShutting = true;
        animator.SetBool("Shut", true);
    }

    public void SetLebelActive(bool b)
    {
        label.SetActive(b);
    }
		

    public void DeactivateLabel()
    {   
        label.SetActive(false);
        hint.SetActive(false);
        helpIgnored.SetActive(false);
        levelFailed.SetActive(false);
    }

    /// <summary>
    /// Picks one label: the fail or help-ignored label when reopened, otherwise the tutorial hint
    /// or the normal label.
    /// </summary>
    public void ActivateLabel()
    {
        if (isReopen)
        {
            if (isFailed)
            {
                levelFailed.SetActive(true);
            }
            else
            {
                helpIgnored.SetActive(true);
            }
        }
        else
        {
            if (isTutorial)
            {
                hint.SetActive(true);
            }
            else
            {
                label.SetActive(true);
            }
        }
    }

    public void Deactivate()
    {
        if (!isShutting)
        {
            StartGUI();
        }
        gameObject.SetActive(false);
    }

    void AfterLift()
    {
        wasLifted = true;
        // The hint index selects which extra UI parts appear after the lift; 17 and 25 share a
        // case, and other indexes switch nothing.
        switch (LevelSettings.levelsettings.HintIndex)
        {
            case 98:
                StartGUINoTurns();
                NoGold();
                break;
            case 12: // Turns left
                StartGUI();
                GUIElementSwitch.theSwitch.Switch(UInames.TurnsLeftHint, true);
                NoGold();
                break;
            case 99: // Gold and help
                StartGUI();
                GUIElementSwitch.theSwitch.Switch(UInames.GoldHint, true);
                GUIElementSwitch.theSwitch.Switch(UInames.HelpHint, true);
                break;
            case 17:
            case 25: //target left
                StartGUI();
                GUIElementSwitch.theSwitch.Switch(UInames.TargetLeftHint, true);
                break;
        }
    }

    void NoGold()
    {
        GUIElementSwitch.theSwitch.Switch(UInames.GoldIcon, false);
        GUIElementSwitch.theSwitch.Switch(UInames.MoreGold, false);
    }

    public void StartGUINoTurns()
    {
        StartGUI();
        GUIElementSwitch.theSwitch.Switch(UInames.TurnsImage, false);
        GUIElementSwitch.theSwitch.Switch(UInames.TurnsLeftUI, false);
        GUIElementSwitch.theSwitch.Switch(UInames.TargetLeftHint, true);
    }

    public void StartGUI()
    {
        GUIElementSwitch.theSwitch.Switch(UInames.LandscapePanel, true);
        GUIElementSwitch.theSwitch.Switch(UInames.DownPanel, true);
        // The gold icon and more-gold button are switched on only when the screen is not
        // landscape.
        if (!LadscapeToPortrait.landscapeToPortrait.isLandscape)
        {
            GUIElementSwitch.theSwitch.Switch(UInames.GoldIcon, true);
            GUIElementSwitch.theSwitch.Switch(UInames.MoreGold, true);
        }
        GUIElementSwitch.theSwitch.Play(UInames.TurnsImage);
    }

    public void Adjust(bool b)
    {
    }

    void SetForGems()
    {
        // Aligns the window horizontally with the gems' screen position, shifted 10 pixels when
        // not landscape, and widens it to the gems' screen width plus 20.
        GetComponent<RectTransform>().anchoredPosition = new Vector2(Camera.main.WorldToScreenPoint(Board.board.gemsPosition).x 
                                                                     + xShift, GetComponent<RectTransform>().anchoredPosition.y);
        GetComponent<RectTransform>().sizeDelta = new Vector2(Board.board.gemsScreenSize.x + 20.0f,
                                                              GetComponent<RectTransform>().sizeDelta.y);
    }

    public void HelpIgnored()
    {
        isReopen = true;
        wasOpen = false;
        animator.SetBool("Shut", false);
        animator.Play("Window open");
    }

    public void Lift()
    {
        // Records the starting gap, so each frame's step is a fixed fraction of it.
        initialDistance = distanceAbove;
        needLift = true;
    }

    void LiftOneStep()
    {
        GetComponent<RectTransform>().anchoredPosition = new Vector2 (GetComponent<RectTransform>().anchoredPosition.x,
                                                                      GetComponent<RectTransform>().anchoredPosition.y + stepperFrame);
    }

#region LevelFail
    
    void ShowFail()
    {
        DeactivateLabel();
        // Reopens the way HelpIgnored does, but first hides all labels and sets the failure flag
        // so ActivateLabel shows the fail label.
        isReopen = true;
        wasOpen = false;
        isFailed = true;
        animator.SetBool("Shut", false);
        animator.Play("Window open");
    }

    #endregion

	void OnDisable()
	{
        SwitchGui.switchgui.OnShowFinal -= _ShutNow;
        Board.board.OnHelpIgnored -= HelpIgnored;
        Board.board.OnLevelFailed -= ShowFail;
        LadscapeToPortrait.landscapeToPortrait.OnTransform -= Adjust;
	}

	void OnEnable()
	{
        // Each board, switch and orientation subscription here is removed again in OnDisable.
        SwitchGui.switchgui.OnShowFinal += _ShutNow;
        Board.board.OnHelpIgnored += HelpIgnored;
        Board.board.OnLevelFailed += ShowFail;
        LadscapeToPortrait.landscapeToPortrait.OnTransform += Adjust;
	}

	void Start()
    {
        // Only a window that has not yet opened is placed over the gems and set to the Window non
        // state.
        if (!wasOpen)
        {
            SetForGems();
            animator.Play("Window non");
        }

    }

    void Update()
    {
        // Moves one step per frame while lifting and runs AfterLift once the gap drops below
        // deltamin.
        if (needLift)
        {
            if (!checkDistanceAbove())
            {
                AfterLift();
            }
            else
            {
                LiftOneStep();
            }
        }
    }
}
