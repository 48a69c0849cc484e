using UnityEngine;
using UnityEngine.UI;

public class TurnsLeftCount : MonoBehaviour {

	[SerializeField] private GameObject turnesLeftImage;
	
	private Animator animator;
	
	public float LowTurnsPercent = 0.25f;
	
	/// <summary>
	/// True at one turn or fewer, or when the remaining share of the level's turns is at most
	/// LowTurnsPercent; e.g. 5 of 20 is 0.25, which counts as low.
	/// </summary>
	public bool isLast
	{
		get{
			if(Board.board.turnsLeft <= 1)
				return true;
			if(Board.board.turnsLeft/(float)LevelSettings.levelsettings.Turns <= LowTurnsPercent)
				return true;
			return false;
		}
	}
	
	void Awake()
	{
		// turnesLeftImage must carry an Animator, since Update sets LastTurns on it every frame.
		animator = turnesLeftImage.GetComponent<Animator>();
	}
	
	void Update () 
	{
		GetComponent<Text>().text = Board.board.turnsLeft.ToString();
		animator.SetBool("LastTurns",isLast);
	}
}
