/*
 * Exposes native device features to the game through static methods, so callers never check the
 * platform: network-change callbacks, login, sharing, screen recording, permissions, photo
 * pickers, clipboard, voice channel, screen metrics, memory and device level. Every method except
 * the empty joinChannelForIos first reads its own static XLua.DelegateBridge field. When that
 * field is non-null, the arguments go to the bridge and the C# body is skipped. Otherwise
 * isAndroid() and isIos() pick a branch: Android forwards to the JavaMethodUtils singleton, while
 * iOS, the Unity editor and any other platform get an early return or a fixed fallback. Besides
 * the bridge fields, the only shared mutable state is the device level that JudgeDeviceLevel
 * caches.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Carries no instance data. ThrowNullPointException is the only instance method, and the
/// constructor does nothing beyond consulting its own bridge.
/// </summary>
public class UnityCallOtherPlatform
{
    /// <summary>
    /// On Android, asks JavaMethodUtils to start network-change reporting.
    /// UnregisterNetworkChangeCallback is its counterpart. On iOS and every other platform, nothing
    /// is registered by this method.
    /// </summary>
    public static void RegisterNetworkChangeCallback()
    {
        // The static field is copied into a local before the null check, so the check and the call
        // below use the same bridge even if the field is reassigned in between.
        XLua.DelegateBridge dlg__Hotfix0_RegisterNetworkChangeCallback = __Hotfix0_RegisterNetworkChangeCallback;
        if (dlg__Hotfix0_RegisterNetworkChangeCallback != null)
        {
            // __Gen_Delegate_Imp3 is the variant that every parameterless void method in this
            // class uses.
            dlg__Hotfix0_RegisterNetworkChangeCallback.__Gen_Delegate_Imp3();
            // Without this return, the native Android call below would run as well as the bridge.
            return;
        }

        // When the Android call runs, the else keeps the iOS check from running. On iOS the branch
        // only returns, so iOS and other platforms finish with no native call.
        if (isAndroid())
            Singleton<JavaMethodUtils>.Instance.RegisterNetworkChangeCallback();
        else if (isIos())
            return;
    }

    /// <summary>
    /// The counterpart to RegisterNetworkChangeCallback. Only an Android build reaches the native
    /// unregister call.
    /// </summary>
    public static void UnregisterNetworkChangeCallback()
    {
        // Each method reads only the bridge field that carries its own name. Installing a bridge
        // for one method leaves every other method on its C# path.
        XLua.DelegateBridge dlg__Hotfix0_UnregisterNetworkChangeCallback = __Hotfix0_UnregisterNetworkChangeCallback;
        if (dlg__Hotfix0_UnregisterNetworkChangeCallback != null)
        {
            dlg__Hotfix0_UnregisterNetworkChangeCallback.__Gen_Delegate_Imp3();
            return;
        }

        if (isAndroid())
            Singleton<JavaMethodUtils>.Instance.UnregisterNetworkChangeCallback();
        else if (isIos())
            return;
    }

    /// <summary>
    /// On Android, hands the error text to JavaMethodUtils.ReportError. The bridge receives both
    /// strings, name first.
    /// </summary>
    public static void reportError(string name, string error)
    {
        XLua.DelegateBridge dlg__Hotfix0_reportError = __Hotfix0_reportError;
        if (dlg__Hotfix0_reportError != null)
        {
            dlg__Hotfix0_reportError.__Gen_Delegate_Imp0(name, error);
            return;
        }

        // Only the error string crosses to Java. iOS and other platforms report nothing from here.
        if (isAndroid())
            Singleton<JavaMethodUtils>.Instance.ReportError(error);
        else if (isIos())
            return;
    }

    /// <summary>
    /// Decides the Android branch for the whole class by comparing Application.platform with
    /// RuntimePlatform.Android. The Unity editor therefore gets false even when the build target is
    /// Android, so editor runs always take the fallback paths.
    /// </summary>
    public static bool isAndroid()
    {
        XLua.DelegateBridge dlg__Hotfix0_isAndroid = __Hotfix0_isAndroid;
        if (dlg__Hotfix0_isAndroid != null)
        {
            // A bridge here replaces platform detection for the whole class. Every method that
            // forwards to Java reaches that call only through isAndroid(), never by reading
            // Application.platform itself.
            return (bool)dlg__Hotfix0_isAndroid.__Gen_Delegate_Imp72();
        }

        if (Application.platform == RuntimePlatform.Android)
            return true;
        return false;
    }

    /// <summary>
    /// Returns true only for RuntimePlatform.IPhonePlayer, and it too can be replaced by its own
    /// bridge.
    /// </summary>
    public static bool isIos()
    {
        XLua.DelegateBridge dlg__Hotfix0_isIos = __Hotfix0_isIos;
        if (dlg__Hotfix0_isIos != null)
        {
            // Uses the same Imp72 variant as isAndroid and the permission checks, which all take
            // no arguments and return bool.
            return (bool)dlg__Hotfix0_isIos.__Gen_Delegate_Imp72();
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer)
            return true;
        return false;
    }

    /// <summary>
    /// On Android, sends the LoginPlatform's underlying integer as a decimal string. For example, a
    /// member whose value is 2 is sent as "2", so renumbering LoginPlatform changes what Java
    /// receives.
    /// </summary>
    public static void authLogin(LoginPlatform platform)
    {
        XLua.DelegateBridge dlg__Hotfix0_authLogin = __Hotfix0_authLogin;
        if (dlg__Hotfix0_authLogin != null)
        {
            // Imp1355 takes the enum itself, not the string form built below.
            dlg__Hotfix0_authLogin.__Gen_Delegate_Imp1355(platform);
            return;
        }

        if (isAndroid())
            Singleton<JavaMethodUtils>.Instance.authLogin(((int)platform).ToString());
        else if (isIos())
            return;
    }

    /// <summary>
    /// Only a bridge sees type and pannelName. The C# body returns on both platform branches and
    /// makes no native call.
    /// </summary>
    public static void authLogout(LoginPlatform type, string pannelName)
    {
        XLua.DelegateBridge dlg__Hotfix0_authLogout = __Hotfix0_authLogout;
        if (dlg__Hotfix0_authLogout != null)
        {
            dlg__Hotfix0_authLogout.__Gen_Delegate_Imp1356(type, pannelName);
            return;
        }

        // Android and iOS are tested separately here rather than with else-if. Both branches
        // return, so the result is the same either way.
        if (isAndroid())
            return;
        if (isIos())
            return;
    }

    /// <summary>
    /// On Android, passes the file path and the ShareChannel cast to int, so Java sees the enum's
    /// numeric value.
    /// </summary>
    public static void shareFileUseNative(string filePath, ShareChannel channel)
    {
        XLua.DelegateBridge dlg__Hotfix0_shareFileUseNative = __Hotfix0_shareFileUseNative;
        if (dlg__Hotfix0_shareFileUseNative != null)
        {
            dlg__Hotfix0_shareFileUseNative.__Gen_Delegate_Imp1357(filePath, channel);
            return;
        }

        if (isAndroid())
            Singleton<JavaMethodUtils>.Instance.shareFileUseNative(filePath, (int)channel);
        else if (isIos())
            return;
    }

    /// <summary>
    /// Every argument reaches only a bridge. The C# body returns on Android and iOS and does
    /// nothing on other platforms.
    /// </summary>
    public static void shareLinkUseNative(string link, string title, string thumbContent, bool isLocal,
        ShareChannel channel)
    {
        XLua.DelegateBridge dlg__Hotfix0_shareLinkUseNative = __Hotfix0_shareLinkUseNative;
        if (dlg__Hotfix0_shareLinkUseNative != null)
        {
            dlg__Hotfix0_shareLinkUseNative.__Gen_Delegate_Imp1358(link, title, thumbContent, isLocal, channel);
            return;
        }

        if (isAndroid())
            return;
        if (isIos())
            return;
    }

    /// <summary>
    /// Makes the same Android call as shareFileUseNative, so videos go through the generic
    /// file-share entry. It also uses the same bridge signature, Imp1357 (string, ShareChannel).
    /// </summary>
    public static void shareVideo(string filePath, ShareChannel channel)
    {
        XLua.DelegateBridge dlg__Hotfix0_shareVideo = __Hotfix0_shareVideo;
        if (dlg__Hotfix0_shareVideo != null)
        {
            dlg__Hotfix0_shareVideo.__Gen_Delegate_Imp1357(filePath, channel);
            return;
        }

        if (isAndroid())
            Singleton<JavaMethodUtils>.Instance.shareFileUseNative(filePath, (int)channel);
        else if (isIos())
            return;
    }

    /// <summary>
    /// On Android, calls shareImage with imageContent, the channel as int and then title. That
    /// order differs from this method's parameter order. isLocal and desc are not part of that
    /// call.
    /// </summary>
    public static void shareImage(string imageContent, bool isLocal, string title, string desc, ShareChannel channel)
    {
        XLua.DelegateBridge dlg__Hotfix0_shareImage = __Hotfix0_shareImage;
        if (dlg__Hotfix0_shareImage != null)
        {
            dlg__Hotfix0_shareImage.__Gen_Delegate_Imp1359(imageContent, isLocal, title, desc, channel);
            return;
        }

        // The channel is cast to int here, as in the other share methods, so the Java side depends
        // on ShareChannel's numeric values.
        if (isAndroid()) Singleton<JavaMethodUtils>.Instance.shareImage(imageContent, (int)channel, title);
        else if (isIos())
            return;
    }

    /// <summary>
    /// Fills in text defaults before sharing a web page on Android. A title that IsNullOrEmpty
    /// matches becomes a fixed default phrase, and desc is normalised as well.
    /// </summary>
    public static void shareLink(string link, string title, string desc, string thumbContent, bool isLocal,
        ShareChannel channel)
    {
        XLua.DelegateBridge dlg__Hotfix0_shareLink = __Hotfix0_shareLink;
        if (dlg__Hotfix0_shareLink != null)
        {
            dlg__Hotfix0_shareLink.__Gen_Delegate_Imp1360(link, title, desc, thumbContent, isLocal, channel);
            return;
        }

        // The replacement happens only on the C# path. A bridge receives title exactly as the
        // caller passed it, null included.
        if (title.IsNullOrEmpty())
            title = "来2号星球找我玩呀";
        // Whatever IsNullOrEmpty matches is replaced with an empty string, so a null desc is never
        // handed to shareWebPage.
        if (desc.IsNullOrEmpty())
            desc = "";

        // shareWebPage takes its arguments in a different order from this method: title, desc,
        // link, thumbContent, then channel as int.
        if (isAndroid()) Singleton<JavaMethodUtils>.Instance.shareWebPage(title, desc, link, thumbContent, (int)channel);
        else if (isIos())
            return;
    }

    /// <summary>
    /// Starts an Android recording that reads from a native texture, with the given output size,
    /// type and duration, and an optional audio path.
    /// </summary>
    public static void startRecord(IntPtr texturePtr, int outputWidth, int outputHeight, int type, int duration,
        string audioPath)
    {
        XLua.DelegateBridge dlg__Hotfix0_startRecord = __Hotfix0_startRecord;
        if (dlg__Hotfix0_startRecord != null)
        {
            // The bridge receives the IntPtr unchanged. Only the C# path narrows it to an int.
            dlg__Hotfix0_startRecord.__Gen_Delegate_Imp1361(texturePtr, outputWidth, outputHeight, type, duration, audioPath);
            return;
        }

        // Normalises audioPath to an empty string, so StartRecord receives a string rather than
        // null when no audio is wanted.
        if (audioPath.IsNullOrEmpty())
            audioPath = "";

        // texturePtr.ToInt32() turns the pointer value into a 32-bit int. On a 64-bit process, a
        // value outside the int range makes ToInt32 throw OverflowException before Java is called.
        if (isAndroid())
            Singleton<JavaMethodUtils>.Instance.StartRecord(texturePtr.ToInt32(), outputWidth, outputHeight, type,
                duration, audioPath);
        else if (isIos())
            return;
    }


    /// <summary>
    /// The texture pointer reaches only a bridge (Imp114). The C# body returns on Android and iOS
    /// without a native call.
    /// </summary>
    public static void updateTexture(IntPtr texturePtr)
    {
        XLua.DelegateBridge dlg__Hotfix0_updateTexture = __Hotfix0_updateTexture;
        if (dlg__Hotfix0_updateTexture != null)
        {
            dlg__Hotfix0_updateTexture.__Gen_Delegate_Imp114(texturePtr);
            return;
        }

        if (isAndroid())
            return;
        if (isIos())
            return;
    }

    /// <summary>
    /// Ends the Android recording started by startRecord through JavaMethodUtils.StopRecord.
    /// cancelRecord is the alternative path, which calls CancelRecord instead.
    /// </summary>
    public static void stopRecord()
    {
        XLua.DelegateBridge dlg__Hotfix0_stopRecord = __Hotfix0_stopRecord;
        if (dlg__Hotfix0_stopRecord != null)
        {
            dlg__Hotfix0_stopRecord.__Gen_Delegate_Imp3();
            return;
        }

        if (isAndroid())
            Singleton<JavaMethodUtils>.Instance.StopRecord();
        else if (isIos())
            return;
    }

    /// <summary>
    /// On Android, calls JavaMethodUtils.CancelRecord. Like stopRecord, it takes no arguments and
    /// keeps no recording state in C#.
    /// </summary>
    public static void cancelRecord()
    {
        XLua.DelegateBridge dlg__Hotfix0_cancelRecord = __Hotfix0_cancelRecord;
        if (dlg__Hotfix0_cancelRecord != null)
        {
            dlg__Hotfix0_cancelRecord.__Gen_Delegate_Imp3();
            return;
        }

        if (isAndroid()) Singleton<JavaMethodUtils>.Instance.CancelRecord();
        else if (isIos())
            return;
    }

    /// <summary>
    /// On Android, forwards the path and the int type to SaveFileToAlbum unchanged. Neither value
    /// is checked here.
    /// </summary>
    public static void saveFileToAlbum(string filePath, int type)
    {
        XLua.DelegateBridge dlg__Hotfix0_saveFileToAlbum = __Hotfix0_saveFileToAlbum;
        if (dlg__Hotfix0_saveFileToAlbum != null)
        {
            dlg__Hotfix0_saveFileToAlbum.__Gen_Delegate_Imp47(filePath, type);
            return;
        }

        if (isAndroid()) Singleton<JavaMethodUtils>.Instance.SaveFileToAlbum(filePath, type);
        else if (isIos())
            return;
    }

    /// <summary>
    /// Android returns whatever the Java DeleteFile reports. Every other platform deletes locally
    /// and reports true; for example, DeleteFile("") returns true without touching the disk.
    /// </summary>
    public static bool DeleteFile(string filePath)
    {
        XLua.DelegateBridge dlg__Hotfix0_DeleteFile = __Hotfix0_DeleteFile;
        if (dlg__Hotfix0_DeleteFile != null)
        {
            // Imp55 takes the path and its result is cast to bool, like the other bool-returning
            // bridges.
            return (bool)dlg__Hotfix0_DeleteFile.__Gen_Delegate_Imp55(filePath);
        }

        // The else is implied by the return: File.Delete below never runs on Android, even if the
        // Java call fails.
        if (isAndroid()) return Singleton<JavaMethodUtils>.Instance.DeleteFile(filePath);
        // File.Delete raises no error for an absent file. IO or access failures throw out of this
        // method instead of producing false.
        if (!filePath.IsNullOrEmpty()) File.Delete(filePath);
        return true;
    }

    /// <summary>
    /// On Android, the version code comes from Java. iOS, the editor and other platforms all get
    /// the constant 51, whatever the real build is.
    /// </summary>
    public static long getAppVersionCode()
    {
        XLua.DelegateBridge dlg__Hotfix0_getAppVersionCode = __Hotfix0_getAppVersionCode;
        if (dlg__Hotfix0_getAppVersionCode != null)
        {
            return (long)dlg__Hotfix0_getAppVersionCode.__Gen_Delegate_Imp1362();
        }

        if (isAndroid()) return Singleton<JavaMethodUtils>.Instance.getAppVersionCode();
        if (isIos()) return 51;
        return 51;
    }

    /// <summary>
    /// On Android, the market name comes from Java. Every other platform gets the literal "unity",
    /// so callers that branch on the market see "unity" in the editor.
    /// </summary>
    public static string GetMarketName()
    {
        XLua.DelegateBridge dlg__Hotfix0_GetMarketName = __Hotfix0_GetMarketName;
        if (dlg__Hotfix0_GetMarketName != null)
        {
            return (string)dlg__Hotfix0_GetMarketName.__Gen_Delegate_Imp20();
        }

        if (isAndroid()) return Singleton<JavaMethodUtils>.Instance.getMarketName();
        if (isIos()) return "unity";
        return "unity";
    }

    /// <summary>
    /// On Android, passes a newly received token string to Java. Nothing is stored in C#.
    /// </summary>
    public static void onNewTokenReceive(string token)
    {
        XLua.DelegateBridge dlg__Hotfix0_onNewTokenReceive = __Hotfix0_onNewTokenReceive;
        if (dlg__Hotfix0_onNewTokenReceive != null)
        {
            dlg__Hotfix0_onNewTokenReceive.__Gen_Delegate_Imp6(token);
            return;
        }

        if (isAndroid()) Singleton<JavaMethodUtils>.Instance.onNewTokenReceive(token);
        else if (isIos())
            return;
    }

    /// <summary>
    /// On Android, joins the voice channel with the channel name built as gameName + roomId, with
    /// no separator. For example, "room" and "42" give "room42". The user id comes from BaseModel.
    /// </summary>
    public static void joinChannelWithUserAccount(string token, string gameName, string roomId)
    {
        XLua.DelegateBridge dlg__Hotfix0_joinChannelWithUserAccount = __Hotfix0_joinChannelWithUserAccount;
        if (dlg__Hotfix0_joinChannelWithUserAccount != null)
        {
            dlg__Hotfix0_joinChannelWithUserAccount.__Gen_Delegate_Imp37(token, gameName, roomId);
            return;
        }

        // The user id is read before the platform check, so Singleton<BaseModel> is accessed on
        // every platform, although only the Android call uses the value.
        var userId = Singleton<BaseModel>.Instance.norrovelUserId;

        if (isAndroid())
        {
            // The Java call takes token, the combined name and the user id. roomId is never sent
            // on its own.
            Singleton<JavaMethodUtils>.Instance.joinChannelWithUserAccount(token, gameName + roomId, userId);
            return;
        }

        if (isIos())
            return;
    }

    /// <summary>
    /// 连麦：iOS 一侧加入频道的入口（UI_CommonPlayingPanel 调用）；同本文件其它 iOS 分支一样不做原生调用
    /// </summary>
    public static void joinChannelForIos(string channelName, string token)
    {
    }

    /// <summary>
    /// On Android, leaves the channel joined by joinChannelWithUserAccount. Other platforms return.
    /// </summary>
    public static void leaveChannel()
    {
        XLua.DelegateBridge dlg__Hotfix0_leaveChannel = __Hotfix0_leaveChannel;
        if (dlg__Hotfix0_leaveChannel != null)
        {
            dlg__Hotfix0_leaveChannel.__Gen_Delegate_Imp3();
            return;
        }

        if (isAndroid())
        {
            Singleton<JavaMethodUtils>.Instance.leaveChannel();
            return;
        }

        if (isIos())
            return;
    }

    /// <summary>
    /// There is no iOS branch. Any platform other than Android falls off the end of the method with
    /// no effect.
    /// </summary>
    public static void enableLocalAudio(bool enable)
    {
        XLua.DelegateBridge dlg__Hotfix0_enableLocalAudio = __Hotfix0_enableLocalAudio;
        if (dlg__Hotfix0_enableLocalAudio != null)
        {
            dlg__Hotfix0_enableLocalAudio.__Gen_Delegate_Imp8(enable);
            return;
        }

        if (isAndroid())
            Singleton<JavaMethodUtils>.Instance.enableLocalAudio(enable);
    }

    /// <summary>
    /// The Android call is not followed by return or else, so the iOS check still runs afterwards.
    /// isIos() is false on Android, so nothing more happens.
    /// </summary>
    public static void muteAllRemoteAudioStreams(bool enable)
    {
        XLua.DelegateBridge dlg__Hotfix0_muteAllRemoteAudioStreams = __Hotfix0_muteAllRemoteAudioStreams;
        if (dlg__Hotfix0_muteAllRemoteAudioStreams != null)
        {
            dlg__Hotfix0_muteAllRemoteAudioStreams.__Gen_Delegate_Imp8(enable);
            return;
        }

        if (isAndroid())
            Singleton<JavaMethodUtils>.Instance.muteAllRemoteAudioStreams(enable);

        if (isIos())
            return;
    }

    /// <summary>
    /// On Android, asks Java whether the keyboard is shown. iOS and every other platform report
    /// false.
    /// </summary>
    public static bool isKeyboardVisible()
    {
        XLua.DelegateBridge dlg__Hotfix0_isKeyboardVisible = __Hotfix0_isKeyboardVisible;
        if (dlg__Hotfix0_isKeyboardVisible != null)
        {
            return (bool)dlg__Hotfix0_isKeyboardVisible.__Gen_Delegate_Imp72();
        }

        if (isAndroid())
            return Singleton<JavaMethodUtils>.Instance.isKeyboardVisible();

        if (isIos())
            return false;

        return false;
    }


    /// <summary>
    /// Only Android asks Java. iOS and other platforms report false.
    /// </summary>
    public static bool hasWritePermission()
    {
        XLua.DelegateBridge dlg__Hotfix0_hasWritePermission = __Hotfix0_hasWritePermission;
        if (dlg__Hotfix0_hasWritePermission != null)
        {
            return (bool)dlg__Hotfix0_hasWritePermission.__Gen_Delegate_Imp72();
        }

        if (isAndroid()) return Singleton<JavaMethodUtils>.Instance.hasWritePermission();
        if (isIos()) return false;
        return false;
    }

    /// <summary>
    /// On Android, asks Java for the camera permission state. Elsewhere it returns false.
    /// </summary>
    public static bool hasCameraPermission()
    {
        XLua.DelegateBridge dlg__Hotfix0_hasCameraPermission = __Hotfix0_hasCameraPermission;
        if (dlg__Hotfix0_hasCameraPermission != null)
        {
            return (bool)dlg__Hotfix0_hasCameraPermission.__Gen_Delegate_Imp72();
        }

        if (isAndroid()) return Singleton<JavaMethodUtils>.Instance.hasCameraPermission();
        if (isIos()) return false;
        return false;
    }

    /// <summary>
    /// Unlike the write, camera, album and contacts checks, this one defaults to true off Android.
    /// A caller that checks recording permission therefore proceeds in the editor and on iOS.
    /// </summary>
    public static bool hasRecordPermission()
    {
        XLua.DelegateBridge dlg__Hotfix0_hasRecordPermission = __Hotfix0_hasRecordPermission;
        if (dlg__Hotfix0_hasRecordPermission != null)
        {
            return (bool)dlg__Hotfix0_hasRecordPermission.__Gen_Delegate_Imp72();
        }

        if (isAndroid()) return Singleton<JavaMethodUtils>.Instance.hasRecordPermission();
        if (isIos()) return true;
        return true;
    }

    /// <summary>
    /// On Android, album access is answered by calling hasWritePermission. A bridge installed on
    /// hasWritePermission therefore changes this result too.
    /// </summary>
    public static bool hasAlbumPermission()
    {
        XLua.DelegateBridge dlg__Hotfix0_hasAlbumPermission = __Hotfix0_hasAlbumPermission;
        if (dlg__Hotfix0_hasAlbumPermission != null)
        {
            return (bool)dlg__Hotfix0_hasAlbumPermission.__Gen_Delegate_Imp72();
        }

        if (isAndroid()) return hasWritePermission();
        if (isIos()) return false;
        return false;
    }

    /// <summary>
    /// Android returns true without asking Java, while iOS and other platforms return false.
    /// CheckNotifPermission is the method that queries Java on Android.
    /// </summary>
    public static bool hasNotificationPermission()
    {
        XLua.DelegateBridge dlg__Hotfix0_hasNotificationPermission = __Hotfix0_hasNotificationPermission;
        if (dlg__Hotfix0_hasNotificationPermission != null)
        {
            return (bool)dlg__Hotfix0_hasNotificationPermission.__Gen_Delegate_Imp72();
        }

        if (isAndroid()) return true;
        if (isIos()) return false;
        return false;
    }

    /// <summary>
    /// On Android, asks Java for the contacts permission. Other platforms return false.
    /// requestContactsPermission is the matching request.
    /// </summary>
    public static bool hasContactsPermission()
    {
        XLua.DelegateBridge dlg__Hotfix0_hasContactsPermission = __Hotfix0_hasContactsPermission;
        if (dlg__Hotfix0_hasContactsPermission != null)
        {
            return (bool)dlg__Hotfix0_hasContactsPermission.__Gen_Delegate_Imp72();
        }

        if (isAndroid()) return Singleton<JavaMethodUtils>.Instance.hasContactsPermission();
        if (isIos()) return false;
        return false;
    }

    /// <summary>
    /// Starts the Android permission request and returns at once with no result.
    /// hasContactsPermission is the matching query.
    /// </summary>
    public static void requestContactsPermission()
    {
        XLua.DelegateBridge dlg__Hotfix0_requestContactsPermission = __Hotfix0_requestContactsPermission;
        if (dlg__Hotfix0_requestContactsPermission != null)
        {
            dlg__Hotfix0_requestContactsPermission.__Gen_Delegate_Imp3();
            return;
        }

        if (isAndroid()) Singleton<JavaMethodUtils>.Instance.requestContactsPermission();
        else if (isIos())
            return;
    }

    /// <summary>
    /// Starts the Android write-permission request and returns no result. hasWritePermission and
    /// hasAlbumPermission read the state.
    /// </summary>
    public static void requestWritePermission()
    {
        XLua.DelegateBridge dlg__Hotfix0_requestWritePermission = __Hotfix0_requestWritePermission;
        if (dlg__Hotfix0_requestWritePermission != null)
        {
            dlg__Hotfix0_requestWritePermission.__Gen_Delegate_Imp3();
            return;
        }

        if (isAndroid()) Singleton<JavaMethodUtils>.Instance.requestWritePermission();
        else if (isIos())
            return;
    }

    /// <summary>
    /// Starts the Android camera-permission request. hasCameraPermission is the matching query.
    /// </summary>
    public static void requestCameraPermission()
    {
        XLua.DelegateBridge dlg__Hotfix0_requestCameraPermission = __Hotfix0_requestCameraPermission;
        if (dlg__Hotfix0_requestCameraPermission != null)
        {
            dlg__Hotfix0_requestCameraPermission.__Gen_Delegate_Imp3();
            return;
        }

        if (isAndroid()) Singleton<JavaMethodUtils>.Instance.requestCameraPermission();
        else if (isIos())
            return;
    }

    /// <summary>
    /// Starts the Android recording-permission request. hasRecordPermission is the matching query.
    /// </summary>
    public static void requestRecordPermission()
    {
        XLua.DelegateBridge dlg__Hotfix0_requestRecordPermission = __Hotfix0_requestRecordPermission;
        if (dlg__Hotfix0_requestRecordPermission != null)
        {
            dlg__Hotfix0_requestRecordPermission.__Gen_Delegate_Imp3();
            return;
        }

        if (isAndroid()) Singleton<JavaMethodUtils>.Instance.requestRecordPermission();
        else if (isIos())
            return;
    }

    /// <summary>
    /// iOS is tested before Android here, and both branches return, so the C# path makes no native
    /// request on any platform.
    /// </summary>
    public static void requestAlbumPermission()
    {
        XLua.DelegateBridge dlg__Hotfix0_requestAlbumPermission = __Hotfix0_requestAlbumPermission;
        if (dlg__Hotfix0_requestAlbumPermission != null)
        {
            dlg__Hotfix0_requestAlbumPermission.__Gen_Delegate_Imp3();
            return;
        }

        if (isIos())
            return;
        if (isAndroid())
            return;
    }

    /// <summary>
    /// As in requestAlbumPermission, both branches return, so only a bridge can act on this call.
    /// </summary>
    public static void requestNotificationPermission()
    {
        XLua.DelegateBridge dlg__Hotfix0_requestNotificationPermission = __Hotfix0_requestNotificationPermission;
        if (dlg__Hotfix0_requestNotificationPermission != null)
        {
            dlg__Hotfix0_requestNotificationPermission.__Gen_Delegate_Imp3();
            return;
        }

        if (isIos())
            return;
        if (isAndroid())
            return;
    }

    /// <summary>
    /// There is only an iOS check, and it returns. On every platform the C# body ends without a
    /// native call.
    /// </summary>
    public static void initNative()
    {
        XLua.DelegateBridge dlg__Hotfix0_initNative = __Hotfix0_initNative;
        if (dlg__Hotfix0_initNative != null)
        {
            dlg__Hotfix0_initNative.__Gen_Delegate_Imp3();
            return;
        }

        if (isIos())
            return;
    }

    /// <summary>
    /// On Android, opens the camera through JavaMethodUtils.openTakePhoto. Nothing is returned
    /// here.
    /// </summary>
    public static void openTakePhoto()
    {
        XLua.DelegateBridge dlg__Hotfix0_openTakePhoto = __Hotfix0_openTakePhoto;
        if (dlg__Hotfix0_openTakePhoto != null)
        {
            dlg__Hotfix0_openTakePhoto.__Gen_Delegate_Imp3();
            return;
        }

        if (isAndroid())
        {
            Singleton<JavaMethodUtils>.Instance.openTakePhoto();
        }
        else if (isIos())
            return;
    }

    /// <summary>
    /// Opens the Android photo picker with fixed string names and the flag true. The send and
    /// complaint pickers pass their own names and false.
    /// </summary>
    public static void openSelectPhotoForInit()
    {
        XLua.DelegateBridge dlg__Hotfix0_openSelectPhotoForInit = __Hotfix0_openSelectPhotoForInit;
        if (dlg__Hotfix0_openSelectPhotoForInit != null)
        {
            dlg__Hotfix0_openSelectPhotoForInit.__Gen_Delegate_Imp3();
            return;
        }

        // GC.Collect runs before the platform check, so every platform, iOS included, performs a
        // full blocking collection on each call.
        GC.Collect();
        if (isAndroid())
        {
            Singleton<JavaMethodUtils>.Instance.openSelectPhotoForUnity("InitObj", "UploadFacePhoto", true);
        }
        else if (isIos())
            return;
    }

    /// <summary>
    /// On Android, calls the dedicated openTakePhotoForSend entry rather than
    /// openSelectPhotoForUnity.
    /// </summary>
    public static void openTakePhotoForSend()
    {
        XLua.DelegateBridge dlg__Hotfix0_openTakePhotoForSend = __Hotfix0_openTakePhotoForSend;
        if (dlg__Hotfix0_openTakePhotoForSend != null)
        {
            dlg__Hotfix0_openTakePhotoForSend.__Gen_Delegate_Imp3();
            return;
        }

        if (isAndroid()) Singleton<JavaMethodUtils>.Instance.openTakePhotoForSend();
        else if (isIos())
            return;
    }

    /// <summary>
    /// Like openSelectPhotoForInit, this forces a collection first and then opens the Android
    /// picker with its own fixed names and false.
    /// </summary>
    public static void openSelectPhotoForSend()
    {
        XLua.DelegateBridge dlg__Hotfix0_openSelectPhotoForSend = __Hotfix0_openSelectPhotoForSend;
        if (dlg__Hotfix0_openSelectPhotoForSend != null)
        {
            dlg__Hotfix0_openSelectPhotoForSend.__Gen_Delegate_Imp3();
            return;
        }

        GC.Collect();
        if (isAndroid())
        {
            Singleton<JavaMethodUtils>.Instance.openSelectPhotoForUnity("UI_IMChatPanel", "SelectPhotoResult", false);
        }
        else if (isIos())
            return;
    }

    /// <summary>
    /// On Android, forwards the position index and the json string unchanged to openPreviewPhoto.
    /// Neither is checked here.
    /// </summary>
    public static void openPreviewPhoto(int position, string json)
    {
        XLua.DelegateBridge dlg__Hotfix0_openPreviewPhoto = __Hotfix0_openPreviewPhoto;
        if (dlg__Hotfix0_openPreviewPhoto != null)
        {
            dlg__Hotfix0_openPreviewPhoto.__Gen_Delegate_Imp66(position, json);
            return;
        }

        if (isAndroid())
        {
            Singleton<JavaMethodUtils>.Instance.openPreviewPhoto(position, json);
        }
        else if (isIos())
            return;
    }

    /// <summary>
    /// Unlike the other two openSelectPhotoForUnity callers, this one does not call GC.Collect
    /// first.
    /// </summary>
    public static void selectPhotoForComplaint()
    {
        XLua.DelegateBridge dlg__Hotfix0_selectPhotoForComplaint = __Hotfix0_selectPhotoForComplaint;
        if (dlg__Hotfix0_selectPhotoForComplaint != null)
        {
            dlg__Hotfix0_selectPhotoForComplaint.__Gen_Delegate_Imp3();
            return;
        }

        if (isAndroid())
        {
            Singleton<JavaMethodUtils>.Instance.openSelectPhotoForUnity("UI_ComplaintPanel",
                "SelectComplaintPhotoSuccess", false);
        }
        else if (isIos())
            return;
    }

    /// <summary>
    /// On Android, returns the Java clipboard text. iOS and other platforms return an empty string.
    /// </summary>
    public static string getClipboardText()
    {
        XLua.DelegateBridge dlg__Hotfix0_getClipboardText = __Hotfix0_getClipboardText;
        if (dlg__Hotfix0_getClipboardText != null)
        {
            return (string)dlg__Hotfix0_getClipboardText.__Gen_Delegate_Imp20();
        }

        if (isAndroid()) return Singleton<JavaMethodUtils>.Instance.getClipboardText();
        if (isIos()) return "";
        return "";
    }

    /// <summary>
    /// On Android, puts the text on the clipboard through Java. Other platforms return.
    /// </summary>
    public static void copyTextToClipboard(string text)
    {
        XLua.DelegateBridge dlg__Hotfix0_copyTextToClipboard = __Hotfix0_copyTextToClipboard;
        if (dlg__Hotfix0_copyTextToClipboard != null)
        {
            dlg__Hotfix0_copyTextToClipboard.__Gen_Delegate_Imp6(text);
            return;
        }

        if (isAndroid()) Singleton<JavaMethodUtils>.Instance.copyTextToClipboard(text);
        else if (isIos())
            return;
    }

    /// <summary>
    /// On Android, calls Java's clearClipboardText. That is the only clipboard-clearing call here.
    /// </summary>
    public static void clearTextToClipboard()
    {
        XLua.DelegateBridge dlg__Hotfix0_clearTextToClipboard = __Hotfix0_clearTextToClipboard;
        if (dlg__Hotfix0_clearTextToClipboard != null)
        {
            dlg__Hotfix0_clearTextToClipboard.__Gen_Delegate_Imp3();
            return;
        }

        if (isAndroid()) Singleton<JavaMethodUtils>.Instance.clearClipboardText();
        else if (isIos())
            return;
    }

    /// <summary>
    /// On Android, returns the user agent from Java. Everywhere else it returns an empty string.
    /// </summary>
    public static string getUserAgent()
    {
        XLua.DelegateBridge dlg__Hotfix0_getUserAgent = __Hotfix0_getUserAgent;
        if (dlg__Hotfix0_getUserAgent != null)
        {
            return (string)dlg__Hotfix0_getUserAgent.__Gen_Delegate_Imp20();
        }

        if (isAndroid()) return Singleton<JavaMethodUtils>.Instance.getUserAgent();
        if (isIos()) return "";
        return "";
    }

    /// <summary>
    /// Triggers the Android contacts query and returns void, so no list comes back through this
    /// method.
    /// </summary>
    public static void getContactsList()
    {
        XLua.DelegateBridge dlg__Hotfix0_getContactsList = __Hotfix0_getContactsList;
        if (dlg__Hotfix0_getContactsList != null)
        {
            dlg__Hotfix0_getContactsList.__Gen_Delegate_Imp3();
            return;
        }

        if (isAndroid()) Singleton<JavaMethodUtils>.Instance.getContactsList();
        else if (isIos())
            return;
    }

    /// <summary>
    /// On Android, returns the push scheme from Java. Otherwise it returns an empty string.
    /// </summary>
    public static string getPushScheme()
    {
        XLua.DelegateBridge dlg__Hotfix0_getPushScheme = __Hotfix0_getPushScheme;
        if (dlg__Hotfix0_getPushScheme != null)
        {
            return (string)dlg__Hotfix0_getPushScheme.__Gen_Delegate_Imp20();
        }

        if (isAndroid()) return Singleton<JavaMethodUtils>.Instance.getPushScheme();
        if (isIos()) return "";
        return "";
    }

    /// <summary>
    /// On Android, returns the client id from Java. iOS and other platforms return an empty string.
    /// </summary>
    public static string getClientId()
    {
        XLua.DelegateBridge dlg__Hotfix0_getClientId = __Hotfix0_getClientId;
        if (dlg__Hotfix0_getClientId != null)
        {
            return (string)dlg__Hotfix0_getClientId.__Gen_Delegate_Imp20();
        }

        if (isAndroid()) return Singleton<JavaMethodUtils>.Instance.getClientId();
        if (isIos()) return "";
        return "";
    }

    /// <summary>
    /// Internal, unlike most members here. On Android, it forwards the URL string to Java
    /// unchanged.
    /// </summary>
    internal static void sendSTLicFileDownloadUrl(string downloadUrl)
    {
        XLua.DelegateBridge dlg__Hotfix0_sendSTLicFileDownloadUrl = __Hotfix0_sendSTLicFileDownloadUrl;
        if (dlg__Hotfix0_sendSTLicFileDownloadUrl != null)
        {
            dlg__Hotfix0_sendSTLicFileDownloadUrl.__Gen_Delegate_Imp6(downloadUrl);
            return;
        }

        if (isAndroid())
            Singleton<JavaMethodUtils>.Instance.sendSTLicFileDownloadUrl(downloadUrl);
        else if (isIos())
            return;
    }

    /// <summary>
    /// Returns false on every platform, Android included, unless a bridge answers instead.
    /// </summary>
    internal static bool isWXAppInstalled()
    {
        XLua.DelegateBridge dlg__Hotfix0_isWXAppInstalled = __Hotfix0_isWXAppInstalled;
        if (dlg__Hotfix0_isWXAppInstalled != null)
        {
            return (bool)dlg__Hotfix0_isWXAppInstalled.__Gen_Delegate_Imp72();
        }

        if (isAndroid()) return false;
        if (isIos()) return false;
        return false;
    }

    /// <summary>
    /// Returns 1f on every platform unless a bridge supplies another value.
    /// </summary>
    internal static float realScale()
    {
        XLua.DelegateBridge dlg__Hotfix0_realScale = __Hotfix0_realScale;
        if (dlg__Hotfix0_realScale != null)
        {
            return (float)dlg__Hotfix0_realScale.__Gen_Delegate_Imp315();
        }

        if (isAndroid()) return 1f;
        if (isIos()) return 1f;
        return 1f;
    }

    /// <summary>
    /// Checks the PlayerPrefs key "SimulatorIphonex" before the platform. The key's mere presence,
    /// whatever its stored value, makes this true on any platform, the editor included.
    /// </summary>
    internal static bool isIphoneX()
    {
        XLua.DelegateBridge dlg__Hotfix0_isIphoneX = __Hotfix0_isIphoneX;
        if (dlg__Hotfix0_isIphoneX != null)
        {
            return (bool)dlg__Hotfix0_isIphoneX.__Gen_Delegate_Imp72();
        }

        // This is the only way the C# path returns true. Both platform branches below return
        // false.
        if (PlayerPrefs.HasKey("SimulatorIphonex")) return true;
        if (isAndroid()) return false;
        if (isIos()) return false;
        return false;
    }

    /// <summary>
    /// Returns an empty string on every platform unless a bridge supplies a directory.
    /// </summary>
    internal static string imPhotoCacheDir()
    {
        XLua.DelegateBridge dlg__Hotfix0_imPhotoCacheDir = __Hotfix0_imPhotoCacheDir;
        if (dlg__Hotfix0_imPhotoCacheDir != null)
        {
            return (string)dlg__Hotfix0_imPhotoCacheDir.__Gen_Delegate_Imp20();
        }

        if (isAndroid()) return "";
        if (isIos()) return "";
        return "";
    }

    /// <summary>
    /// On Android, returns the navigation bar height from Java as an int. Elsewhere it returns 0.
    /// </summary>
    internal static int getNavigationBarHeight()
    {
        XLua.DelegateBridge dlg__Hotfix0_getNavigationBarHeight = __Hotfix0_getNavigationBarHeight;
        if (dlg__Hotfix0_getNavigationBarHeight != null)
        {
            return (int)dlg__Hotfix0_getNavigationBarHeight.__Gen_Delegate_Imp314();
        }

        if (isAndroid()) return Singleton<JavaMethodUtils>.Instance.getNavigationBarHeight();
        if (isIos()) return 0;
        return 0;
    }

    /// <summary>
    /// Returns 0 on every platform unless a bridge supplies another offset.
    /// </summary>
    internal static int offsetBottom()
    {
        XLua.DelegateBridge dlg__Hotfix0_offsetBottom = __Hotfix0_offsetBottom;
        if (dlg__Hotfix0_offsetBottom != null)
        {
            return (int)dlg__Hotfix0_offsetBottom.__Gen_Delegate_Imp314();
        }

        if (isAndroid()) return 0;
        if (isIos()) return 0;
        return 0;
    }

    /// <summary>
    /// On Android, asks Java whether the device has a notch. iOS and other platforms report false.
    /// </summary>
    internal static bool hasNotchInDevice()
    {
        XLua.DelegateBridge dlg__Hotfix0_hasNotchInDevice = __Hotfix0_hasNotchInDevice;
        if (dlg__Hotfix0_hasNotchInDevice != null)
        {
            return (bool)dlg__Hotfix0_hasNotchInDevice.__Gen_Delegate_Imp72();
        }

        if (isAndroid())
            return Singleton<JavaMethodUtils>.Instance.hasNotchInDevice();
        if (isIos()) return false;
        return false;
    }

    /// <summary>
    /// On Android, returns Java's build-time string. On any other platform, with no iOS branch, it
    /// formats the current local time as month/day hour:minute, so the value changes between calls.
    /// </summary>
    internal static string getBuildTime()
    {
        XLua.DelegateBridge dlg__Hotfix0_getBuildTime = __Hotfix0_getBuildTime;
        if (dlg__Hotfix0_getBuildTime != null)
        {
            return (string)dlg__Hotfix0_getBuildTime.__Gen_Delegate_Imp20();
        }

        if (isAndroid()) return Singleton<JavaMethodUtils>.Instance.getBuildTime();
        return DateTime.Now.ToString("MM/dd HH:mm");

    }

    /// <summary>
    /// On Android, creates the native code view at the given rectangle with the given font size,
    /// all passed as floats unchanged. DestroyInputCode and SetInputCodeVisible act on the same
    /// view.
    /// </summary>
    public static void CreateNativeCodeView(float rectX, float rectY, float rectWidth, float rectHeight, float fontSize)
    {
        XLua.DelegateBridge dlg__Hotfix0_CreateNativeCodeView = __Hotfix0_CreateNativeCodeView;
        if (dlg__Hotfix0_CreateNativeCodeView != null)
        {
            dlg__Hotfix0_CreateNativeCodeView.__Gen_Delegate_Imp1363(rectX, rectY, rectWidth, rectHeight, fontSize);
            return;
        }

        if (isAndroid()) Singleton<JavaMethodUtils>.Instance.CreateNativeCodeView(rectX, rectY, rectWidth, rectHeight, fontSize);
        else if (isIos()) return;
    }

    /// <summary>
    /// On Android, calls Java's DestroyInputCode, the counterpart of CreateNativeCodeView.
    /// </summary>
    public static void DestroyInputCode()
    {
        XLua.DelegateBridge dlg__Hotfix0_DestroyInputCode = __Hotfix0_DestroyInputCode;
        if (dlg__Hotfix0_DestroyInputCode != null)
        {
            dlg__Hotfix0_DestroyInputCode.__Gen_Delegate_Imp3();
            return;
        }

        if (isAndroid()) Singleton<JavaMethodUtils>.Instance.DestroyInputCode();
        else if (isIos()) return;
    }

    /// <summary>
    /// On Android, shows or hides the input view without destroying it.
    /// </summary>
    public static void SetInputCodeVisible(bool isVisible)
    {
        XLua.DelegateBridge dlg__Hotfix0_SetInputCodeVisible = __Hotfix0_SetInputCodeVisible;
        if (dlg__Hotfix0_SetInputCodeVisible != null)
        {
            dlg__Hotfix0_SetInputCodeVisible.__Gen_Delegate_Imp8(isVisible);
            return;
        }

        if (isAndroid()) Singleton<JavaMethodUtils>.Instance.SetInputCodeVisible(isVisible);
        else if (isIos()) return;
    }

    /// <summary>
    /// The flag reaches only a bridge. The Android branch returns and the iOS block is empty.
    /// </summary>
    public static void AgressPolicy(bool isAgress)
    {
        XLua.DelegateBridge dlg__Hotfix0_AgressPolicy = __Hotfix0_AgressPolicy;
        if (dlg__Hotfix0_AgressPolicy != null)
        {
            dlg__Hotfix0_AgressPolicy.__Gen_Delegate_Imp8(isAgress);
            return;
        }

        if (isAndroid())
        {
            return;
        }

        if (isIos())
        {
        }
    }

    /// <summary>
    /// Both branches return, so only a bridge acts on this call.
    /// </summary>
    public static void RequestPushPermissions()
    {
        XLua.DelegateBridge dlg__Hotfix0_RequestPushPermissions = __Hotfix0_RequestPushPermissions;
        if (dlg__Hotfix0_RequestPushPermissions != null)
        {
            dlg__Hotfix0_RequestPushPermissions.__Gen_Delegate_Imp3();
            return;
        }

        if (isAndroid())
        {
            return;
        }

        if (isIos())
        {
            return;
        }
    }

    /// <summary>
    /// On Android, calls Java's RegisterVelocityTracker. No argument is passed and nothing is
    /// returned.
    /// </summary>
    public static void RegisterVelocityTracker()
    {
        XLua.DelegateBridge dlg__Hotfix0_RegisterVelocityTracker = __Hotfix0_RegisterVelocityTracker;
        if (dlg__Hotfix0_RegisterVelocityTracker != null)
        {
            dlg__Hotfix0_RegisterVelocityTracker.__Gen_Delegate_Imp3();
            return;
        }

        if (isAndroid()) Singleton<JavaMethodUtils>.Instance.RegisterVelocityTracker();
        else if (isIos()) return;
    }

    /// <summary>
    /// Resolves a host to an address through Java, but only for hosts that contain the fixed suffix
    /// string. Every other host comes back unchanged without a lookup.
    /// </summary>
    public static string QueryIp(string host)
    {
        XLua.DelegateBridge dlg__Hotfix0_QueryIp = __Hotfix0_QueryIp;
        if (dlg__Hotfix0_QueryIp != null)
        {
            return (string)dlg__Hotfix0_QueryIp.__Gen_Delegate_Imp105(host);
        }

        // result starts as host, so each early return below hands back the input untouched.
        var result = host;
        // The filter is a plain substring test, not a suffix match. A null host throws at Contains
        // before any platform check.
        if (!host.Contains(".app.example")) return result;

        if (isAndroid()) result = Singleton<JavaMethodUtils>.Instance.queryIpSync(host);
        else if (isIos()) return result;
        // If Java returns null, ?? falls back to the original host, so a non-null host never
        // produces null. On other platforms result is still host.
        return result ?? host;
    }

    /// <summary>
    /// On Android, returns whatever Java produces from the three texture buffers, dst and the size.
    /// Every other platform returns the user_texture reference itself, not a copy.
    /// </summary>
    public static byte[] WeakEyelidTexture(byte[] user_texture, byte[] model_texture, byte[] mask, byte[] dst, int width, int height)
    {
        XLua.DelegateBridge dlg__Hotfix0_WeakEyelidTexture = __Hotfix0_WeakEyelidTexture;
        if (dlg__Hotfix0_WeakEyelidTexture != null)
        {
            return (byte[])dlg__Hotfix0_WeakEyelidTexture.__Gen_Delegate_Imp1364(user_texture, model_texture, mask, dst, width, height);
        }

        if (isAndroid())
            return Singleton<JavaMethodUtils>.Instance.WeakEyelidTexture(user_texture, model_texture, mask, dst, width, height);
        if (isIos()) return user_texture;
        return user_texture;
    }

    /// <summary>
    /// On Android, shows the message through Java's showToast. Other platforms display nothing from
    /// here.
    /// </summary>
    public static void ShowNativeToast(string msg)
    {
        XLua.DelegateBridge dlg__Hotfix0_ShowNativeToast = __Hotfix0_ShowNativeToast;
        if (dlg__Hotfix0_ShowNativeToast != null)
        {
            dlg__Hotfix0_ShowNativeToast.__Gen_Delegate_Imp6(msg);
            return;
        }

        if (isAndroid()) Singleton<JavaMethodUtils>.Instance.showToast(msg);
        else if (isIos()) return;
    }

    /// <summary>
    /// iOS is tested first, and both branches return, so the URL is seen only by a bridge.
    /// </summary>
    public static void OpenAppStore(string appStoreUrl)
    {
        XLua.DelegateBridge dlg__Hotfix0_OpenAppStore = __Hotfix0_OpenAppStore;
        if (dlg__Hotfix0_OpenAppStore != null)
        {
            dlg__Hotfix0_OpenAppStore.__Gen_Delegate_Imp6(appStoreUrl);
            return;
        }

        if (isIos())
        {
            return;
        }

        if (isAndroid())
        {
            return;
        }
    }

    /// <summary>
    /// On Android, passes the file path to Java's installApk. iOS and other platforms return.
    /// </summary>
    public static void InstallApkPackage(string filePath)
    {
        XLua.DelegateBridge dlg__Hotfix0_InstallApkPackage = __Hotfix0_InstallApkPackage;
        if (dlg__Hotfix0_InstallApkPackage != null)
        {
            dlg__Hotfix0_InstallApkPackage.__Gen_Delegate_Imp6(filePath);
            return;
        }

        if (isAndroid()) Singleton<JavaMethodUtils>.Instance.installApk(filePath);
        else if (isIos()) return;
    }

    /// <summary>
    /// The parameter has the same name as the method. Inside the body, SetFullScreen refers to the
    /// bool that is forwarded to Java.
    /// </summary>
    public static void SetFullScreen(bool SetFullScreen)
    {
        XLua.DelegateBridge dlg__Hotfix0_SetFullScreen = __Hotfix0_SetFullScreen;
        if (dlg__Hotfix0_SetFullScreen != null)
        {
            dlg__Hotfix0_SetFullScreen.__Gen_Delegate_Imp8(SetFullScreen);
            return;
        }

        if (isAndroid())
            Singleton<JavaMethodUtils>.Instance.SetFullScreen(SetFullScreen);
        else if (isIos())
            return;
    }

    /// <summary>
    /// On Android, queries Java. iOS and other platforms assume permission and return true, which
    /// is the opposite of hasNotificationPermission's default there.
    /// </summary>
    public static bool CheckNotifPermission()
    {
        XLua.DelegateBridge dlg__Hotfix0_CheckNotifPermission = __Hotfix0_CheckNotifPermission;
        if (dlg__Hotfix0_CheckNotifPermission != null)
        {
            return (bool)dlg__Hotfix0_CheckNotifPermission.__Gen_Delegate_Imp72();
        }

        if (isAndroid()) return Singleton<JavaMethodUtils>.Instance.CheckNotifPermission();
        if (isIos()) return true;
        return true;
    }

    /// <summary>
    /// On Android, opens the notification settings through Java and returns. The iOS branch returns
    /// without acting.
    /// </summary>
    public static void OpenNotifySetting()
    {
        XLua.DelegateBridge dlg__Hotfix0_OpenNotifySetting = __Hotfix0_OpenNotifySetting;
        if (dlg__Hotfix0_OpenNotifySetting != null)
        {
            dlg__Hotfix0_OpenNotifySetting.__Gen_Delegate_Imp3();
            return;
        }

        if (isAndroid())
        {
            Singleton<JavaMethodUtils>.Instance.OpenNotifySetting();
            return;
        }

        if (isIos())
        {
            return;
        }
    }

    /// <summary>
    /// num reaches only a bridge (Imp4). Both platform branches return immediately.
    /// </summary>
    public static void ResetIconNumber(int num)
    {
        XLua.DelegateBridge dlg__Hotfix0_ResetIconNumber = __Hotfix0_ResetIconNumber;
        if (dlg__Hotfix0_ResetIconNumber != null)
        {
            dlg__Hotfix0_ResetIconNumber.__Gen_Delegate_Imp4(num);
            return;
        }

        if (isIos()) return;
        if (isAndroid()) return;
    }

    /// <summary>
    /// hide defaults to true, so a call with no argument hides the navigation. Only Android
    /// forwards it; there is no iOS branch.
    /// </summary>
    public static void HideNavigation(bool hide = true)
    {
        XLua.DelegateBridge dlg__Hotfix0_HideNavigation = __Hotfix0_HideNavigation;
        if (dlg__Hotfix0_HideNavigation != null)
        {
            dlg__Hotfix0_HideNavigation.__Gen_Delegate_Imp8(hide);
            return;
        }

        if (isAndroid())
            Singleton<JavaMethodUtils>.Instance.HideNavigation(hide);
    }

    /// <summary>
    /// pre defaults to "yoyo". On every platform the C# body returns without logging, so both
    /// strings reach only a bridge.
    /// </summary>
    public static void NativeLog(string message, string pre = "yoyo")
    {
        XLua.DelegateBridge dlg__Hotfix0_NativeLog = __Hotfix0_NativeLog;
        if (dlg__Hotfix0_NativeLog != null)
        {
            dlg__Hotfix0_NativeLog.__Gen_Delegate_Imp0(message, pre);
            return;
        }

        if (isIos())
            return;
        if (isAndroid())
            return;
    }

    /// <summary>
    /// The level cached by JudgeDeviceLevel. It starts at High, and that is also what non-Android
    /// platforms end up storing.
    /// </summary>
    private static DeviceLevel _deviceLevel = DeviceLevel.High;
    /// <summary>
    /// Set once the first non-bridged JudgeDeviceLevel call completes. Nothing in this class clears
    /// it, so the level is computed at most once.
    /// </summary>
    private static bool _deviceLevelInited = false;

    /// <summary>
    /// The first non-bridged call classifies the device, and later calls return the stored level. A
    /// bridge bypasses the cache: its results are never stored and never read from _deviceLevel.
    /// </summary>
    public static DeviceLevel JudgeDeviceLevel()
    {
        XLua.DelegateBridge dlg__Hotfix0_JudgeDeviceLevel = __Hotfix0_JudgeDeviceLevel;
        if (dlg__Hotfix0_JudgeDeviceLevel != null)
        {
            return (DeviceLevel)dlg__Hotfix0_JudgeDeviceLevel.__Gen_Delegate_Imp1365();
        }

        // Cache hit: whatever level the first call produced is returned again with no further Java
        // call.
        if(_deviceLevelInited == true)
        {
            return _deviceLevel;
        }

        // High is the default for iOS and other platforms, which have no classification step.
        var deviceLevel = DeviceLevel.High;

        if (isAndroid())
        {
            // Java supplies the hardware info, and JudgeDeviceLevelUtils turns it into a
            // DeviceLevel. The result is logged once, because later calls stop at the cache check.
            deviceLevel = JudgeDeviceLevelUtils.JudgeDeviceLevelByHardwareInfo(Singleton<JavaMethodUtils>.Instance.getDeviceLevelInfo());
            NorrovelDebug.InfoPurple($"【DeviceLevel】 DeviceLevel:{deviceLevel}");
        }
        else if (isIos())
        {
        }

        // Both fields are written only after classification succeeds. If getDeviceLevelInfo or the
        // classifier throws, the flag stays false and the next call tries again.
        _deviceLevel = deviceLevel;
        _deviceLevelInited = true;

        return _deviceLevel;
    }

    /// <summary>
    /// On Android, returns Java's value. iOS and other platforms fall through to a fixed
    /// 1073741824, which is 2^30.
    /// </summary>
    public static long GetMaxMemory()
    {
        XLua.DelegateBridge dlg__Hotfix0_GetMaxMemory = __Hotfix0_GetMaxMemory;
        if (dlg__Hotfix0_GetMaxMemory != null)
        {
            return (long)dlg__Hotfix0_GetMaxMemory.__Gen_Delegate_Imp1362();
        }

        if (isAndroid())
        {
            return Singleton<JavaMethodUtils>.Instance.GetMaxMemory();
        }
        else if (isIos())
        {
        }

        // The empty iOS block means iOS also reaches this constant.
        return 1073741824;
    }

    /// <summary>
    /// The only instance method. The bridge receives this along with error, but the Android call
    /// passes nothing to Java, so error is not forwarded there.
    /// </summary>
    public void ThrowNullPointException(string error)
    {
        XLua.DelegateBridge dlg__Hotfix0_ThrowNullPointException = __Hotfix0_ThrowNullPointException;
        if (dlg__Hotfix0_ThrowNullPointException != null)
        {
            dlg__Hotfix0_ThrowNullPointException.__Gen_Delegate_Imp0(this, error);
            return;
        }

        if (isAndroid())
        {
            Singleton<JavaMethodUtils>.Instance.ThrowNullPointException();
        }
    }

    /// <summary>
    /// On Android, switches display-cutout mode on or off through Java. There is no iOS branch.
    /// </summary>
    public static void UseDisplayCutoutMode(bool use)
    {
        XLua.DelegateBridge dlg__Hotfix0_UseDisplayCutoutMode = __Hotfix0_UseDisplayCutoutMode;
        if (dlg__Hotfix0_UseDisplayCutoutMode != null)
        {
            dlg__Hotfix0_UseDisplayCutoutMode.__Gen_Delegate_Imp8(use);
            return;
        }

        if (isAndroid())
        {
            Singleton<JavaMethodUtils>.Instance.UseDisplayCutoutMode(use);
        }
    }

    /// <summary>
    /// On Android, forwards the parameter string to Java unchanged. Other platforms return.
    /// </summary>
    public static void SendDetectLibParams(string detectLibParams)
    {
        XLua.DelegateBridge dlg__Hotfix0_SendDetectLibParams = __Hotfix0_SendDetectLibParams;
        if (dlg__Hotfix0_SendDetectLibParams != null)
        {
            dlg__Hotfix0_SendDetectLibParams.__Gen_Delegate_Imp6(detectLibParams);
            return;
        }

        if (isAndroid()) Singleton<JavaMethodUtils>.Instance.SendDetectLibParams(detectLibParams);
        else if (isIos()) return;
    }

    /// <summary>
    /// Returns 0.0f on every platform, Android included. Only a bridge can report a real figure.
    /// </summary>
    public static float getCurrentProcessMemory()
    {
        XLua.DelegateBridge dlg__Hotfix0_getCurrentProcessMemory = __Hotfix0_getCurrentProcessMemory;
        if (dlg__Hotfix0_getCurrentProcessMemory != null)
        {
            return (float)dlg__Hotfix0_getCurrentProcessMemory.__Gen_Delegate_Imp315();
        }

        if (isAndroid())
        {
            return 0.0f;
        }

        if (isIos())
        {
            // do nothing
        }

        return 0.0f;
    }

    /// <summary>
    /// Same shape as getCurrentProcessMemory: 0.0f everywhere unless a bridge answers.
    /// </summary>
    public static float getTotalMemory()
    {
        XLua.DelegateBridge dlg__Hotfix0_getTotalMemory = __Hotfix0_getTotalMemory;
        if (dlg__Hotfix0_getTotalMemory != null)
        {
            return (float)dlg__Hotfix0_getTotalMemory.__Gen_Delegate_Imp315();
        }

        if (isAndroid())
        {
            return 0.0f;
        }

        if (isIos())
        {
            // do nothing
        }

        return 0.0f;
    }

    /// <summary>
    /// Same shape again: Android and other platforms alike return 0.0f.
    /// </summary>
    public static float getAvailMemory()
    {
        XLua.DelegateBridge dlg__Hotfix0_getAvailMemory = __Hotfix0_getAvailMemory;
        if (dlg__Hotfix0_getAvailMemory != null)
        {
            return (float)dlg__Hotfix0_getAvailMemory.__Gen_Delegate_Imp315();
        }

        if (isAndroid())
        {
            return 0.0f;
        }

        if (isIos())
        {
            // do nothing
        }

        return 0.0f;
    }
    /// <summary>
    /// One bridge per method, each read at the top of the method with the same name. A null field
    /// lets the C# body run, and nothing in this class assigns these fields.
    /// </summary>
    static XLua.DelegateBridge __Hotfix0_RegisterNetworkChangeCallback;
    static XLua.DelegateBridge __Hotfix0_UnregisterNetworkChangeCallback;
    static XLua.DelegateBridge __Hotfix0_reportError;
    static XLua.DelegateBridge __Hotfix0_isAndroid;
    static XLua.DelegateBridge __Hotfix0_isIos;
    static XLua.DelegateBridge __Hotfix0_authLogin;
    static XLua.DelegateBridge __Hotfix0_authLogout;
    static XLua.DelegateBridge __Hotfix0_shareFileUseNative;
    static XLua.DelegateBridge __Hotfix0_shareLinkUseNative;
    static XLua.DelegateBridge __Hotfix0_shareVideo;
    static XLua.DelegateBridge __Hotfix0_shareImage;
    static XLua.DelegateBridge __Hotfix0_shareLink;
    static XLua.DelegateBridge __Hotfix0_startRecord;
    static XLua.DelegateBridge __Hotfix0_updateTexture;
    static XLua.DelegateBridge __Hotfix0_stopRecord;
    static XLua.DelegateBridge __Hotfix0_cancelRecord;
    static XLua.DelegateBridge __Hotfix0_saveFileToAlbum;
    static XLua.DelegateBridge __Hotfix0_DeleteFile;
    static XLua.DelegateBridge __Hotfix0_getAppVersionCode;
    static XLua.DelegateBridge __Hotfix0_GetMarketName;
    static XLua.DelegateBridge __Hotfix0_onNewTokenReceive;
    static XLua.DelegateBridge __Hotfix0_joinChannelWithUserAccount;
    static XLua.DelegateBridge __Hotfix0_leaveChannel;
    static XLua.DelegateBridge __Hotfix0_enableLocalAudio;
    static XLua.DelegateBridge __Hotfix0_muteAllRemoteAudioStreams;
    static XLua.DelegateBridge __Hotfix0_isKeyboardVisible;
    static XLua.DelegateBridge __Hotfix0_hasWritePermission;
    static XLua.DelegateBridge __Hotfix0_hasCameraPermission;
    static XLua.DelegateBridge __Hotfix0_hasRecordPermission;
    static XLua.DelegateBridge __Hotfix0_hasAlbumPermission;
    static XLua.DelegateBridge __Hotfix0_hasNotificationPermission;
    static XLua.DelegateBridge __Hotfix0_hasContactsPermission;
    static XLua.DelegateBridge __Hotfix0_requestContactsPermission;
    static XLua.DelegateBridge __Hotfix0_requestWritePermission;
    static XLua.DelegateBridge __Hotfix0_requestCameraPermission;
    static XLua.DelegateBridge __Hotfix0_requestRecordPermission;
    static XLua.DelegateBridge __Hotfix0_requestAlbumPermission;
    static XLua.DelegateBridge __Hotfix0_requestNotificationPermission;
    static XLua.DelegateBridge __Hotfix0_initNative;
    static XLua.DelegateBridge __Hotfix0_openTakePhoto;
    static XLua.DelegateBridge __Hotfix0_openSelectPhotoForInit;
    static XLua.DelegateBridge __Hotfix0_openTakePhotoForSend;
    static XLua.DelegateBridge __Hotfix0_openSelectPhotoForSend;
    static XLua.DelegateBridge __Hotfix0_openPreviewPhoto;
    static XLua.DelegateBridge __Hotfix0_selectPhotoForComplaint;
    static XLua.DelegateBridge __Hotfix0_getClipboardText;
    static XLua.DelegateBridge __Hotfix0_copyTextToClipboard;
    static XLua.DelegateBridge __Hotfix0_clearTextToClipboard;
    static XLua.DelegateBridge __Hotfix0_getUserAgent;
    static XLua.DelegateBridge __Hotfix0_getContactsList;
    static XLua.DelegateBridge __Hotfix0_getPushScheme;
    static XLua.DelegateBridge __Hotfix0_getClientId;
    static XLua.DelegateBridge __Hotfix0_sendSTLicFileDownloadUrl;
    static XLua.DelegateBridge __Hotfix0_isWXAppInstalled;
    static XLua.DelegateBridge __Hotfix0_realScale;
    static XLua.DelegateBridge __Hotfix0_isIphoneX;
    static XLua.DelegateBridge __Hotfix0_imPhotoCacheDir;
    static XLua.DelegateBridge __Hotfix0_getNavigationBarHeight;
    static XLua.DelegateBridge __Hotfix0_offsetBottom;
    static XLua.DelegateBridge __Hotfix0_hasNotchInDevice;
    static XLua.DelegateBridge __Hotfix0_getBuildTime;
    static XLua.DelegateBridge __Hotfix0_CreateNativeCodeView;
    static XLua.DelegateBridge __Hotfix0_DestroyInputCode;
    static XLua.DelegateBridge __Hotfix0_SetInputCodeVisible;
    static XLua.DelegateBridge __Hotfix0_AgressPolicy;
    static XLua.DelegateBridge __Hotfix0_RequestPushPermissions;
    static XLua.DelegateBridge __Hotfix0_RegisterVelocityTracker;
    static XLua.DelegateBridge __Hotfix0_QueryIp;
    static XLua.DelegateBridge __Hotfix0_WeakEyelidTexture;
    static XLua.DelegateBridge __Hotfix0_ShowNativeToast;
    static XLua.DelegateBridge __Hotfix0_OpenAppStore;
    static XLua.DelegateBridge __Hotfix0_InstallApkPackage;
    static XLua.DelegateBridge __Hotfix0_SetFullScreen;
    static XLua.DelegateBridge __Hotfix0_CheckNotifPermission;
    static XLua.DelegateBridge __Hotfix0_OpenNotifySetting;
    static XLua.DelegateBridge __Hotfix0_ResetIconNumber;
    static XLua.DelegateBridge __Hotfix0_HideNavigation;
    static XLua.DelegateBridge __Hotfix0_NativeLog;
    static XLua.DelegateBridge __Hotfix0_JudgeDeviceLevel;
    static XLua.DelegateBridge __Hotfix0_GetMaxMemory;
    static XLua.DelegateBridge __Hotfix0_ThrowNullPointException;
    static XLua.DelegateBridge __Hotfix0_UseDisplayCutoutMode;
    static XLua.DelegateBridge __Hotfix0_SendDetectLibParams;
    static XLua.DelegateBridge __Hotfix0_getCurrentProcessMemory;
    static XLua.DelegateBridge __Hotfix0_getTotalMemory;
    static XLua.DelegateBridge __Hotfix0_getAvailMemory;
    /// <summary>
    /// xLua's BlackList attribute excludes this constructor from the members xLua exports.
    /// </summary>
    [XLua.BlackList]
    public UnityCallOtherPlatform() {
    // Even construction can be taken over: the constructor's bridge receives the new instance
    // through Imp6.
    XLua.DelegateBridge dlg = _c__Hotfix0_ctor;
        if (dlg != null) {
        dlg.__Gen_Delegate_Imp6(this);
            return;
        }
    }
    /// <summary>
    /// This field uses a different prefix from the method bridges, but it is read in the same way,
    /// by the constructor above.
    /// </summary>
    static XLua.DelegateBridge _c__Hotfix0_ctor;
}
