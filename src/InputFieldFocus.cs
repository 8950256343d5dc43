/*
 * Clears the placeholder text when the field is selected, then invokes the FocusBack callback if
 * one is set.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InputFieldFocus : MonoBehaviour, ISelectHandler
{
    public Text placeholderText;
    public Action FocusBack;
    public void OnSelect(BaseEventData data)
    {
        placeholderText.text = "";
        FocusBack?.InvokeGracefully();
    }

    void Update()
    {

    }
}
