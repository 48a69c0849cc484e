/*
 * Sets the in-game help buttons at each turn start the board reports. In levels whose type
 * contains Lucky_winner0, it offers extra moves on the last turn when not in competition mode. In
 * other levels, it offers to show the next move while stored moves remain, help is closed and the
 * earlier moves were correct. The placeholder button is shown whenever the offered button is
 * hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpButton : MonoBehaviour
{
    public GameObject nobutton, plusmoves, showturn, compitbutton, restartbutton, closebutton;

    public HelpButton()
    {
    }

    void TurnBegan()
    {
        if (LevelSettings.levelsettings.leveltype.Contains("Lucky_winner0"))
        {
            if ((Board.board.turnsLeft ==1) && (!GameControl.control.isCompit))
            {
                ActivatePlusTurn(true);
            }
        }
        else
        {            
            if (Board.board.turnNumber < LevelSettings.levelsettings.moves.Length && !Board.board.isHelpOpened &&
            Board.board.wereMovesCorrect)
            {
                ActivateShowMove(true);
            }
            else
            {
                ActivateShowMove(false);
            }
        }
        
    }

    public void ActivateCompit(bool b)
    {
        compitbutton.SetActive(b);
        restartbutton.SetActive(!b);
        nobutton.SetActive(!b);
        closebutton.SetActive(b);
    }
    
    public void RemoveButtons()
    {
        nobutton.SetActive(true);
        showturn.SetActive(false);
        plusmoves.SetActive(false);
    }

    void ActivatePlusTurn(bool b)
    {
        nobutton.SetActive(!b);
        plusmoves.SetActive(b);
    }

    void ActivateShowMove(bool b)
    {
        nobutton.SetActive(!b);
        showturn.SetActive(b);
    }

    void OnEnable()
    {
        // Subscribed here and removed in OnDisable, so a disabled panel gets no turn events.
        Board.board.OnTurnBegan += TurnBegan;
    }

   

    void Start()
    {
        ActivateCompit(GameControl.control.isCompit);
    }

    void OnDisable()
    {
        Board.board.OnTurnBegan -= TurnBegan;
    }

    void Update()
    {
    }
}
