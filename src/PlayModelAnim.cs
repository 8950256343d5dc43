/*
 * Instantiates the animation prefab and moves the given model under its Parent, keeping the
 * model's local transform values.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayModelAnim : MonoBehaviour
{
    public Camera AnimCamera;
    public Transform Parent;

    public static PlayModelAnim AddModel(GameObject model)
    {
        var obj = ResLoader.LoadAndCreat("Prefab/IM/PlayModelAnim").GetComponent<PlayModelAnim>();
        model.transform.SetParent(obj.Parent, false);
        return obj;
    }


}
