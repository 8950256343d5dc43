/*
 * Forwards Unity-side requests to Android Java code, turning each C# method into one
 * AndroidJavaObject call by method name. Two Java helper objects are created on first use and
 * cached in fields. One serves recording, album saving, file deletion and the encode screen. The
 * other serves every other wrapper. Both accessors first read the current Unity activity into
 * _context, so wrappers that pass the activity find it already set. Return values are converted by
 * Call<T> into bool, int, long, float, string or byte[].
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Exposes the wrappers through the Singleton base; the class itself keeps only the three cached
/// Java references and no other state.
/// </summary>
public class JavaMethodUtils : Singleton<JavaMethodUtils>
{
    /// <summary>
    /// Activity taken from the Unity player class, read once and then reused; it is passed as an
    /// argument to the Java methods that need an Android context.
    /// </summary>
    private AndroidJavaObject _context;
    /// <summary>
    /// Helper behind most wrappers, built on the first call to getJavaAuthClass and reused after
    /// that.
    /// </summary>
    private AndroidJavaObject _authForUnity;
    /// <summary>
    /// Helper for recording and file work, built on first access to VideoRecordObject.
    /// </summary>
    private AndroidJavaObject _videoRecordObject;

[RuntimeInitializeOnLoadMethod]
    private AndroidJavaObject InitContext()
    {
        // The early return limits the activity lookup to a single JNI round trip; later calls
        // return the cached reference.
        if (_context != null)
        {
            return _context;
        }
        // Reads the static currentActivity field by name, which gives the activity the Unity
        // player runs in.
        var unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        _context = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
        return _context;
    }

    private AndroidJavaObject getJavaAuthClass()
    {
        // Called before anything else so _context is set before a wrapper reads it. C# evaluates
        // the receiver getJavaAuthClass() before the argument list, so in a call such as authLogin
        // the activity is cached before it is passed.
        InitContext();
        // The null check means construction happens once, and every later wrapper talks to the
        // same Java instance, so any state that object keeps survives between calls.
        if (_authForUnity == null)
        {
            _authForUnity = new AndroidJavaObject("cn.j.lib.JavaClassForUnity");
        }
        return _authForUnity;
    }

    private AndroidJavaObject VideoRecordObject
    {
        get
        {
            // Same activity initialisation as getJavaAuthClass, so openVideoEncode can pass
            // _context even when it is the first call made.
            InitContext();
            if(_videoRecordObject == null)
                _videoRecordObject = new AndroidJavaObject("cn.j.lib.VideoClassForUnity");
            
            return _videoRecordObject;
        }
    }

    /// <summary>
    /// VideoRecordObject
    /// </summary>
    public void StartRecord(Int32 texturePtr, int outWidth, int outHeight, int type, int duration, string audioPath)
    {
        // Arguments go across in declared order; texturePtr is an Int32, so the texture handle is
        // passed as a 32-bit int.
        VideoRecordObject.Call("_startRecord", texturePtr, outWidth, outHeight, type, duration, audioPath);
    }

    public void StopRecord()
    {
        VideoRecordObject.Call("_stopRecord");
    }

    public void CancelRecord()
    {
        VideoRecordObject.Call("_cancelRecord");
    }

    public void SaveFileToAlbum(string input, int type)
    {
        VideoRecordObject.Call("_saveFileToAlbum", input, type);
    }

    public bool DeleteFile(string input)
    {
        // Call<bool> returns whatever boolean the Java method gives back; this wrapper adds no
        // check of its own.
        return VideoRecordObject.Call<bool>("_deleteFile", input);
    }

    public float GetTotalMemory()
    {
        // The three memory getters return floats as the Java side produces them; no unit
        // conversion happens here.
        return getJavaAuthClass().Call<float>("_getTotalMemory");
    }

    public float GetAvailMemory()
    {
        return getJavaAuthClass().Call<float>("_getAvailMemory");
    }

    public float GetCurrentProcessMemory()
    {
        return getJavaAuthClass().Call<float>("_getCurrentProcessMemory");
    }

    public void ReportError(string error)
    {
        getJavaAuthClass().Call("_reportError", error);
    }

    /// <summary>
    /// AuthForUnity.java
    /// </summary>
    public void authLogin(string platform)
    {
        // getJavaAuthClass() runs before _context is read for the argument list, so the activity
        // is already cached at this point.
        getJavaAuthClass().Call("authLogin", platform,_context);
    }

    public void showToast(string msg)
    {
        getJavaAuthClass().Call("showToast", msg, _context);
    }

    public string getVersionName()
    {
        return getJavaAuthClass().Call<string>("getVersionName", _context);
    }

   
    public int getAppVersionCode()
    {
        return getJavaAuthClass().Call<int>("getAppVersionCode", _context);
    }

   
    public string getMarketName()
    {
        return getJavaAuthClass().Call<string>("getMarketName");
    }

    public void onNewTokenReceive(string token)
    {
        getJavaAuthClass().Call("onNewTokenReceive", token);
    }

    public void joinChannelWithUserAccount(string token, string channelName, string userAccount)
    {
        // The activity is appended after the three strings. The call is resolved by name and by
        // the argument types, so the Java method must accept exactly this order or the call fails
        // at runtime.
        getJavaAuthClass().Call("joinChannelWithUserAccount",token, channelName, userAccount,_context);
    }

    public void leaveChannel()
    {
        getJavaAuthClass().Call("leaveChannel");
    }

    public void enableLocalAudio(bool enable)
    {
        getJavaAuthClass().Call("enableLocalAudio", enable);
    }

    public void muteAllRemoteAudioStreams(bool enable)
    {
        getJavaAuthClass().Call("muteAllRemoteAudioStreams", enable);
    }

    public bool isKeyboardVisible()
    {
        return getJavaAuthClass().Call<bool>("isKeyboardVisible", _context);
    }

    public bool hasWritePermission()
    {
        return getJavaAuthClass().Call<bool>("hasWritePermission", _context);
    }
    public bool hasCameraPermission()
    {
        return getJavaAuthClass().Call<bool>("hasCameraPermission", _context);
    }
     public bool hasRecordPermission()
    {
        return getJavaAuthClass().Call<bool>("hasRecordPermission", _context);
    }
    public void requestWritePermission()
    {
        getJavaAuthClass().Call("requestWritePermission", _context);
    }
    
    public bool hasContactsPermission()
    {
        return getJavaAuthClass().Call<bool>("hasContactsPermission", _context);
    }
    
    public void requestContactsPermission()
    {
        getJavaAuthClass().Call("requestContactsPermission", _context);
    }
    
    public void requestCameraPermission()
    {
        getJavaAuthClass().Call("requestCameraPermission", _context);
    }
    
    public void requestRecordPermission()
    {
        getJavaAuthClass().Call("requestRecordPermission", _context);
    }
    
    public void shareImage(string imagePath, int channel, string title)
    {
        // The title is passed before the channel, so the Java method receives (path, title,
        // channel, activity) instead of the C# parameter order.
        getJavaAuthClass().Call("shareImage",imagePath,title, channel, _context);
    }

    public void shareWebPage(string title, string desc, string url, string thumbPath, int shareChannel)
    {
        getJavaAuthClass().Call("shareWebPage", title, desc, url, thumbPath, shareChannel, _context);
    }

    public void openTakePhoto()
    {
        getJavaAuthClass().Call("openTakePhotoActivity", _context);
    }
    public void openTakePhotoForSend()
    {
        getJavaAuthClass().Call("openTakePhotoForSendActivity", _context);
    }
    
    public void openVideoEncode()
    {
        // Uses the recording helper instead of the general one, yet still passes the activity.
        VideoRecordObject.Call("_StartVideoEncodeActivity", _context);
    }
    
    public void openPreviewPhoto(int position, string json)
    {
        // The activity is the first argument here, ahead of position and json.
        getJavaAuthClass().Call("previerPictures", _context, position, json);
    }
    public string getClipboardText()
    {
        return getJavaAuthClass().Call<string>("getClipboardText");
    }
    public void clearClipboardText()
    {
        getJavaAuthClass().Call("clearClipboard");
    }
    public string getUserAgent()
    {
        return getJavaAuthClass().Call<string>("getUserAgent");
    }
    public void getContactsList()
    {
        // The Java call returns void, so nothing comes back through this method.
        Debug.Log("开始获取联系人");
        getJavaAuthClass().Call("getContactsList");
    }

    public string getPushScheme()
    {
        return  getJavaAuthClass().Call<string>("getPushScheme");
    }
    public string getClientId()
    {
        return  getJavaAuthClass().Call<string>("getClientId");
    }
    public void sendSTLicFileDownloadUrl(string downloadUrl)
    {
        getJavaAuthClass().Call("checkSensTimeLic", downloadUrl);
    }

    public void copyTextToClipboard(string text)
    {
        getJavaAuthClass().Call("copyTextToClipboard", text);
    }

    public int getNavigationBarHeight()
    {
        return getJavaAuthClass().Call<int>("getNavigationBarHeight", _context);
    }

    public bool hasNotchInDevice()
    {
        return getJavaAuthClass().Call<bool>("hasNotchInDevice", _context);
    }
    
    public string getBuildTime()
    {
        return getJavaAuthClass().Call<string>("getBuildTime");
    }

    #region Native CodeView

    /// <summary>
    /// 创建一个输入验证码的 Input 控件（native）
    /// </summary>
    /// <param name="rectX">以左上角为原点的 x 坐标（单位 dp）</param>
    /// <param name="rectY">以左上角为原点的 y 坐标（单位 dp）</param>
    /// <param name="rectWidth">输入验证码 Input 控件的宽度（单位 dp）</param>
    /// <param name="rectHeight">输入验证码 Input 控件的高度（单位 dp）</param>
    /// <param name="fontSize">输入验证码 Input 控件字号大小（单位 sp）</param>
    public void CreateNativeCodeView(double rectX, double rectY, double rectWidth, double rectHeight, double fontSize)
    {
        // The doubles are forwarded unchanged as Java doubles; no pixel-to-dp or pixel-to-sp
        // conversion happens here.
        getJavaAuthClass().Call("createNativeCodeView", rectX, rectY, rectWidth, rectHeight, fontSize, _context);
    }

    /// <summary>
    /// 销毁由 CreateNativeCodeView 方法创建的输入验证码控件（native）
    /// </summary>
    public void DestroyInputCode()
    {
        getJavaAuthClass().Call("destroyInputCode");
    }

    /// <summary>
    /// 设置 Native 输入框是否显示
    /// </summary>
    public void SetInputCodeVisible(bool isVisible)
    {
        getJavaAuthClass().Call("setInputCodeVisible", isVisible);
    }

    #endregion

    /// <summary>
    /// 弱化脸部肌肉
    /// </summary>
    public byte[] WeakEyelidTexture(byte[] user_texture, byte[] model_texture, byte[] mask, byte[] dst, int width, int height)
    {
        // The result is whatever byte array the Java method returns; width and height are
        // forwarded without any check against the array lengths.
        return getJavaAuthClass().Call<byte[]>("getWeakEyelidTexture", user_texture, model_texture, mask, dst, width, height);
    }


    public void RegisterVelocityTracker()
    {
        getJavaAuthClass().Call("registerVelocityTracker");
    }


    public string queryIpSync(string host)
    {
        // Attaches the calling thread to the Java VM so the JNI call can run off the main thread.
        // The thread is detached again before the resolved string is returned.
        AndroidJNI.AttachCurrentThread();
        var ip = getJavaAuthClass().Call<string>("queryIpSync", host);
        AndroidJNI.DetachCurrentThread();
        return ip;
    }

    /// <summary>
    /// 安装 APK
    /// </summary>
    public void installApk(string filePath)
    {
        getJavaAuthClass().Call("installApk",filePath);
    }

    /// <summary>
    /// 设置是否全屏Ui(native)
    /// </summary>
    public void SetFullScreen(bool setFullScreen)
    {
        getJavaAuthClass().Call("setFullScreen", setFullScreen);
    }

    /// <summary>
    /// 检查应用是否开启了通知权限(native)
    /// </summary>
    public bool CheckNotifPermission()
    {
        return getJavaAuthClass().Call<bool>("checkNotifPermission");
    }

    /// <summary>
    /// 跳转到通知设置界面(native)
    /// </summary>
    public void OpenNotifySetting()
    {
        getJavaAuthClass().Call("toAppNotifSettings");
    }

    /// <summary>
    /// 隐藏/显示虚拟导航(native)
    /// </summary>
    public void HideNavigation(bool hide)
    {
        getJavaAuthClass().Call("hideNavigation", hide);
    }

    /// <summary>
    /// 获取设备性能分类信息
    /// </summary>
    public string getDeviceLevelInfo ()
    {
        return getJavaAuthClass().Call<string>("getDeviceLevelInfo");
    }
    
    /// <summary>
    /// 获取虚拟机最大内存
    /// </summary>
    public long GetMaxMemory()
    {
        // A long return type holds values beyond the int range, unlike the float memory getters
        // above.
        return getJavaAuthClass().Call<long>("getMaxMemory");
    }
    
    /// <summary>
    /// 抛出空指针异常
    /// </summary>
    public void ThrowNullPointException()
    {
        // Asks Java to throw; a Java exception raised inside a Call surfaces in C# as an
        // AndroidJavaException.
        getJavaAuthClass().Call("throwNullPointException");
    }

    /// <summary>
    /// 使用刘海屏适配
    /// </summary>
    public void UseDisplayCutoutMode(bool use)
    {
        getJavaAuthClass().Call("useDisplayCutoutMode", use);
    }
    
    public void shareFileUseNative(string filePath, int channel)
    {
        getJavaAuthClass().Call("shareFile", filePath, channel, _context);
    }

    /// <summary>
    /// 添加网络状态更改监听
    /// </summary>
    public void RegisterNetworkChangeCallback()
    {
        // Pairs with UnregisterNetworkChangeCallback below; nothing here tracks whether a callback
        // is already registered, so repeated calls are passed to Java each time.
        getJavaAuthClass().Call("_registerNetworkChangeCallback");
    }
    
    /// <summary>
    /// 取消网络状态更改监听
    /// </summary>
    public void UnregisterNetworkChangeCallback()
    {
        getJavaAuthClass().Call("_unregisterNetworkChangeCallback");
    }

    /// <summary>
    /// 发送第三方SDK埋点参数
    /// </summary>
    public void SendDetectLibParams(string detectLibParams)
    {
        getJavaAuthClass().Call("detectLibParams", detectLibParams);
    }

    /// <summary>
    /// 使用单一版本Demo适配照片选择
    /// </summary>
    public void openSelectPhotoForUnity(string backClass, string backMethod, bool isSingle)
    {
        // The two strings name a receiver class and method; they are passed with the
        // single-selection flag, after the activity.
        getJavaAuthClass().Call("openSelectPhotoForUnity", _context, backClass, backMethod, isSingle);
    }
}
