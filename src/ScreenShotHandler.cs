/*
 * Produces avatar share images in two stages. First, AvatarCapture renders the avatar through a
 * capture camera into a temporary PNG, with the lights rotated while it does so. Then
 * TakeScreenShotStatic loads a screenshot canvas prefab and fills its panel with the nickname and
 * that PNG. StartCapture then renders the canvas camera, shrinks the result toward 750x1334 and
 * writes it to a half- or full-body share file. A static flag refuses a second canvas capture
 * until the first finishes, and the temporary avatar PNG is deleted after the caller's completion
 * has run.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Avatar;

public class ScreenShotHandler : MonoSingleton<ScreenShotHandler>
{
    /// <summary>
    /// Set when a canvas capture begins and cleared at the end of StartCapture; while it is set,
    /// TakeScreenShotStatic drops new requests and their completion handlers are never called.
    /// </summary>
    static bool _takeScreenShotOnNextFrame;

    // 区分截的图半身还是全身，全身图固定4:3，半身图取决于相机比例
    private bool _isFullBody = false;

    /// <summary>
    /// The name depends only on _isFullBody, so a full-body and a half-body share file can coexist,
    /// and a newer share of the same kind overwrites the older one.
    /// </summary>
    string ScreenShotShareFilePath
    {
        get
        {
            return Application.persistentDataPath + "/screenShot_share_" + (_isFullBody ? "full" : "half") + ".png";
        }
    }

    #region 社区github/ugui - content fitter 生成页面截图
    IEnumerator StartCapture(GameObject canvasObj, Action<string> completionHandler)
    {
        // The 0.3 s wait runs after the panel's update callback has fired and before the canvas
        // camera is rendered.
        yield return new WaitForSeconds(.3f);
        Texture2D photoTexture = CameraExtension.CaptureCamera(canvasObj.GetComponent<Canvas>().GetComponentInChildren<Camera>(), new Rect(0, 0, Screen.width, Screen.height));

        // 分享保存图片
        if (Screen.width > 750 || Screen.height > 1334)
        {
            // Compares aspect ratios so the scaled image keeps the screen's shape. Example:
            // 1080x1920 gives 0.5625, which is above about 0.5622, so width aligns and height =
            // 750*1920/1080 = 1333 after integer division.
            bool bWidthAlign = (float)Screen.width * 1.0f / Screen.height > 750d / 1334d; // 宽度对齐
            if (bWidthAlign)
            {
                int height = 750 * Screen.height / Screen.width;
                TextureScaler.scale(photoTexture, 750, height);
            }
            else
            {
                // Example for a narrower screen: 1125x2436 has a ratio of about 0.46, so height
                // aligns and width = 1334*1125/2436 = 616.
                int width = 1334 * Screen.width / Screen.height;
                TextureScaler.scale(photoTexture, width, 1334);
            }
        }

        // Uses the _isFullBody value stored by the latest AvatarScreenShot call.
        string filePath = ScreenShotShareFilePath;
        byte[] bytes = photoTexture.EncodeToPNG();
        File.WriteAllBytes(filePath, bytes);
        // The render texture assigned in ScreenShot is detached from the camera before it is
        // destroyed, and the whole canvas is then destroyed, so each capture creates and frees its
        // own canvas.
        Camera shotCamera = canvasObj.GetComponent<Canvas>().GetComponentInChildren<Camera>();
        RenderTexture shotTexture = shotCamera.targetTexture;
        shotCamera.targetTexture = null;
        if (shotTexture != null)
            Destroy(shotTexture);
        Destroy(canvasObj);

        if (completionHandler != null)
            completionHandler(filePath);
        // Cleared only after the completion handler returns, so a capture requested from inside
        // that handler is still dropped.
        _takeScreenShotOnNextFrame = false;
    }
    #endregion 

    void ScreenShot(UI_ScreenshotPanelData shotInfo, Action<string> completionHandler)
    {
        // Each call instantiates a fresh canvas, and its camera gets a screen-sized render texture
        // with no depth buffer, so it renders off-screen instead of to the display.
        GameObject canvasObj = ResLoader.LoadAndCreat<GameObject>("Prefab/UIPrefab/Panel/ScreenShotCanvas", false);
        canvasObj.GetComponent<Canvas>()
            .GetComponentInChildren<Camera>()
            .targetTexture = new RenderTexture(Screen.width, Screen.height, 0);
        // Capture starts only from the panel's update callback, whatever success value that
        // callback reports.
        canvasObj.GetComponentInChildren<UI_ScreenshotPanel>().UpdateScreenShotInfo(shotInfo, (isSu) =>
        {
            StartCoroutine(StartCapture(canvasObj, completionHandler));
        });
    }

    static void TakeScreenShotStatic(UI_ScreenshotPanelData shotInfo, Action<string> completionHandler)
    {
        // A request that arrives during a capture is discarded outright and is not queued.
        if (_takeScreenShotOnNextFrame)
        {
            return;
        }
        _takeScreenShotOnNextFrame = true;
        Instance.ScreenShot(shotInfo, completionHandler);
    }

    #region 画图
    public static string TakeScreenShot(Action<string> callback)
    {
        // Captures the UI camera at full screen size and writes the PNG synchronously under
        // persistentDataPath before returning its path.
        Texture2D photoTexture = CameraExtension.CaptureCamera(UIAdapter.Camera, new Rect(0, 0, Screen.width, Screen.height));

        string filePath = Application.persistentDataPath + "/" + ScreenShotFileName();
        byte[] bytes = photoTexture.EncodeToPNG();
        File.WriteAllBytes(filePath, bytes);

        return filePath;
    }

    static string ScreenShotFileName()
    {
        // The name has one-second resolution, so two captures in the same second share a path and
        // the later write replaces the earlier one.
        return "ScreenShot_" + DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss") + ".png";
    }
    #endregion

    /// <summary>
    /// 这个接口用于捏脸相机截图，不显示UI
    /// </summary>
    public void AvatarScreenShot(bool isFullBody, string nickname, GenderType gender, Action<string> completion)
    {
        // Stored before the coroutine starts so that ScreenShotShareFilePath names the right
        // variant when StartCapture writes.
        _isFullBody = isFullBody;

        // Chains the two stages: the avatar PNG path fills only the matching full- or half-body
        // field of the panel data, and that temporary file is deleted after the caller's
        // completion returns.
        StartCoroutine(AvatarCapture(isFullBody, gender, (screenShotFilePath) =>
        {
            TakeScreenShotStatic(new UI_ScreenshotPanelData { Name = nickname, IsFullBody = isFullBody, FullBodyFilePath = isFullBody ? screenShotFilePath : null, HalfBodyFilePath = !isFullBody ? screenShotFilePath : null }, (filePath) =>
            {

                completion(filePath);
                DeleteFile(screenShotFilePath);
            });
        }));
    }

    static IEnumerator AvatarCapture(bool isFullBody, GenderType gender, Action<string> completion)
    {
        // Waits for the end of the frame so the current frame has finished rendering before the
        // capture cameras are read.
        yield return new WaitForEndOfFrame();

        Camera captureCamera = AvCharacterCompany.Instance.FindCaptureCamera(true, false, gender);

        // With no capture camera the coroutine ends here, before any light is touched, and
        // completion is never called.
        if (captureCamera == null)
            yield break;

        int width = Screen.width;
        int height = Screen.height;

        var mat = ResLoader.Load<Material>("Shader/Avatar/RenderTextureMat");

        // 修复灯光方向问题
        Light[] lights = FindObjectsOfType<Light>();
        Transform cTra = AvCharacterCompany.Instance.FindShowStage().Find("Character");
        Vector3[] ltras = new Vector3[lights.Length];
        // Saves each light's local rotation, then adds the character's yaw to it so the lighting
        // turns with the character; the saved angles are put back after the capture.
        for (int i = 0; i < lights.Length; i++)
        {
            ltras[i] = lights[i].transform.localEulerAngles;
            lights[i].transform.localEulerAngles = new Vector3(ltras[i].x, ltras[i].y + cTra.localEulerAngles.y, ltras[i].z);
        }

        if (isFullBody)
        {
            var fsqTra = AvCharacterCompany.Instance.FindShowStage().Find("Capture/FullScreenShotQuad");
            var screenShotQuad = fsqTra.GetComponent<MeshRenderer>();
            screenShotQuad.gameObject.SetActive(true);

            // Both branches cap the width at 750 and render through the loaded material.
            ScaleScreenSize(ref width, ref height);
            Texture2D fullBodyTexture = CameraExtension.CaptureCamera2(captureCamera, new Rect(0, 0, width, height), mat);
            Debug.Log("截图1");
            screenShotQuad.gameObject.SetActive(false);

            // Temporary file that AvatarScreenShot deletes once its completion has run.
            string filePath = ABDownloadCfg.TempDownloadPath() + ".png";
            File.WriteAllBytes(filePath, fullBodyTexture.EncodeToPNG());
            Debug.Log("写入截图1");

            // Completion runs synchronously, so the canvas stage is set up before the lights below
            // are restored.
            completion(filePath);
        }
        else
        {
            var hsqTra = AvCharacterCompany.Instance.FindShowStage().Find("Capture/HalfScreenShotQuad");
            var screenShotQuad = hsqTra.GetComponent<MeshRenderer>();
            screenShotQuad.gameObject.SetActive(true);

            // 半身图 用半身的相机截图
            captureCamera = AvCharacterCompany.Instance.FindCaptureCamera(true, true, gender);

            ScaleScreenSize(ref width, ref height);
            Texture2D halfBodyTexture = CameraExtension.CaptureCamera2(captureCamera, new Rect(0, 0, width, height), mat);
            Debug.Log("截图2");
            screenShotQuad.gameObject.SetActive(false);

            string filePath = ABDownloadCfg.TempDownloadPath() + ".png";
            File.WriteAllBytes(filePath, halfBodyTexture.EncodeToPNG());
            Debug.Log("写入截图2");

            completion(filePath);
        }


        // 恢复灯光方向
        for (int i = 0; i < lights.Length; i++)
        {
            lights[i].transform.localEulerAngles = ltras[i];
        }

        // 关掉相机
        AvCharacterCompany.Instance.FindCaptureCamera(false, false, GenderType.Girl);
    }

    // s_width 最大边长=750
    static void ScaleScreenSize(ref int width, ref int height)
    {
        // Only the width is checked: screens up to 750 wide keep full size, and wider ones become
        // 750 wide with the height kept in proportion, e.g. 1080x1920 becomes 750x1333.
        if (Screen.width <= 750)
            return;

        width = 750;
        height = (int)((float)Screen.height * 750f / (float)Screen.width);
    }

    static void DeleteFile(string filePath)
    {
        // Skips paths that do not exist, so deleting twice does nothing.
        if (File.Exists(filePath))
        {
            File.Delete(filePath);
        }
    }
}

/// <summary>
/// Both public methods call _gpu_scale, which leaves its render texture active so ReadPixels can
/// read it, and then _release_active destroys it; scaled returns a new texture, while scale resizes
/// the given one in place.
/// </summary>
static class TextureScaler
{
    public static Texture2D scaled(Texture2D src, int width, int height, FilterMode mode = FilterMode.Trilinear)
    {
        Rect texR = new Rect(0, 0, width, height);
        _gpu_scale(src, width, height, mode);

        //Get rendered data back to a new texture
        Texture2D result = new Texture2D(width, height, TextureFormat.ARGB32, true);
        result.Resize(width, height);
        // ReadPixels copies from RenderTexture.active, so it must run before _release_active
        // clears and destroys that target.
        result.ReadPixels(texR, 0, 0, true);
        _release_active();

        return result;
    }

    // Scales the texture data of the given texture.  
    public static void scale(Texture2D tex, int width, int height, FilterMode mode = FilterMode.Trilinear)
    {
        Rect texR = new Rect(0, 0, width, height);
        _gpu_scale(tex, width, height, mode);

        //Update new texture
        tex.Resize(width, height);
        tex.ReadPixels(texR, 0, 0, true);
        _release_active();
        // Uploads the read-back pixels so the resized texture can be encoded or drawn.
        tex.Apply(true);
    }

    // Frees the render texture that _gpu_scale left as the active render target.
    static void _release_active()
    {
        RenderTexture rtt = RenderTexture.active;
        RenderTexture.active = null;
        if (rtt != null)
            UnityEngine.Object.Destroy(rtt);
    }

    // Internal utility that renders the source texture into a new render texture
    // and sets it as the active render target.
    static void _gpu_scale(Texture2D src, int width, int height, FilterMode fmode)
    {
        //We need the source texture in VRAM because we render with it  
        src.filterMode = fmode;
        src.Apply(true);

        //Create the texture and render to it
        RenderTexture rtt = new RenderTexture(width, height, 32);
        Graphics.SetRenderTarget(rtt);

        //Setup 2D matrix in range 0..1, so nobody needs to care about sized  
        GL.LoadPixelMatrix(0, 1, 1, 0);

        //Then clear & draw the texture to fill the entire render texture
        GL.Clear(true, true, new Color(0, 0, 0, 0));
        // Drawing into the unit rect fills the whole target, stretching src to width x height
        // regardless of its aspect ratio.
        Graphics.DrawTexture(new Rect(0, 0, 1, 1), src);
    }
}
