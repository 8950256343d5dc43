/*
 * Panel data that carries one UserVO in its public UserInfo field.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UI_ChooseChatPanelData : UIPanelData
{
    public UserVO UserInfo;

}
