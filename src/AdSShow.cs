/*
 * Each frame, shows or hides this object to match GameControl's showAdd flag.
 */
using UnityEngine;

public class AdSShow : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {
        gameObject.SetActive(GameControl.control.showAdd);
    }
}
