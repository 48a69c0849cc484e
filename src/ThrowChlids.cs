/*
 * Moves a list of UI children between two paired parents, one for landscape and one for portrait,
 * whenever the orientation stops matching this parent's isLandscape. On a mismatch the other
 * parent is activated and receives every child, in list order or reversed, and this parent clears
 * its list and deactivates itself. Enabling a parent that holds no children makes the other
 * parent, if it holds any, recheck the current orientation.
 */
using UnityEngine;

using System.Collections.Generic;

public class ThrowChlids : MonoBehaviour {

	public GameObject otherParent;
	public List<GameObject> Childs;
	public bool isLandscape, changeOrder;
	
	public void DoIt(bool toLandscape)
	{
		// XOR is true only when the orientations differ, e.g. isLandscape true and toLandscape
		// false.
		if(isLandscape ^ toLandscape)
		   {
			otherParent.SetActive(true);
			if(changeOrder)
			{
			// Setting a parent appends each child as the last sibling, so this loop inverts the
			// sibling order under the other parent.
			for(int i=Childs.Count-1; i>=0; i--)
				{
					Childs[i].GetComponent<RectTransform>().parent = otherParent.GetComponent<RectTransform>();
					otherParent.GetComponent<ThrowChlids>().Childs.Add(Childs[i]);
				}
			}else{
						for(int i=0; i<Childs.Count; i++)
				{
					Childs[i].GetComponent<RectTransform>().parent = otherParent.GetComponent<RectTransform>();
					otherParent.GetComponent<ThrowChlids>().Childs.Add(Childs[i]);
				}				
			}
			Childs.Clear();
			gameObject.SetActive(false);
		   }
	}

	void WakeOtherParent()
	{
		if(Childs.Count< 1 && otherParent.GetComponent<ThrowChlids>().Childs.Count > 0)
			{
			otherParent.SetActive(true);
			otherParent.GetComponent<ThrowChlids>().DoIt(LadscapeToPortrait.landscapeToPortrait.isLandscape);
			}
	}
	
	void OnEnable()
	{
		LadscapeToPortrait.landscapeToPortrait.OnTransform += DoIt;
		WakeOtherParent();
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
