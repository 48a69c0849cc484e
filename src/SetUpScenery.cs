using UnityEngine;

/// <summary>
/// The scenery behind the board, skinned like the other pieces.
/// </summary>
public class SetUpScenery : MonoBehaviour, ISkinner {

	public int skinid {
		get { return GameControl.control.skinid; }
	}

	public void changeskin(int id) {
		Material mat = Resources.Load(GameControl.control.skinfolder + "Scenery") as Material;
		GetComponent<Renderer>().material = mat;
	}

	public void addMeToControl() {
		GameControl.control.objectstoskin.Add(this);
	}
}
