/*
 * Hides the assigned window object when ShutIt is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shut : MonoBehaviour
{
    public GameObject window;

	public Shut()
	{
	}

	public void ShutIt()
	{
		window.SetActive(false);
	}

	void Start()
	{
	}

	void Update()
	{
	}
}
