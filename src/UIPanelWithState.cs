/*
 * Panel carrying two state GameObjects and a UIModelState mode field.
 */
using UnityEngine;
using UnityEngine.Serialization;

/// <summary>
/// 有状态切换的UIPanel
/// </summary>
public class UIPanelWithState : UIPanelBase
{
    public GameObject stateOne;
    public GameObject stateTwo;
    public UIModelState states;
}
