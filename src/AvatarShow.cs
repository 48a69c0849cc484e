using UnityEngine;
using UnityEngine.UI;

public class AvatarShow : MonoBehaviour {

    // Use this for initialization
	void Start () {
        SetAvatar();
        // Unsubscribed in OnDisable. Start does not run again on re-enable, so updates stop after
        // the first disable.
        GameControl.control.OnAvatarGot += SetAvatar;
	}

    void SetAvatar()
    {
        // A null avatar leaves the sprite already on the Image.
        if (GameControl.control.fbavatar != null)
        {
            GetComponent<Image>().sprite = GameControl.control.fbavatar;
        }
    }

    void OnDisable()
    {
        GameControl.control.OnAvatarGot -= SetAvatar;
    }
	// Update is called once per frame
	void Update () {
	
	}
}
