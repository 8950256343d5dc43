/*
 * Panel data with no fields for the change-environment panel.
 */
using UnityEngine;

public class UI_ChangeEnvironmentPanelData : UIPanelData
{

}
