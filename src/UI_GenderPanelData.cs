/*
 * Carries no fields; opens the gender panel with base UIPanelData only.
 */
using UnityEngine;
using Spine;
using DG.Tweening;

public class UI_GenderPanelData : UIPanelData
{
}
