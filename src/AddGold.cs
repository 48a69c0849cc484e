using UnityEngine;

public class AddGold : MonoBehaviour {

	/// <summary>
	/// Adds g directly. A negative g subtracts, and nothing here keeps gold from going below zero.
	/// </summary>
	public void Add(int g)
	{
		GameControl.control.gold += g;
	}	
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
