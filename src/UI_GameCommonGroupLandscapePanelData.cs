/*
 * Empty UIPanelData subclass that adds no members to its base.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class UI_GameCommonGroupLandscapePanelData : UIPanelData
{
}
