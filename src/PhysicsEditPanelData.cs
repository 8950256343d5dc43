/*
 * A panel data type that adds nothing to its UIPanelData base class.
 */
using UnityEngine;

public class PhysicsEditPanelData:UIPanelData
{
}
