/*
 * Polls the screen each frame, and when its width-versus-height orientation flips, moves the
 * camera to a landscape or portrait position and raises OnTransform with the new value. Awake
 * publishes the instance as LadscapeToPortrait.landscapeToPortrait for the scaling components, and
 * Start places the camera once.
 */
using UnityEngine;

public delegate void BoolParam(bool b);

public class LadscapeToPortrait : MonoBehaviour {

	public Vector3 landscapePos;
	public Vector3 portraitPos;
	public Camera theCamera;
	
	
	public event BoolParam OnTransform;

	public float cameraZ {
		get { 
		
			switch (LevelSettings.levelsettings.GridWidth) 
			{
			case 7: return -12.7f;
			case 8: return -13.7f;
			case 9: return -14.7f;
			}
			return -11.2f;
		
		}
	}
	
	public float offsetY {
		
		get { 
			
			switch (LevelSettings.levelsettings.GridWidth) 
			{
			case 8: return 0.8f;
			case 9: return 1f;
			}
			return 0.7f;
			
		}
	}
	
	
	/// <summary>
	/// Does nothing without Board.board. Portrait adds XCameraOffset and offsetY and takes z from
	/// cameraZ, so GridWidth 8 gives z -13.7 and 0.8 extra height.
	/// </summary>
	public void SwitchToLandscape(bool isLandscape) {
		
		if (Board.board!=null) {
			
			if (isLandscape) 
				theCamera.transform.position = new Vector3(landscapePos.x, landscapePos.y+Board.board.YCameraOffset, landscapePos.z);  
			else 
				theCamera.transform.position = new Vector3(portraitPos.x+Board.board.XCameraOffset, portraitPos.y + Board.board.YCameraOffset+offsetY, cameraZ);  
		}
	}
	
	private bool wasLandscape;
	

	public static LadscapeToPortrait landscapeToPortrait;
	
	
	public bool isLandscape {
		get {
			// A square screen counts as portrait.
			return (Screen.width>Screen.height);
		}
	}
	
	// Use this for initialization
	private void Start () {
		SwitchToLandscape(isLandscape);
	}
	
	private void Awake() {
		wasLandscape = isLandscape;
		landscapeToPortrait = this;
	}
		
	// Update is called once per frame
	private void Update () {
		if (wasLandscape != isLandscape ) {
			wasLandscape = isLandscape;
			SwitchToLandscape(wasLandscape);
			if (OnTransform!=null) OnTransform (wasLandscape);
			
		}
	}
}
