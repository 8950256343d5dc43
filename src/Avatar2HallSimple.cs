/*
 * Runs the same camera capture as Avatar2Hall without moving the character or touching lights.
 * Create loads the prefab and stores the panel; Avatar2HallStep1 saves the UI camera's target and
 * redirects it into a new screen-sized RenderTexture shown on UI2; PlayComplete restores the saved
 * target, destroys that texture and this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Avatar2HallSimple : MonoBehaviour
{
    private UI_IMFrameworkPanel imFW;
    private const string AnimResPath = "FX/Anim/";
    private static string PATH = "Prefab/Avatar/Avatar2Hall/Avatar2HallSimple_High";

    [SerializeField] public RawImage UI2;
    private RenderTexture prevRT;

    private void Init(UI_IMFrameworkPanel _imFW)
    {
        imFW = _imFW;
    }
    public void Avatar2HallStep1()
    {
        // The panel may be null, in which case the guide steps are skipped and only the capture
        // runs.
        if (imFW != null)
        {
            imFW.Avatar2Guide1();
        }

        prevRT = UIAdapter.Camera.targetTexture;
        RenderTexture rt = new RenderTexture(Screen.width,Screen.height, 0);
        UIAdapter.Camera.targetTexture = rt;
        UIAdapter.Camera.Render();
        RenderTexture.active = rt;
        UI2.texture = rt;
    }
    public void PlayComplete()
    {
        if (imFW != null)
        {
            imFW.Avatar2Guide2();
        }

        var tt = UIAdapter.Camera.targetTexture;
        UIAdapter.Camera.targetTexture = prevRT;
        RenderTexture.active = null;
        Destroy(tt);
        Destroy(gameObject);
    }

    public static Avatar2HallSimple Create(UI_IMFrameworkPanel _imFW)
    {
        var go = ResLoader.LoadAndCreat(PATH).GetComponent<Avatar2HallSimple>();
        go.Init(_imFW);
        return go;
    }
}
