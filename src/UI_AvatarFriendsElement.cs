/*
 * Instantiates the friends element prefab from its resource path; Init performs no setup.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_AvatarFriendsElement : MonoBehaviour
{
    private static string PATH = "Prefab/UIPrefab/Element/UI_AvatarFriendsElement";

    private void Init()
    {
    }

    public static UI_AvatarFriendsElement Create()
    {
        UI_AvatarFriendsElement item = ResLoader.LoadAndCreat(PATH, false).GetComponent<UI_AvatarFriendsElement>();
        item.Init();
        return item;
    }
}
