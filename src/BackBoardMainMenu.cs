/*
 * Main-menu backdrop that takes part in the skin system. On Start it resets GameControl's skin
 * registry, registers itself and the scenery, and then asks GameControl to apply the current skin
 * to everything registered.
 */
using UnityEngine;

public class BackBoardMainMenu : MonoBehaviour, ISkinner {

    public GameObject scenery;

    public int skinid
    {
        get { return GameControl.control.skinid; }
    }

    public void changeskin(int id)
    {
        // The id argument is ignored; the material always comes from GameControl's current
        // skinfolder.
        Material mat = Resources.Load(GameControl.control.skinfolder + "BackGround") as Material;
        GetComponent<Renderer>().material = mat;
    }

    public void addMeToControl()
    {
        GameControl.control.objectstoskin.Add(this);
    }

	void Start () {
        // Clearing first leaves only this scene's two objects in the registry before the skin is
        // applied.
        GameControl.control.objectstoskin.Clear();
        addMeToControl();
        scenery.GetComponent<SetUpScenery>().addMeToControl();
        GameControl.control.changeskin(GameControl.control.skinid);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
