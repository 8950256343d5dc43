/*
 * Panel data holding a TaskEnterType for a task panel.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_TaskPanelData : UIPanelData
{
    public TaskEnterType TaskEnterType;
}
