/*
 * Declares an empty UIPanelData subtype with no fields of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_SearchUserPanelData : UIPanelData
{
}
