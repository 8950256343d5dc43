/*
 * Declares an empty data type for the loading panel, holding no fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_LoadingPanelData : UIPanelData
{
}
