/*
 * Swaps this Image's sprite between landscape and portrait versions, once in Start from the
 * current orientation and on every orientation change while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class TransfrofmImage : MonoBehaviour {

	public Sprite landscapeSprite;
	public Sprite portraitSprite;
	
	public void DoIt(bool toLandscape)
	{
		if(toLandscape)
		{
			GetComponent<Image>().sprite = landscapeSprite;
		}else{
			GetComponent<Image>().sprite = portraitSprite;
		}
	}
	
	void OnEnable()
	{
		LadscapeToPortrait.landscapeToPortrait.OnTransform += DoIt;
	}
	
	void OnDisable()
	{
		LadscapeToPortrait.landscapeToPortrait.OnTransform -= DoIt;
	}
	
	void Start()
	{
		DoIt(LadscapeToPortrait.landscapeToPortrait.isLandscape);
	}
	
	void Update () {
	
	}
}
