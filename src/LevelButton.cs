/*
 * Drives one slot of the level map: the slot number plus the menu's shift gives the level, and the
 * level map gives its type. SetButton hides the slot when game data reports no level following the
 * previous one. Otherwise it shows the playable button or the lock and sets the connectors to the
 * neighbouring slots. It also colours and labels the button and sets the completion animation from
 * the recorded tries. SetButton runs in Start and again whenever game data loads or the menu
 * shifts its levels.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelButton : MonoBehaviour
{
    public int number;

    public GameObject button, text, info, previousConnector,
                              previousBlack, previousNon,
                              nextConnector, nextBlack, nextNon,
                              completeAnim,lockbutton, buttonholder;
   
	public LevelButton()
	{
	}

	/// <summary>
	/// Depends on the menu's current shift, so the same slot shows a different level after the
	/// levels move.
	/// </summary>
	public int level
	{
		get
		{
			return MainMenu.mainMenu.LevelWithShift(number);
		}
	}

	public string type
	{
		get
		{
			return LevelMap.levelMap.LevelType(level);
		}
	}

    public void LoadLevel()
    {        
            // Passes the level plus one to the menu's loader, together with the level's type.
            MainMenu.mainMenu.LoadLevel(level + 1, type);
    }

	/// <summary>
	/// Each state shows at most one of the three next-side connector objects; Off hides all three,
	/// and unassigned objects are skipped.
	/// </summary>
	public void SetNext(ConnectorState s)
	{
		switch (s)
		{
			case ConnectorState.Non:
				if (nextConnector != null)
                    nextConnector.SetActive(false);
                if (nextBlack != null)
                    nextBlack.SetActive(false);
                if (nextNon != null)
                    nextNon.SetActive(true);
                break;
			case ConnectorState.Locked:
                if (nextConnector != null)
                    nextConnector.SetActive(false);
                if (nextBlack != null)
                    nextBlack.SetActive(true);
                if (nextNon != null)
                    nextNon.SetActive(false);
				break;
			case ConnectorState.Active:
                if (nextConnector != null)
                    nextConnector.SetActive(true);
                if (nextBlack != null)
                    nextBlack.SetActive(false);
                if (nextNon != null)
                    nextNon.SetActive(false);
			    break;
			case ConnectorState.Off:
                if (nextConnector != null)
                    nextConnector.SetActive(false);
                if (nextBlack != null)
                    nextBlack.SetActive(false);
                if (nextNon != null)
                    nextNon.SetActive(false);
                break;
		}
	}


	/// <summary>
	/// Mirrors SetNext for the connector toward the previous slot.
	/// </summary>
	public void SetPrevios(ConnectorState s)
	{
		switch (s)
		{
			case ConnectorState.Non:
				if (previousConnector != null)
					previousConnector.SetActive(false);
				if (previousBlack != null)
					previousBlack.SetActive(false);
				if (previousNon != null)
					previousNon.SetActive(true);
				break;
			case ConnectorState.Locked:
				if (previousConnector != null)
					previousConnector.SetActive(false);
				if (previousBlack != null)
					previousBlack.SetActive(true);
				if (previousNon != null)
					previousNon.SetActive(false);
				break;
			case ConnectorState.Active:
				if (previousConnector != null)
				    previousConnector.SetActive(true);
				if (previousBlack != null)
					previousBlack.SetActive(false);
				if (previousNon != null)
					previousNon.SetActive(false);
				break;
			case ConnectorState.Off:
				if (previousConnector != null)
					previousConnector.SetActive(false);
				if (previousBlack != null)
					previousBlack.SetActive(false);
				if (previousNon != null)
					previousNon.SetActive(false);
				break;

		}
	}

    /// <summary>
    /// The slot's indicator takes the level's type, which the map's hint reads.
    /// </summary>
    void SetIndicatorColor()
    {
        button.GetComponent<ComboIndicator>().SetColor(type);
    }

    public void UnLockMe()
    {
        MainMenu.mainMenu.ActivateUnlock(level);
    }



    public void SetButton()
    {
        // Checks with level minus one, so the slot appears only when game data reports a level
        // following the previous one; otherwise every part of the slot and both connectors are
        // hidden.
        if (!GameControl.control.doNextLevelExists(level - 1))
        {
            button.SetActive(false);
            lockbutton.SetActive(false);
            buttonholder.SetActive(false);
            completeAnim.SetActive(false);
            SetNext(ConnectorState.Off);
            SetPrevios(ConnectorState.Off);
            return;
        }

        buttonholder.SetActive(true);
        completeAnim.SetActive(true);

        if (GameControl.control.isLevelOpened(level))
        {          
            
            button.SetActive(true);
            lockbutton.SetActive(false);
            SetPrevios(ConnectorState.Active);
            
            // The next connector is active only once the following level is opened; otherwise it
            // shows as locked.
            if (GameControl.control.isLevelOpened(level + 1))
            {
                SetNext(ConnectorState.Active);
            }
            else
            {
                SetNext(ConnectorState.Locked);
            }

            // Overrides the connector chosen above when no level follows this one.
            if (!GameControl.control.doNextLevelExists(level))
            {
                SetNext(ConnectorState.Non);
            }

            // The first level has no predecessor and always links forward as active, which
            // overrides both checks above.
            if (level == 1)
            {
                SetPrevios(ConnectorState.Non);
                SetNext(ConnectorState.Active);
            }
            
            button.GetComponent<Image>().color = GemColors.gemColors.GetColor(type);
            SetIndicatorColor();
            // Green and Orange levels show the info object instead of the level name.
            if (type == "Green" || type == "Orange")
            {
                text.SetActive(false);
                info.SetActive(true);
            }
            else
            {
                text.SetActive(true);
                info.SetActive(false);
                text.GetComponent<Text>().text = GameControl.control.LevelName(level);
            }

            // Levels with a tries entry pass their count to the completion animator and others
            // pass 0; both branches use the idle state.
            if (GameControl.control.tries.ContainsKey(level))
            {
                completeAnim.GetComponent<Animator>().Play("LevelFinished_idle");
                completeAnim.GetComponent<Animator>().SetInteger("tries", GameControl.control.tries[level]);
            }
            else
            {
                completeAnim.GetComponent<Animator>().SetInteger("tries", 0);
                completeAnim.GetComponent<Animator>().Play("LevelFinished_idle");
            }

            // The button's Scipped flag follows whether the level is in the skipped set.
            button.GetComponent<Animator>().SetBool("Scipped", 
                                                    GameControl.control.skipedLevels.Contains(level));
            

        }
        else
        {
            // A locked level shows the lock instead of the button and locked connectors on both
            // sides, with no forward connector when it is the last level.
            button.SetActive(false);
            lockbutton.SetActive(true);            
            completeAnim.GetComponent<Animator>().SetInteger("tries", 0);
            completeAnim.GetComponent<Animator>().Play("LevelFinished_idle");
            SetNext(ConnectorState.Locked);
            SetPrevios(ConnectorState.Locked);
            if (!GameControl.control.doNextLevelExists(level))
            {
                SetNext(ConnectorState.Non);
            }
        }
    }

void OnDisable()
    {
        GameControl.control.OnLoaded -= SetButton;
        MainMenu.mainMenu.OnLevelsMoved -= SetButton;
    }

	void Start()
	{
        // Draws the slot once at start, then again on each game data load and level shift;
        // OnDisable removes both handlers.
        SetButton();
        GameControl.control.OnLoaded += SetButton;
        MainMenu.mainMenu.OnLevelsMoved += SetButton;
	}

	void Update()
	{
        
	}

}
