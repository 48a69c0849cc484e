/*
 * Shows or hides the gold dialog object according to the flag passed to ActivateGoldDialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoreGold : MonoBehaviour
{
    public GameObject goldDialog;

    public MoreGold()
    {
    }

    public void ActivateGoldDialog(bool b)
    {
        goldDialog.SetActive(b);
    }


    void Start()
    {
    }

    void Update()
    {
    }

}
