/*
 * Data for a QR code panel: identifiers, nickname, sprite and head image URL.
 */
using UnityEngine;

public class UI_QRCodePanelData : UIPanelData
{
    public string imId;
    public long userId;
    public string nickName;
    public Sprite sprite;
    public long planetNo;

    public string headBodyImg;
}
