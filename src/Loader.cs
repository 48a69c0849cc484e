/*
 * Builds a level scene at startup. After saved game data is loaded, it instantiates the board,
 * scenery, the level's bottom piece, an optional hint comet and the canvas at the origin. It then
 * hands the gem prefab to the board and sets flat white ambient lighting.
 */
using UnityEngine;

//Sets up the level scene
public class Loader : MonoBehaviour {

    public GameObject BoardPrefab;
    public GameObject SceneryPrefab;
    public GameObject GemPrefab;

    GameObject BottomPrefab;
    public GameObject CanvasPrefab;

    public GameObject CometPrefab;


    void SetupLight()
    {
        //We set the undeflecting white light
        RenderSettings.skybox = null;
        RenderSettings.ambientSkyColor = Color.white;
        RenderSettings.ambientIntensity = 1.2f;
    }

    void Start () {
        GameControl.control.Load();
        GameControl.control.menulevel = GameControl.control.LeastScipped();


        GameObject board = Instantiate(BoardPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        board.name = "Board";

        GameObject scenery = Instantiate(SceneryPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        scenery.name = "Scenery";

        //If we succeded in chosing somewhat from the levelsettings.bottom variable

        BottomPrefab = Resources.Load("Bottoms/" + GameObject.Find("LevelSettings").GetComponent<LevelSettings>().BottomType) as GameObject;

        // BottomPrefab comes from Resources under Bottoms/ using the BottomType of the scene
        // object named LevelSettings, so that object and resource must exist.
        GameObject downholder = Instantiate(BottomPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        downholder.name = ("DownHolder");

        if (GameObject.Find("LevelSettings").GetComponent<LevelSettings>().CometType >= 0)
        {
            downholder = Instantiate(CometPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            // The HintComet name matters: Gem.ShowHelpAboutMe finds the comet by it.
            downholder.name = ("HintComet");
        }

        Board.board.gemPrefab = GemPrefab;

        //creating Canvas
        scenery = Instantiate(CanvasPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        // ItemPurchased finds PlayClick through this Canvas name.
        scenery.name = "Canvas";



        SetupLight();
    }

    // Update is called once per frame
    void Update () {
	
	}
}
