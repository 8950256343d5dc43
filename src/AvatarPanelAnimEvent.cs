/*
 * Exposes seven parameterless public methods, each of which invokes its matching Action field
 * through InvokeSafe, with the null-conditional call skipping any field left unset. Callers hook
 * in by assigning the fields, so whatever triggers the methods needs no reference to the
 * subscribers. Each field holds one delegate, so a plain assignment replaces earlier subscribers
 * unless += is used.
 */
using UnityEngine;

public class AvatarPanelAnimEvent : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
    public System.Action OnCloseStartAction;
    public void CloseStart()
    {
        OnCloseStartAction?.InvokeSafe();
    }

    public System.Action OnSaveButtonCloseMoveAction;
    public void SaveButtonCloseMove()
    {
        OnSaveButtonCloseMoveAction?.InvokeSafe();
    }

    public System.Action OnCloseEndAction;
    public void CloseEnd()
    {
        OnCloseEndAction?.InvokeSafe();
    }
    public System.Action OnOpenStartAction;
    public void OpenStart()
    {
        OnOpenStartAction?.InvokeSafe();
    }
    public System.Action OnSaveButtonOpenMoveAction;
    public void SaveButtonOpenMove()
    {
        OnSaveButtonOpenMoveAction?.InvokeSafe();
    }
    public System.Action OnHideClothGroupAction;
    public void HideClothGroup()
    {
        OnHideClothGroupAction?.InvokeSafe();
    }
    public System.Action OnOpenEndAction;
    public void OpenEnd()
    {
        OnOpenEndAction?.InvokeSafe();
    }
}
