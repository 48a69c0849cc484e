/*
 * Modal purchase dialogs for an extra move, a help turn, and restarting or stopping a competition.
 * Each Show method opens a window and deactivates gems, and Hide reopens gems and closes every
 * window. The Ok handlers check gold against the price. If there is enough, they subtract it,
 * apply the effect and close. If not, they open the Gold panel and deactivate gems again after a
 * short delay, leaving the dialog open.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyDialog : MonoBehaviour {
    public GameObject dialogWindow;
    public GameObject itemImage;
    public GameObject price;
    public GameObject additionalText;

    public GameObject compitWindow;
    public GameObject compitPrice;

    public GameObject stopCompitWindow;

    public Sprite plusMovessprite;
    public Sprite helpTurnsprite;

    /// <summary>
    /// Chooses which purchase PlusMoveOk performs. It is set only by ShowPlusMove and ShowHelpTurn,
    /// so one of them must run before the Ok button.
    /// </summary>
    private bool isPlusMove;

    public void Show(string newPrice, string newText, Sprite newImage)
    {
        dialogWindow.SetActive(true);
        price.GetComponent<Text>().text = newPrice;
        additionalText.GetComponent<Text>().text = newText;
        itemImage.GetComponent<Image>().sprite = newImage;
        GameControl.control.ActivateGems(false);
    }

    public void ShowPlusMove()
    {
        isPlusMove = true;
        Show(Board.board.plusMovePrice.ToString(), "+1", plusMovessprite);
    }

    public void ShowHelpTurn()
    {
        isPlusMove = false;
        Show(Board.board.helpTurnPrice.ToString(), "1 turn", helpTurnsprite);
    }

    public void ShowCompit()
    {
        compitWindow.SetActive(true);
        compitPrice.GetComponent<Text>().text = GameControl.control.compitRestart.ToString();
        GameControl.control.ActivateGems(false);
    }

    public void ShowStopCompit()
    {
        stopCompitWindow.SetActive(true);
        GameControl.control.ActivateGems(false);
    }

    public void StopCompitOk()
    {
        Hide();
        SwitchGui.switchgui.ShowCompitFinal(false);
    }

    /// <summary>
    /// Runs through Invoke by name, so renaming it breaks the delayed calls below.
    /// </summary>
    void DeactivateGems()
    {
        SwitchGui.switchgui.ActivateGems(false);
    }

    void Reload()
    {
        // Reloads the active scene, which restarts the competition.
        Application.LoadLevel(Application.loadedLevel);
    }

    public void CompitOk()
    {
        if (GameControl.control.gold >= GameControl.control.compitRestart)
        {
            
            Hide();
            // Gold is taken before the delayed reload, and Hide runs first so gems are reactivated
            // before the scene changes.
            GameControl.control.gold -= GameControl.control.compitRestart;//to ban connect
            Invoke("Reload", 0.3f);
            

        } 
        else
        {
            Invoke("DeactivateGems", 0.2f);
            GUIElementSwitch.theSwitch.Switch(UInames.Gold, true);
        }
    }

    public void PlusMoveOk()
    {
        if (isPlusMove)
        {
            // With gold 10 and a price of 15 the difference is -5, so the Gold panel opens instead
            // of buying.
            if (GameControl.control.gold - Board.board.plusMovePrice >= 0)
            {
                GameControl.control.gold -= Board.board.plusMovePrice;
                Board.board.PlusMove();
                GetComponent<HelpButton>().RemoveButtons();
                Hide();
            }
            else
            {
                Invoke("DeactivateGems",0.2f);
                GUIElementSwitch.theSwitch.Switch(UInames.Gold, true);
            }
        }
        else
        {
            if (GameControl.control.gold - Board.board.helpTurnPrice >= 0)
            {

                GameControl.control.gold -= Board.board.helpTurnPrice;
                // The help is recorded under the loaded level index minus one, the same key scheme
                // used for tries elsewhere.
                GameControl.control.AddHelp(Application.loadedLevel - 1);
                Board.board.TurnHelp();
                GetComponent<HelpButton>().RemoveButtons();
                Hide();
            }
            else
            {
                Invoke("DeactivateGems", 0.2f);
                GUIElementSwitch.theSwitch.Switch(UInames.Gold, true);
            }
        }
    }

    public void Hide()
    {
        // Reactivates gems unconditionally, even if only one window was open.
        GameControl.control.ActivateGems(true);
        compitWindow.SetActive(false);
        dialogWindow.SetActive(false);
        stopCompitWindow.SetActive(false);
    }

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
