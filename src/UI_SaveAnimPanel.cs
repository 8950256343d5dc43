/*
 * A popup panel slides in from below and offers to save an animated expression as an image, GIF or
 * video, or to add it to the user's collection. An image save copies an existing file to the album
 * straight away. A GIF or video save registers for the play-start and play-over messages, then
 * replays the animation: it downloads play data itself, or calls the caller's replay handler when
 * a render texture was supplied. The start message begins an AvatarRecord recording one frame
 * later, and the over message stops it. _hasClickSave blocks repeated clicks and _recording tracks
 * the recorder, while the recorder's progress, completion and failure callbacks drive the progress
 * bar, closing and reset.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using Avatar;
using System.Collections;
using System.IO;
using Spine;
using Spine.Unity;
using Event = Spine.Event;
using Random = UnityEngine.Random;
using System.Collections.Generic;
using XLua;

/// <summary>
/// 互动 弹出 保存表情动图
/// </summary>

[Hotfix]
public class UI_SaveAnimPanel : UIPanel
{
    /// <summary>
    /// UI_SaveAnimPanel NAME
    /// </summary>
    public const string NAME = "UI_SaveAnimPanel";

    #region 组件定义

    [SerializeField]
    public RectTransform DialogArea = null;

    [SerializeField]
    public RawImage AnimationRImg = null;

    [SerializeField]
    public Image Sheet = null;

    [SerializeField]
    public Button SaveGIF = null;

    [SerializeField]
    public Image ProgressView = null;

    [SerializeField]
    public Button SaveVideo = null;

    [SerializeField]
    public Button AddToMine = null;

    [SerializeField]
    public Button SaveImg = null;

    [SerializeField]
    public Button Cancel = null;

    #endregion

    /// <summary>
    /// Backing field for mData; the mData setter also writes the base mUIData.
    /// </summary>
    UI_SaveAnimPanelData mPrivateData = null;

    protected override void InitUI(IUIData uiData = null)
    {
        mData = uiData as UI_SaveAnimPanelData;
        // Each lambda passes its own save type, so all three save buttons share OnSaveClick.
        SaveImg.onClick.AddListener(() => OnSaveClick(SaveFileType.Img));
        SaveGIF.onClick.AddListener(() => OnSaveClick(SaveFileType.Gif));
        SaveVideo.onClick.AddListener(() => OnSaveClick(SaveFileType.Video));
        AddToMine.onClick.AddListener(OnAddToMineClick);
        Cancel.onClick.AddListener(OnCancelClick);

        // The progress bar stays hidden until a GIF or video save begins.
        ProgressView.Hide();
        SetupSheet();
        // ShowDialogUI stores DialogHeight, which OnClose later uses to slide the dialog back out.
        ShowDialogUI();
        CreateRecorder();
    }

    protected override void OnClose()
    {
        // Balances the listeners added in OnSaveClick; StartPlayAnim may already have been removed
        // by StartRecord.
        MsgMgr.RemoveListener(UIEventID.StartPlayAnim, StartPlayAnim);
        MsgMgr.RemoveListener(UIEventID.PlayAnimationOver, AnimPlayOver);
        ReleaseResource();
        // Characters are sent away only when no render texture was supplied, the same case in
        // which CreateRecorder repoints the avatar camera.
        if (!mData.RenderTxt)
        {
            AvCharacterCompany.Instance.AllLeave();
        }

        _hasClickSave = false;
        _recording = false;
        // The dialog slides down over 0.2 s and the GameObject is destroyed when the tween
        // completes, while base.OnClose and the close callback run at once, before the tween ends.
        DialogArea.transform.DOLocalMoveY(-DialogHeight, .2f).OnComplete(() => { Destroy(gameObject); });
        base.OnClose();
        closeCallBack?.Invoke();
    }

    protected override void OnResume(IUIData uiData = null)
    {
    }

    protected override void RegisterUIEvent()
    {
    }

    protected override void OnUpdate()
    {
    }

    private void OnCancelClick()
    {
        ((IPanel)this).Close(true);
    }

    private void OnAddToMineClick()
    {
        // The statistics report runs inside an AsyncTask and is sent only when SceneId is
        // non-negative.
        new AsyncTask(() =>
        {
            if (mData.SceneId >= 0)
            {
                //点击添加到我的埋点
                StatisticsManager.Instance.Report(new StatisticsModel(StatisticsConstant.STATISTICS_ACTION_CLICK,
                    StatisticsConstant.STATISTICS_TYPE_TAKEPHOTO, "addMy", mData.SceneId.ToString(), mData.From,
                    this.GetType().ToString(), "", null), false);
            }
        }).Start();
        //添加到我的
        Singleton<ChatModel>.Instance.CollectAnimation(mData.ActId, mData.ShowText,
            (x) =>
            {
                // A non-empty string from CollectAnimation is shown as the tip in place of the
                // success text.
                if (!string.IsNullOrEmpty(x))
                {
                    MessageBoxExtension.ShowTip(x, 30);
                    return;
                }

                MessageBoxExtension.ShowTip("已添加到我的", 30);
            });
    }
    /// <summary>
    /// Height in UI units of the progress strip drawn inside the chosen save button.
    /// </summary>
    int _progressViewH = 8;

    private void OnSaveClick(SaveFileType type)
    {
        // While a save is in flight, further clicks on any save button are ignored.
        if (_hasClickSave) return;
        _hasClickSave = true;
        _type = type;
        if (mData.SceneId >= 0)
        {
            StatisticsManager.Instance.Report(new StatisticsModel(StatisticsConstant.STATISTICS_ACTION_CLICK,
                StatisticsConstant.STATISTICS_TYPE_TAKEPHOTO, "resultSave", mData.SceneId.ToString(), mData.From,
                this.GetType().ToString(), "", null), false);
        }

        // An image needs no recording, so the flag is cleared at once and another save can start.
        if (_type == SaveFileType.Img)
        {
            if (File.Exists(mData.SaveImgPath))
            {
                UnityCallOtherPlatform.saveFileToAlbum(mData.SaveImgPath, 2);
            }
            else
            {
                MessageBoxExtension.ShowTip("保存失败", 30);
                Debug.LogError("保存图片不存在");
            }

            _hasClickSave = false;
            return;
        }

        StatisticsManager.Instance.Report(new StatisticsModel(StatisticsConstant.STATISTICS_ACTION_CLICK,
            StatisticsConstant.STATISTICS_TYPE_ACTION, "saveAction" + _type.ToString(),
            mData.ActId.ToString(), mData.TagId.ToString(), this.GetType().ToString(), "", null), false);

        // Listeners are added on each GIF or video click and removed in OnClose; StartRecord
        // removes StartPlayAnim as soon as recording begins.
        MsgMgr.AddListener(UIEventID.StartPlayAnim, StartPlayAnim);
        MsgMgr.AddListener(UIEventID.PlayAnimationOver, AnimPlayOver);

        ProgressView.Show().rectTransform.SetSizeWidth(0);
        if (type == SaveFileType.Video)
        {
            ProgressView.transform.SetParent(SaveVideo.transform);
        }
        else if (type == SaveFileType.Gif)
        {
            ProgressView.transform.SetParent(SaveGIF.transform);
        }

        // Size of the button the bar was just moved under; with a parent 80 units high, the bottom
        // is set to 0 and the top to 72 (80 − 8).
        var ps = ProgressView.transform.parent.rectTransform().sizeDelta;

        ProgressView.rectTransform.SetBottom(0);
        ProgressView.rectTransform.SetTop(ps.y - _progressViewH);
        // Progress 0 sets the right inset to the full parent width, so the bar starts empty.
        ProgressViewUpdate(0);

        ProgressView.rectTransform.SetLeft(0);

        if (!mData.RenderTxt)
        {
            var animTrans = AnimationRImg.transform;
            DownLoadDataExtend.Play(mData.UserIds, mData.ActId, "", (data, msgID) =>
            {
                // On a failed download the flag is cleared so the user can try again.
                if (data == null || !data.Success)
                {
                    MessageBoxExtension.ShowTip("啊哦好像有点问题", 30);
                    _hasClickSave = false;
                    return;
                }

                data.ActionShowText = mData.ShowText ?? "";
                var mThis = this;
                // The predicate returns true once this panel is destroyed (Unity's overloaded null
                // check) or the save flag has been cleared.
                PlayAnimationLogic.Instance.PlayAnimation(data, StageType.Message, animTrans, msgID, false,
                    (list) => mThis == null || mThis._hasClickSave == false, false);
            });
        }
        else
        {
            // With a supplied render texture, the caller replays the animation itself and receives
            // the save type.
            mData?.OnReplayHandler?.InvokeSafe(type);
        }
    }

    private void StartPlayAnim(EventMessage evt)
    {
        if (evt.Params != null && evt.Params[0] != null)
        {
            string username = (string) evt.Params[0];
            // Params[1] holds a duration in seconds that becomes milliseconds, so 2.5 gives 2500;
            // Params[0] is read but not used.
            int duration = (int) ((float) evt.Params[1] * 1000);
            StartCoroutine(StartRecord(duration));
        }
    }

    IEnumerator StartRecord(int duration)
    {
        // Waits one frame before recording starts.
        yield return 1;
        // The state is checked again after the wait, and removing the listener makes only the
        // first start message of a save begin a recording.
        if (_hasClickSave && !_recording)
        {
            MsgMgr.RemoveListener(UIEventID.StartPlayAnim, StartPlayAnim);
            _recording = true;
            _recorder?.StartRecord(duration, (int) _type, mData.AudioPath);
        }
    }

    /// <summary>
    /// On mobile the save flag is cleared by the recorder's completion or failure handler;
    /// elsewhere it is cleared here, as soon as recording stops.
    /// </summary>
    public void StopRecord()
    {
        if (_hasClickSave && _recording)
        {
            _recording = false;
            _recorder?.StopRecord();
            // The recorded file is tagged with the users, action and text before the caller is
            // told the recording is over.
            _recorder?.SetFileKey(mData.UserIds, mData.ActId, mData.ShowText);
            mData?.OnRecordOverHandler?.InvokeSafe();
            //移动端放到录制完成中
            if (!Application.isMobilePlatform)
            {
                _hasClickSave = false;
            }
        }
    }

    private void AnimPlayOver(EventMessage evt)
    {
        StopRecord();
    }

    //-------处理逻辑-----
    bool _hasClickSave = false; //用于标识当前是否在保存GIF，如果是无法再次点击
    bool _recording = false; //用于标识是否开始录制

    SaveFileType _type;

    AvatarRecord _recorder;

    /// <summary>
    /// Set by ShowDialogUI from DialogArea's rect height.
    /// </summary>
    float DialogHeight = 0; //弹窗高度

    /// <summary>
    /// Holds a single callback; AddCloseListener replaces any earlier one.
    /// </summary>
    Action closeCallBack;

    /// <summary>
    /// Set by the record-complete handler to the path of the saved media file.
    /// </summary>
    string _saveLocalPath;

    private void ReleaseResource()
    {
        if (_saveLocalPath != null)
        {
            File.Delete(_saveLocalPath);
        }

        if (_recorder)
        {
            // A recording is cancelled only if one is running; either way the recorder is
            // unregistered and its handlers cleared, so it keeps no references to this panel.
            if (_hasClickSave && _recording)
            {
                _recorder.CancelRecord();
            }

            _recorder.UnReg();
            _recorder.ProgressHandler = null;
            _recorder.RecordCompleteHandler = null;
            _recorder.RecordFailedHandler = null;
            _recorder = null;
        }
    }

    private void ShowDialogUI()
    {
        // The dialog is placed one full height below its rest position, then slides up to y = 0
        // over 0.5 s.
        Vector3 pos = DialogArea.transform.localPosition;
        DialogHeight = DialogArea.rect.height;
        pos.y = -DialogHeight;
        DialogArea.transform.localPosition = pos;
        DialogArea.gameObject.SetActive(true);
        DialogArea.transform.DOLocalMoveY(0, .5f);
    }

    /// <summary>
    /// 创建表情表单
    /// </summary>
    private void SetupSheet()
    {
        // A null or empty ShowItems hides all four buttons; otherwise each button is shown only if
        // its item is listed.
        if (mData.ShowItems != null && mData.ShowItems.Count > 0)
        {
            if (mData.ShowItems.Contains(ShowItem.Img))
            {
                SaveImg.Show();
            }
            else
            {
                SaveImg.Hide();
            }

            if (mData.ShowItems.Contains(ShowItem.Gif))
            {
                SaveGIF.Show();
            }
            else
            {
                SaveGIF.Hide();
            }

            if (mData.ShowItems.Contains(ShowItem.Video))
            {
                SaveVideo.Show();
            }
            else
            {
                SaveVideo.Hide();
            }

            if (mData.ShowItems.Contains(ShowItem.AddToMine))
            {
                AddToMine.Show();
            }
            else
            {
                AddToMine.Hide();
            }
        }
        else
        {
            SaveImg.Hide();
            SaveGIF.Hide();
            SaveVideo.Hide();
            AddToMine.Hide();
        }
    }

    private void ProgressViewUpdate(float progress)
    {
        // The right inset shrinks as progress grows: with a 200-unit-wide button and progress
        // 0.25, the inset is 150 and the bar covers 50.
        ProgressView.rectTransform.SetRight((1 - progress) * ProgressView.transform.parent.rectTransform().sizeDelta.x);
    }

    public void AddCloseListener(Action action)
    {
        closeCallBack = action;
    }

    void CreateRecorder()
    {
        // The recording source is the supplied render texture, or else the avatar camera's target
        // after it is switched to the loaded full-size texture.
        RenderTexture recordSource = null;
        int recordSourceWidth = 0;
        int recordSourceHeight = 0;
        if (mData.RenderTxt)
        {
            recordSource = mData.RenderTxt;
            recordSourceWidth = mData.RenderTxt.width;
            recordSourceHeight = mData.RenderTxt.height;
        }
        else
        {
            AvCharacterCompany.Instance.ChangeCameraRenderTexture(
                ResLoader.Load<RenderTexture>("RenderTexture/ChatRenderTextureFull"));
            recordSource = AvCharacterCompany.Instance.FindCamera.targetTexture;
            recordSourceWidth = recordSource.width;
            recordSourceHeight = recordSource.height;
        }

        _recorder = AvatarRecord.Instance.Reg(recordSource, recordSourceWidth, recordSourceHeight, true)
            .OnProgressHandler((progress) =>
            {
                // Only values below 1 move the bar; the completion handler sets it to full.
                if (_hasClickSave && progress < 1f)
                {
                    ProgressViewUpdate(progress);
                }
            }).OnRecordCompleteHandler((mediaFile) =>
            {
                MessageBoxExtension.ShowTip("保存成功", 30);
                _saveLocalPath = mediaFile;
                _recording = false;
                ProgressViewUpdate(1f);
                // Closing runs ReleaseResource, which deletes the file at _saveLocalPath, set just
                // above.
                OnClose();
                _hasClickSave = false;
            }).OnRecordFailedHandler((s) =>
            {
                // On failure the panel stays open and the save flag is cleared, so the user can
                // retry.
                _recording = false;
                MessageBoxExtension.ShowTip("保存失败", 30);
                _hasClickSave = false;
            });
    }

    protected override void ClearUIComponents()
    {
        DialogArea = null;
        AnimationRImg = null;
        Sheet = null;
        SaveGIF = null;
        ProgressView = null;
        SaveVideo = null;
        AddToMine = null;
        Cancel = null;
        SaveImg = null;
    }

    /// <summary>
    /// The setter keeps the base mUIData and the typed mPrivateData pointing at the same object.
    /// </summary>
    public UI_SaveAnimPanelData mData
    {
        get { return mPrivateData; }
        set
        {
            mUIData = value;
            mPrivateData = value;
        }
    }

}
