/*
 * Reports gems entering and leaving this trigger as neighbors of its owner gem.
 */
using UnityEngine;

public class Feelerscript : MonoBehaviour {

	public Gem owner;
	
	void OnTriggerEnter(Collider c) {
		if (c.tag == "Gem") {
			owner.AddNeighbor(c.GetComponent<Gem>());
		}
	}
	
	void OnTriggerExit(Collider c)
	{
		if (c.tag == "Gem")
		{
			owner.RemoveNeighbor(c.GetComponent<Gem>());
		}
	}
}
