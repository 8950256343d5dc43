/*
 * Shows a phone-user entry's initial character in a scroll cell; a null entry leaves the text as
 * it was.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FriendsCharLabel : InfinityScrollCellView
{
    public Text charText;
    public void SetData(PhoneUserData data)
    {
        if (data == null)
        {
            return;
        }
        charText.text = data.initial.ToString();
    }
}
