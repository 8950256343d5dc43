using System;
using System.Collections.Generic;
using UnityEngine;
using System.Threading;
using UnityEngine.UI;
using XLua;
/// <summary>
/// Unity 调用java
/// </summary>
[LuaCallCSharp]
public class AvatarRecord : MonoBehaviour
{
	private RecorderStatus _status;

	public RecorderStatus Status { get { return _status; } }

	public Action<float> ProgressHandler;

	public Action<string> RecordCompleteHandler;

	public Action<string> RecordFailedHandler;

	[LuaCallCSharp]
    public static AvatarRecord Instance
    {
        get
        {
            if (_instance)
            {
                return _instance;
            }

            var stage = Avatar.AvCharacterCompany.Instance.FindShowStage().gameObject;

            _instance = stage.GetComponent<AvatarRecord>();

            if (_instance == null) _instance = stage.AddComponent<AvatarRecord>();

            return _instance;
        }
    }

    private static AvatarRecord _instance;

    /// <summary>
    /// 录制参数
    /// </summary>
    [LuaCallCSharp]
    public AvatarRecord Reg(RenderTexture srcRenderTexture, int width, int height, bool saveTolbum)
    {
        _srcRenderTexture = srcRenderTexture;
        _width = width;
        _height = height;
        _saveToAlbum = saveTolbum;

        return this;
    }

    private UnityEngine.UI.RawImage AnimationRImg;

    /// <summary>
    /// 解除注册
    /// </summary>
    [LuaCallCSharp]
    public void UnReg()
    {
        ProgressHandler = null;

        RecordCompleteHandler = null;

        RecordFailedHandler = null;

        CancelRecord();
    }

	[LuaCallCSharp]
	public AvatarRecord OnProgressHandler(Action<float> action) {
		ProgressHandler = action;
		return this;
	}

	[LuaCallCSharp]
	public AvatarRecord OnRecordCompleteHandler(Action<string> action) {
		RecordCompleteHandler = action;
		return this;
	}

	[LuaCallCSharp]
	public AvatarRecord OnRecordFailedHandler(Action<string> action) {
		RecordFailedHandler = action;
		return this;
	}

	[LuaCallCSharp]
	public void StartRecord(int duration, int type, string audioPath = "")
	{
		if (_status != RecorderStatus.Initial) return;
		_saveType = (SaveFileType)type;
		_status = RecorderStatus.Recording;

        if (mutex.WaitOne()) {
            try {
                if (_dstRenderTexture) {
                    RenderTexture.ReleaseTemporary(_dstRenderTexture);
                    _dstRenderTexture = null;
                }
		    }
		    catch (Exception e)  {
		        NorrovelDebug.ErrorRed( e.ToString());
		    }
		    finally {
		        mutex.ReleaseMutex();
		    }
        }

        _dstRenderTexture = RenderTexture.GetTemporary(_width, _height, 0, RenderTextureFormat.ARGB32);
        Graphics.SetRenderTarget(_dstRenderTexture);
        Graphics.Blit(_srcRenderTexture, _dstRenderTexture);

#if (UNITY_IOS || UNITY_ANDROID) && !UNITY_EDITOR
		UnityCallOtherPlatform.startRecord(_dstRenderTexture.GetNativeTexturePtr(), _dstRenderTexture.width, _dstRenderTexture.height, type, duration, audioPath);
#endif
	}

	[LuaCallCSharp]
	public void StopRecord()
	{
		if (_status != RecorderStatus.Recording) return;
#if (UNITY_IOS || UNITY_ANDROID) && !UNITY_EDITOR
		UnityCallOtherPlatform.stopRecord();
#endif
        if (mutex.WaitOne()) {
            try {
                if (_dstRenderTexture) {
                    RenderTexture.ReleaseTemporary(_dstRenderTexture);
                    _dstRenderTexture = null;
                }
		    }
		    catch (Exception e)  {
		        NorrovelDebug.ErrorRed( e.ToString());
		    }
		    finally {
		        mutex.ReleaseMutex();
		    }
        }
		if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
		{
			_status = RecorderStatus.Initial;
		}
	}

	[LuaCallCSharp]
	public void CancelRecord()
	{
		if (_status == RecorderStatus.Recording)
		{
#if (UNITY_IOS || UNITY_ANDROID) && !UNITY_EDITOR
			UnityCallOtherPlatform.cancelRecord();
		_status = RecorderStatus.Initial;
#endif
		}
	}

	private void SaveFile(string filePath, int type)
	{
		_status = RecorderStatus.Saving;
#if (UNITY_IOS || UNITY_ANDROID) && !UNITY_EDITOR
		UnityCallOtherPlatform.saveFileToAlbum(filePath, type);
#endif
	}

	void Update()
	{
		if (_status == RecorderStatus.Recording && _srcRenderTexture != null)
		{
            if (UnityCallOtherPlatform.isIos()) {
                if (mutex.WaitOne()) {
                    try {
                        if (_dstRenderTexture) {// 释放
                            RenderTexture.ReleaseTemporary(_dstRenderTexture);
                            _dstRenderTexture = null;
                        }
                        RenderTexture tempRT = RenderTexture.GetTemporary(_width, _height, 0, RenderTextureFormat.ARGB32);// 新建
                        Graphics.SetRenderTarget(tempRT);                                           // 刷新数据
                        Graphics.Blit(_srcRenderTexture, tempRT);
                        UnityCallOtherPlatform.updateTexture(tempRT.GetNativeTexturePtr());         // 数据应用
                        RenderTexture.ReleaseTemporary(tempRT);
                        tempRT = null;
                    }
                    catch (Exception e)  {
                        NorrovelDebug.ErrorRed( e.ToString());
                    }
                    finally {
                        mutex.ReleaseMutex();
                    }
                }
                return;
            }

            Graphics.SetRenderTarget(_dstRenderTexture);
			Graphics.Blit(_srcRenderTexture, _dstRenderTexture);
		}
	}

	private void ReleaseResource()
	{
        if (mutex.WaitOne()) {
            try {
                if (_dstRenderTexture) {
                    RenderTexture.ReleaseTemporary(_dstRenderTexture);
                    _dstRenderTexture = null;
                }
		    }
		    catch (Exception e)  {
		        NorrovelDebug.ErrorRed( e.ToString());
		    }
		    finally {
		        mutex.ReleaseMutex();
		    }
        }

		ProgressHandler = null;
		RecordCompleteHandler = null;
		RecordFailedHandler = null;
	}

	#region CallBack
	public void onSaveFileState(string result)
	{
		if (StringExtention.ToInt(result) >= 0)
		{
			RecordCompleteHandler?.InvokeSafe(_filePath);
			_status = RecorderStatus.Initial;
		}
		else {
			RecordFailedHandler?.InvokeSafe("保存失败");
			MessageBoxExtension.ShowTip("保存文件失败", 30, 1.5f);
			
			_status = RecorderStatus.Initial;
		}
	}

	public void onRecordComplete(string mediaFile)
	{
		_filePath = mediaFile;
        if (_saveType == SaveFileType.Video){
            var fileName = IOExtension.GetFileNameWithoutExtend(mediaFile);
            _tempFilePath = mediaFile;
            string tempFile = mediaFile.Replace(fileName, _tempFileName);
            System.IO.File.Copy(mediaFile, tempFile, true);
        }

		if (_saveToAlbum)
		{
			SaveFile(mediaFile, (int)_saveType);
		}
		else {
			RecordCompleteHandler?.InvokeSafe(mediaFile);
			_status = RecorderStatus.Initial;
		}
	}

	public void onRecordProgress(string progress)
	{
		ProgressHandler?.InvokeSafe(StringExtention.ToFloat(progress));
	}

	public void onRecordFailed(string reason)
	{
		RecordFailedHandler?.InvokeSafe(reason);
		MessageBoxExtension.ShowTip("录制失败", 30, 1.5f);
		
		_status = RecorderStatus.Initial;
	}
	#endregion
	private void Start()
	{

	}

	private void OnDestroy()
	{
	}

    [LuaCallCSharp]
    public string SetFileKey(List<long> userIds, long actId, string showText) {
        _tempFileKey = actId.ToString() + showText;
        if (userIds != null) {
            for (int i = 0; i < userIds.Count; i++) {
                _tempFileKey += userIds[i].ToString();
            }
        }

        _tempFilePath = "";

        return "";
    }

    [LuaCallCSharp]
    public string GetFilePath(List<long> userIds, long actId, string showText) {
        if (_tempFilePath == "") return "";

        string fileKey = actId.ToString() + showText;
        if (userIds != null) {
            for (int i = 0; i < userIds.Count; i++) {
                fileKey += userIds[i].ToString();
            }
        }

        if (fileKey == _tempFileKey) {
            var fileName = IOExtension.GetFileNameWithoutExtend(_tempFilePath);
            string tempFile = _tempFilePath.Replace(fileName, _tempFileName);

            System.IO.File.Copy(tempFile, _tempFilePath, true);
            return _tempFilePath;
        }

        return "";
    }

    [LuaCallCSharp]
    public void ClearFilePath() {
        _tempFileKey = "";
        _tempFilePath = "";
    }


    private string _tempFilePath = "";
    private string _tempFileKey = "";
    private const string _tempFileName = "tempFile";

    private SaveFileType _saveType;
    private RenderTexture _srcRenderTexture;
    private RenderTexture _dstRenderTexture;
    private int _width;
    private int _height;
    private bool _saveToAlbum;
    private string _filePath;


    static Mutex mutex = new Mutex();
}
