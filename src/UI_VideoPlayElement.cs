/*
 * Plays a looping, silent video into a RawImage through the VideoPlayer on the same object. Create
 * instantiates the prefab, and Init configures the player and wires its events. PlayWithPath then
 * sets a URL and prepares it; once preparation completes, playback starts, and the started event
 * reveals the image. Errors and loop points are forwarded to the caller's handlers together with
 * the extra string given to Create.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using System.IO;

public class UI_VideoPlayElement : MonoBehaviour
{
    private static string PATH = "Prefab/Home/UI_VideoPlayElement";
    VideoPlayer Player;

    [SerializeField]
    public RawImage RenderView;

    private void Init(NorrovelEventHandler loopHandler, NorrovelErrorEventHandler errorEventHandler, string extra)
    {
        Player = this.gameObject.GetComponent<VideoPlayer>();
        
        Player.renderMode = VideoRenderMode.RenderTexture;
        Player.isLooping = true;//视频循环播放
        Player.skipOnDrop = true;//视频跳帧
        Player.waitForFirstFrame = true;
        Player.playbackSpeed = 1.0f;//播放速度
        Player.aspectRatio = VideoAspectRatio.FitHorizontally;

        Player.audioOutputMode = VideoAudioOutputMode.None;

        Player.source = VideoSource.VideoClip;

        // The render texture is sized once, at Init, from the RectTransform's sizeDelta truncated
        // to whole pixels. Resizing the element later does not resize the texture.
        Player.targetTexture = new CustomRenderTexture((int)transform.rectTransform().sizeDelta.x, (int)transform.rectTransform().sizeDelta.y);

        Player.prepareCompleted += (source) =>
        {
            Player?.Play();
        };
        Player.started += (source) =>
        {
            RenderView.texture = Player.targetTexture;
            RenderView.Show();
        };
        // Two error handlers are attached: this one forwards the error to the caller with extra,
        // and the next one logs it.
        Player.errorReceived += (source, message) =>
        {
            errorEventHandler?.Invoke(source, message, extra);
        };
		Player.errorReceived += (source, message) => NorrovelDebug.WarningRed("首页播放视频失败 : " + message);
        // With isLooping on, this fires each time the clip reaches its end and wraps around.
        Player.loopPointReached += (source) =>
        {
            loopHandler?.Invoke(source, extra);
        };

        //初始化渲染贴图
        RenderView.texture = Player.targetTexture;
        //初始时，藏起视频
        RenderView.Hide();
    }
    /// <summary>
    /// 视频地址（网络或本地）
    /// </summary>
    /// <param name="path"></param>
    public void PlayWithPath(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            return;
        }
        // Web paths skip the existence check. A local path must name an existing file; otherwise
        // the call only logs and returns.
        if (!AppUtils.IsWebPath(path) && !File.Exists(path))
        {
            NorrovelDebug.InfoGreen("首页视频路径不存在" + path);
            return;
        }
        
        // Replaying the URL that is already prepared skips Prepare and shows the image here
        // directly.
        if (Player.isPrepared && Player.url.Equals(path))
        {
            Player.Play();
            RenderView.texture = Player.targetTexture;
            RenderView.Show();
            return;
        }
        
        // A new URL goes through Prepare; the prepareCompleted handler then calls Play, and the
        // started handler shows the image.
        Player.url = path;
        Player.Prepare();
    }

    public void Pause()
    {
        // The null check covers calls made before Init has assigned Player.
        if (Player != null && !Player.isPaused)
        {
            Player.Pause();
        }
    }
    
    public void Stop()
    {
        if (Player == null)
        {
            return;
        }
        
        Player.Stop();
        // Releasing the texture frees its hardware resources. Hiding the view and clearing its
        // texture keeps a stale frame from showing.
        Player.targetTexture.Release();
        RenderView.Hide();
        RenderView.texture = null;
    }

    public static UI_VideoPlayElement Create(NorrovelEventHandler loopHandler,NorrovelErrorEventHandler errorHandler, string extra)
    {
        GameObject go = ResLoader.LoadAndCreat(PATH);
        UI_VideoPlayElement video = go.GetComponent<UI_VideoPlayElement>();
        video.Init(loopHandler, errorHandler, extra);
        return video;
    }

    
    public delegate void NorrovelEventHandler(VideoPlayer source, string extra);
    public delegate void NorrovelErrorEventHandler(VideoPlayer source, string message, string extra);
}
