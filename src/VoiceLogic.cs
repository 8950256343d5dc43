/*
 * Wraps the NIM audio module for voice messages: Awake initialises it and registers the capture
 * and playback callbacks, and OnDestroy uninitialises it. Recordings of a second or more are sent
 * through UI_IMChatPanel.SendVoiceMsg. Playback tracks the current file in OldPath and broadcasts
 * StopPlayVoice and CheckIMCahtPlayState messages so chat views can update their play state.
 * Callback work that touches the UI is passed to MonoThreadAction.Run.
 */
using NIMAudio;
using System.Collections;
using UnityEngine;

public class VoiceLogic : MonoSingleton<VoiceLogic>
{
    public string OldPath;
    private void Awake()
    {
        AudioAPI.InitModule(NimCfg.AppDataPath);
        AudioAPI.RegStartCaptureCb(new StatusCallbackDelegate(StartCaptureCallback));
        AudioAPI.RegStopCaptureCb(new StopCaptureCallbackDelegate(StopCaptureCallback));
        AudioAPI.RegCancelCaptureCb(new StatusCallbackDelegate(CancelCapture));
        AudioAPI.RegStartPlayCb(new PlayCallbackDelegate(StartPlayCallback));
        AudioAPI.RegPlayEndCb(new PlayCallbackDelegate(EndPlayCallback));
    }

    private void OnDestroy()
    {
        AudioAPI.UninitModule();
    }

    public void StartVoice()
    {
        Debug.Log("启动录制语音");
        AudioAPI.StartCapture(1, 180, 0, "");
    }

    public void StopVoice()
    {
        AudioAPI.StopCapture();
    }

    public void CancelVoice()
    {
        AudioAPI.CancelCapture();
    }

    public void PlayVoice(string path)
    {
        // When a different file was playing, listeners get a StopPlayVoice message for the old
        // path. The path is copied to tempPath so the message still names the old file after Play
        // overwrites OldPath.
        if (!string.IsNullOrEmpty(OldPath)&&path!= OldPath)
        {
            string tempPath = OldPath;
            MonoThreadAction.Run((x) =>
            {
                MsgMgr.SendMessage(UIEventID.StopPlayVoice, tempPath);
            }, "");
        }
        AudioAPI.StopPlayAudio();
        StartCoroutine(Play(path));
    }

    IEnumerator Play(string path)
    {
        // Playback starts one frame after StopPlayAudio is called.
        yield return null;

        AudioAPI.PlayAudio(path, NIMAudioType.kNIMAudioAMR);
        OldPath = path;
        MonoThreadAction.Run((x) =>
        {
            MsgMgr.SendMessage(UIEventID.CheckIMCahtPlayState);
        }, "");

    }

    public void StopPlayVoice()
    {
        AudioAPI.StopPlayAudio();
    }

    public void StartCaptureCallback(int rescode)
    {
        if (rescode != 200)
        {
            Debug.Log("语音录制失败错误代码 = " + rescode);
        }

    }

    void CancelCapture(int resCode)
    {
    }

    //录制音频的回调
    void StopCaptureCallback(int rescode, string file_path, string file_ext, int file_size, int audio_duration)
    {
        string debugInfo = "停止录制语音 rescode:" + rescode +
                           "\n" + "文件路径:" + file_path +
                           "\n" + "语音文件后缀:" + file_ext +
                           "\n" + "语音文件大小:" + file_size +
                           "\n" + "语音时长:" + audio_duration;
        // Integer division: 999 ms gives 0, so the recording is cancelled and a tip is shown. 1500
        // ms gives 1, so it is sent with a duration of (int)1.5 = 1 second.
        if (audio_duration / 1000 < 1)
        {
            CancelVoice();
            MonoThreadAction.Run((x) =>
            {
                MessageBoxExtension.ShowTip("录制时间过短", 30, 1.5f);
            },"");

            return;
        }
        MonoThreadAction.Run((x) =>
        {
            UIAdapter.GetUI<UI_IMChatPanel>().SendVoiceMsg(file_path, (int)(audio_duration / 1000f),file_size);
        },"");
    }

    //播放音频的回调
    void StartPlayCallback(int resCode, string filepath)
    {

    }

    //播放音频的回调
    void EndPlayCallback(int resCode, string filepath)
    {

        // Only a successful end (code 200) with a known path is reported. OldPath is read and
        // cleared inside the queued action, so the message carries the value it has when the
        // action runs.
        if (resCode == 200 && !string.IsNullOrEmpty(OldPath)) MonoThreadAction.Run((x) =>
        {
            MsgMgr.SendMessage(UIEventID.CheckIMCahtPlayState);
            MsgMgr.SendMessage(UIEventID.StopPlayVoice, OldPath);
            OldPath = "";
        }, "");
    }

}
