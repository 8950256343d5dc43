/*
 * Holds a timestamp, file path and two StPoint values.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_Avatar2D3DTransAnimElementData
{
    public long timestamp;
    public string filePath;
    public StPoint stPoint0;
    public StPoint stPoint32;
}
