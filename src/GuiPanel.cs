/*
 * At start, calls ScaleImage on the attached ScaleImageToSceen if there is one, and exposes the
 * panel's centre in screen terms.
 */
using UnityEngine;

public class GuiPanel : MonoBehaviour
{
    public GameObject TargetUI, leftPanel, TargetUICaption, downButtons;

    public GuiPanel()
    {
    }

    public Vector2 rectCenter
    {
        get
        {
            // Y is counted down from the top of the screen, so a 200-high panel on a 1080-pixel
            // screen has its centre at 980.
            return new Vector2(GetComponent<RectTransform>().sizeDelta.x / 2.0f,
            Screen.height -  GetComponent<RectTransform>().sizeDelta.y / 2.0f);
        }
    }

    void SetForStart()
    {
        if (GetComponent<ScaleImageToSceen>() != null)
        {
            GetComponent<ScaleImageToSceen>().ScaleImage();
        }
    }

    public void AdjustSize()
    {
        float gs = 0.8f * Board.board.LeftCorner;       
        float ds = GetComponent<RectTransform>().anchoredPosition.x + GetComponent<RectTransform>().sizeDelta.x / 4.0f;
        SetForStart();
    }

    void Start()
    {
        AdjustSize();
    }

    void Update()
    {
    }

}
