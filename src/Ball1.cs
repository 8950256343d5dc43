/*
 * Creates a Ball1 by loading its prefab through ResLoader, taking its component and running its
 * empty Init.
 */
using UnityEngine;
using Core;
using XLua;

[Hotfix]
public class Ball1 : MonoBehaviour
{
    private static string PATH = "Prefab/Game/Billiard/AB/Ball1";
    private void Init()
    {
    }

    public static Ball1 Create()
    {
        Ball1 view = ResLoader.LoadAndCreat(PATH).GetComponent<Ball1>();
        view.Init();
        return view;
    }
}
