/*
 * Sets up app-wide state when the app starts and reacts to callbacks from the native side. Awake
 * registers number conversions for JSON, starts the native bridge, loads config and turns on
 * logging and the FPS counter. On resume, HandleBack asks the server for the user's last room and
 * compares it with any share token in the clipboard, then chooses a scheme to jump to. A contacts
 * request stores its callback across a permission prompt, and OnApplicationPause resumes the
 * request after the prompt. A later upload result runs that callback and records the upload hour.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CodeStage.AdvancedFPSCounter;
using LitJson;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Extensions = BestHTTP.Extensions.Extensions;

[RequireComponent(typeof(MonoThreadAction)), RequireComponent(typeof(ImageResManager))]
[RequireComponent(typeof(DontDestoryOnLoad))]
public class APPInit : MonoSingleton<APPInit>
{
    /// <summary>
    /// Set on every pause and resume so other code can tell whether the app is in the background.
    /// </summary>
    public static bool IsAppPause = false;
    public AFPSCounter fpsCounter;
    /// <summary>
    /// Continuation for a contacts request, kept across the permission prompt and the native round
    /// trip; it is cleared once it has run.
    /// </summary>
    private Action GetContactsCallback;
    /// <summary>
    /// True while a contacts permission prompt is pending, so the next resume can retry the request
    /// if permission was granted.
    /// </summary>
    private bool ContactsPermissionCheck = false;
    /// <summary>
    /// Minimum gap in whole hours between two contact uploads.
    /// </summary>
    private const int UploadContactsTime = 1;

    /// <summary>
    /// The conversions are registered before any model or network code can parse JSON with them.
    /// </summary>
    void Awake()
    {
        // 注册 JsonMapper 自定义类型转换方法
        JsonMapper.RegisterImporter<int, long>(input => Convert.ToInt64(input));
        // JSON numbers with a fraction arrive as double, so float and int fields need explicit
        // conversions.
        JsonMapper.RegisterImporter<double, float>(input => Convert.ToSingle(input));
        JsonMapper.RegisterImporter<double, int>(input => Convert.ToInt32(input));
        // Floats are written rounded to six decimals, so 0.1f goes out as 0.1 and not as its
        // widened double value 0.100000001490116.
        JsonMapper.RegisterExporter<float>((d, writer) =>
        {
            var t = double.Parse(string.Format("{0:f6}", d));
            writer.Write(t);
        });
        UnityCallOtherPlatform.initNative();
        UnityCallOtherPlatform.RegisterVelocityTracker();

        // Config has to be loaded before the log flag is read below.
        AppConfig.SetAppConfig();

        // Reading the instance only forces the friend model to be created at startup.
        var _ = FriendModel.Instance;

        NorrovelExceptHandler.Init();
        MonoSingleton<YYLog>.Instance.LogEnable = AppConfig.ENABLE_LOG;
        ShowFpb(AppConfig.ENABLE_LOG);
    }

    /// <summary>
    /// Does nothing when no FPS counter is assigned in the inspector.
    /// </summary>
    public void ShowFpb(bool show)
    {
        if (fpsCounter != null)
        {
            if (show)
            {
                fpsCounter.OperationMode = OperationMode.Normal;
            }
            else
            {
                fpsCounter.OperationMode = OperationMode.Disabled;
            }
        }
    }

    /// <summary>
    /// app切换到后台调用 pauseStatus：true app进入后台
    /// </summary>
    /// <param name="pauseStatus"></param>
    void OnApplicationPause(bool pauseStatus)
    {
        // Both branches below run on resume and on pause respectively.
        IsAppPause = pauseStatus;
        // Only a logged-in user is checked for a room to return to.
        if (Singleton<BaseModel>.Instance.selfInfo.user != null && !pauseStatus)
        {
            HandleBack();
        }

        if (!pauseStatus)
        {
            // Retries the contacts request that was waiting for the permission prompt, now that
            // the user has come back with permission granted.
            if (ContactsPermissionCheck && UnityCallOtherPlatform.hasContactsPermission())
            {
                RequestContactsData(GetContactsCallback);
            }

            // Cleared on every resume, so a denied prompt is not retried later.
            ContactsPermissionCheck = false;
            if (Singleton<BaseModel>.Instance.hasInitHome)
                UnityCallOtherPlatform.HideNavigation(true);
        }
        else
        {
            // On pause the app badge is set to the unread message count.
            if (Singleton<BaseModel>.Instance.selfInfo.user != null)
                ResetIconNumber();
        }

        Debug.Log("OnApplicationPause = " + pauseStatus);
    }

    void ResetIconNumber()
    {
        int sum = 0;
        if (Singleton<BaseModel>.Instance.selfInfo.user != null)
        {
            // When nobody is logged in the badge is reset to zero.
            sum = Singleton<IMCacheModel>.Instance.UnreadMessageSum();
        }

        UnityCallOtherPlatform.ResetIconNumber(sum);
    }
    
    static string FetchClipboardText()
    {
        string text = UnityCallOtherPlatform.getClipboardText();
        // A shared invite sits between two '#' marks; it is cleared so the same invite is not
        // handled again on the next resume.
        if (!FetchToken(text).IsNullOrEmpty())
        {
            UnityCallOtherPlatform.clearTextToClipboard();
        }

        return text;
    }

    /// <summary>
    /// 获取口令中的打开房间或圈子的ID
    /// </summary>
    /// <returns></returns>
    static string FetchToken(string clipboardText)
    {
        // With no '#', or only one, both positions give a negative length and the result is empty.
        // Example: "abc#XYZ#def" gives first=3 and last=7, so the length is 3 and the token is
        // "XYZ". "##" gives length 0, which is also empty.
        var firstPos = clipboardText.IndexOf("#");
        var lastPos = clipboardText.LastIndexOf("#");
        var shareInfoDataStr = string.Empty;

        int totalLen = lastPos - firstPos - 1;
        if (totalLen > 0 && totalLen <= clipboardText.Length)
        {
            shareInfoDataStr = clipboardText.Substring(firstPos + 1, lastPos - firstPos - 1);
        }

        Debug.Log("token: " + shareInfoDataStr);
        return shareInfoDataStr;
    }

    /// <summary>
    /// Used when there is no last room to compare against. It sends the clipboard token to the
    /// share-info endpoint and opens whatever the share points to.
    /// </summary>
    public static void HandleClipboardContent()
    {
        var clipboardText = FetchClipboardText();
        NorrovelDebug.InfoOlive("ClipboardText : " + clipboardText);
        if (!clipboardText.IsNullOrEmpty())
        {
            var token = FetchToken(clipboardText);
            var str = JsonMapper.ToJson(new
            {
                token = token
            });
            MonoSingleton<NetMain>.Instance.Send(str, AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_FETCH_SHARE_INFO,
                (json, code) =>
                {
                    if (code != 0)
                    {
                        Debug.Log("code is "+code);
                        return;
                    }

                    if (json == null)
                    {
                        Debug.Log("json is null");
                        return;
                    }

                    // The share user id from the response body is saved first. If the scheme
                    // itself carries one, it overwrites that value below.
                    var shareInfo = JsonMapper.ToObject<ShareInfoBackModel>(json.ToJson());
                    Debug.Log("json : "+json.ToJson());
                    string scheme = shareInfo.schema;
                    Debug.Log("schema: " + scheme);
                    Debug.Log("shareUserId : " + shareInfo.shareUserId);
                    Singleton<BaseModel>.Instance.SaveShareUserId(shareInfo.shareUserId, token);
                    // A share without a scheme can still carry a planet sign to show.
                    if (scheme.IsNullOrEmpty())
                    {
                        if (shareInfo.planetSign != null)
                        {
                            MonoSingleton<NotificationCenter>.Instance.ShowPlanetSign(shareInfo.planetSign);
                        }

                        return;
                    }

                    var dict = Util.GetSchemeParams(scheme);
                    if (dict.ContainsKey("shareUserId"))
                    {
                        var shareUserId1 = dict["shareUserId"];
                        Debug.Log("shareUserId : " + shareUserId1);
                        Singleton<BaseModel>.Instance.SaveShareUserId(long.Parse(shareUserId1), token);
                    }

                    HandleShareBackScheme(scheme);
                }, NetHelper.HTTP_POST, true, 20);
        }
    }

    /// <summary>
    /// Only an initialised, non-new user is sent to the shared page. A new user, or one that is not
    /// yet loaded, stays where they are.
    /// </summary>
    static void HandleShareBackScheme(string scheme)
    {
        if(Singleton<UserModelCtrl>.Instance.IsInitUser&&!Singleton<BaseModel>.Instance.selfInfo.user.newUser)
        {
            if (SchemeConfig.IsAvatarInfoScheme(scheme))
            {
                // 个人中心schema，回流暂时禁用
                NorrovelDebug.InfoWhite("禁止回流个人中心scheme跳转");
                return;
            }

            UIAdapter.JumpByScheme(scheme);
        }
    }

    /// <summary>
    /// Builds a game scheme from the fixed prefix, for example gameId "5", roomId "12", groupId "0"
    /// and gameType "1" give the query "roomId=12&amp;groupId=0&amp;gId=5&amp;gameType=1".
    /// </summary>
    public static string FetchGameScheme(string gameId, string roomId, string groupId, string gameType)
    {
        var gameSchema = "zenraro://activity/game?";
        return gameSchema + "roomId=" + roomId + "&groupId=" + groupId + "&gId=" + gameId + "&gameType=" + gameType;
    }

    /// <summary>
    /// Resume handling. A user already in a game is left alone. Otherwise the last room is fetched,
    /// and on failure the clipboard share is handled alone.
    /// </summary>
    public static void HandleBack()
    {
        if (Singleton<BaseModel>.Instance.HasInGame)
            return;

        MonoSingleton<NetMain>.Instance.Send("", AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_JOIN_LAST_ROOM,
            (lastRoomJson, code) =>
            {
                if (lastRoomJson != null)
                {
                    Debug.Log("join last room : "+lastRoomJson.ToJson());
                }

                if (code == 0 && lastRoomJson!=null)
                {
                    Debug.Log("解析 join last room");
                    // backData may be null, so each id becomes null through the null-conditional.
                    var backData = JsonMapper.ToObject<ShareBackData>(lastRoomJson.ToJson());
                    Debug.Log("back data: " + backData);
                    var lastGId = backData?.gId.ToString();
                    var lastRoomId = backData?.roomId.ToString();
                    var lastGroupId = backData?.groupId.ToString();
                    var lastRoomType = backData?.roomType.ToString();
                    Debug.Log("gId : "+lastGId);
                    Debug.Log("roomId : "+lastRoomId);
                    Debug.Log("groupId : "+lastGroupId);
                    Debug.Log("roomType : "+lastRoomType);
                    // Reading the clipboard clears any token in it, so the same invite is not
                    // offered again on a later resume.
                    var clipboardText = FetchClipboardText();
                    Debug.Log("clipboardText : " + clipboardText);
                    // With no clipboard text, the user simply goes back to the last room.
                    if (clipboardText.IsNullOrEmpty())
                    {
                        var schema = FetchGameScheme(lastGId, lastRoomId, lastGroupId, lastRoomType);     
                        Debug.Log("schema : "+schema);
                        Singleton<BaseModel>.Instance.isLastRoomOrGroup = true;
                        UIAdapter.JumpByScheme(schema);    
                        Debug.Log("跳转至游戏");
                        return;
                    }
                    var token = FetchToken(clipboardText);

                    var str = JsonMapper.ToJson(new
                    {
                        token = token
                    });

                    MonoSingleton<NetMain>.Instance.Send(str, AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_FETCH_SHARE_INFO,
                        (json, shareCode) =>
                        {
                            if (json != null)
                            {
                                Debug.Log("json : "+json.ToJson());
                            }

                            // When the share lookup fails, the else branch at the end falls back
                            // to the last room.
                            if (shareCode == 0 && json!=null)
                            {
                                var schema = json["schema"].ToString();
                                Debug.Log("schema: "+schema);
                                if (schema.IsNullOrEmpty())
                                {
                                    Debug.Log("scheme is "+schema);
                                    UIAdapter.JumpByScheme(FetchGameScheme(lastGId, lastRoomId, lastGroupId, lastRoomType));    
                                    return;
                                }
                                var dict = Util.GetSchemeParams(schema);
                                if (dict.ContainsKey("shareUserId"))
                                {
                                    var shareUserId1 = dict["shareUserId"];
                                    Debug.Log("shareUserId : " + shareUserId1);
                                    Singleton<BaseModel>.Instance.SaveShareUserId(long.Parse(shareUserId1), token);
                                }

                                // Missing scheme parameters become empty strings so the id
                                // comparisons below still run.
                                var gId = dict.ContainsKey("gId") ? dict["gId"] : string.Empty;
                                var roomId = dict.ContainsKey("roomId") ? dict["roomId"] : string.Empty;
                                var groupId = dict.ContainsKey("groupId") ? dict["groupId"] : string.Empty;
                                var gameType = dict.ContainsKey("gameType") ? dict["gameType"] : string.Empty;
                                Debug.Log("gId : "+gId);
                                Debug.Log("roomId : "+roomId);
                                Debug.Log("groupId : "+groupId);
                                Debug.Log("gameType : "+gameType);
                                Debug.Log("dict : "+dict);
                                Debug.Log($"lastRoomId : {lastRoomId} roomId: {roomId}");
                                Debug.Log($"lastGroupId : {lastGroupId} groupId: {groupId}");
                                // Both ids must be non-zero to count as a match, so two ids that
                                // are both zero are not treated as the same room. A match on room,
                                // or else on group, means the share points where the user already
                                // was, so no dialog is shown.
                                if (lastRoomId.ToInt64()!=0 && roomId.ToInt64()!=0 && lastRoomId.ToInt64() == roomId.ToInt64())
                                {
                                    Debug.Log("跳转至游戏");
                                    Singleton<BaseModel>.Instance.isLastRoomOrGroup = true;
                                    UIAdapter.JumpByScheme(FetchGameScheme(gId, roomId, groupId, gameType));
                                    return;
                                }
                                else if (lastGroupId.ToInt64()!=0 && groupId.ToInt64()!=0 && lastGroupId.ToInt64() == groupId.ToInt64())
                                {
                                    Debug.Log("跳转至游戏");
                                    Singleton<BaseModel>.Instance.isLastRoomOrGroup = true;
                                    UIAdapter.JumpByScheme(FetchGameScheme(gId, roomId, groupId, gameType));
                                    return;
                                }
                                // The share points to a different room or group, so the user
                                // chooses between going back to the old room and following the
                                // share.
                                AlertExtension.Dialog(UI_CommonAlert.Create("当前在其他房间中，是否进入新房间?",null,"回到老房间", "进入新房间",() =>
                                    {
                                        Singleton<BaseModel>.Instance.isLastRoomOrGroup = true;
                                        UIAdapter.JumpByScheme(FetchGameScheme(lastGId, lastRoomId, lastGroupId,lastRoomType));
                                    }
                                    ,
                                    () => { HandleShareBackScheme(schema); }));
                            }
                            else
                            {
                                Singleton<BaseModel>.Instance.isLastRoomOrGroup = true;
                                UIAdapter.JumpByScheme(FetchGameScheme(lastGId, lastRoomId, lastGroupId,lastRoomType));
                            }
                        }, NetHelper.HTTP_POST, true, 20);
                }
                else
                {
                    HandleClipboardContent();
                }
            }, NetHelper.HTTP_POST, true, 20);
    }

    /// <summary>
    /// Frees unused assets before the face data opens the avatar detection page, which replaces the
    /// current page and is not pushed on top of it. Empty data does nothing beyond the unload.
    /// </summary>
    public void UploadFacePhoto(string data)
    {
        Resources.UnloadUnusedAssets();
        if (!data.IsNullOrEmpty())
        {
            MsgMgr.SendMessage(UIEventID.AvatarReceiveNativeData);
            UIAdapter.JumpToPage(UIPageType.UI_AvatarDetectPanel.ToString(),isPush:false, uiData:new UI_AvatarDetectPanelData
            {
                faceData = data
            });
        }
    }

    /// <summary>
    /// 拉取通讯录
    /// </summary>
    /// <param name="nextStep"></param>
    public void RequestContactsData(Action nextStep)
    {
        // A null continuation ends the call before anything is requested or stored.
        if (nextStep == null)
            return;
        GetContactsCallback = nextStep;
        // Off mobile there are no contacts, so the continuation runs at once.
        if (Application.isMobilePlatform)
        {
            if (!UnityCallOtherPlatform.hasContactsPermission())
            {
                // 弹窗说明添加通讯录意义
                ContactsPermissionCheck = true;
                // iOS first shows an explanation alert, and the system prompt is requested from
                // its Allow button. Other platforms request permission directly.
                if (UnityCallOtherPlatform.isIos())
                {
                    ShowContactAlert();
                }
                else
                {
                    UnityCallOtherPlatform.requestContactsPermission();
                }
            }
            else
            {

                MessageBoxExtension.ShowWaiting(this, false);

                // The stored value is the hour count from the last successful upload. If there is
                // none, contacts are fetched right away.
                var datas = Singleton<IMCacheModel>.Instance.commonMgr.GetThing("upload_phone_time");
                if (datas == null)
                {
                    UnityCallOtherPlatform.getContactsList();
                    return;
                }
                
                Debug.Log($"prevUpTime = {datas}");
                // Whole hours since the Unix epoch, taken at local time, are compared with the
                // stored hour. Example: stored 480000 and now 480001 gives 1, which is at least
                // UploadContactsTime, so contacts are fetched again. Now 480000 gives 0, so the
                // upload is skipped and the continuation runs.
                if (int.TryParse(datas.ToString(), out var time))
                {
                    DateTime dateTime = new DateTime(1970, 1, 1);
                    dateTime = TimeZone.CurrentTimeZone.ToLocalTime(dateTime);
                    var d = DateTime.Now - dateTime;
                    var seconds = (int)d.TotalHours;

                    // When contacts are fetched, the continuation stays stored until
                    // UpPhoneBookSuccess runs it after a successful upload.
                    if (seconds - time >= UploadContactsTime)
                    {
                        UnityCallOtherPlatform.getContactsList();
                    }
                    else
                    {
                        GetContactsCallback?.InvokeSafe();
                        GetContactsCallback = null;
                    }
                }
                else
                {
                    // A stored value that does not parse skips the upload rather than blocking the
                    // flow.
                    GetContactsCallback?.InvokeSafe();
                    GetContactsCallback = null;
                }
            }
        }
        else
        {
            GetContactsCallback?.InvokeSafe();
            GetContactsCallback = null;
        }
    }

    /// <summary>
    /// 开启自有应用通讯录权限之前，展示弹窗
    /// </summary>
    void ShowContactAlert()
    {
        // Every button destroys the alert. Only Allow goes on to the system permission request.
        var _contactAlertElement = UI_ContactAlertElement.Create();
        _contactAlertElement.Dialog();
        // 点击取消 直接销毁弹窗
        _contactAlertElement.cancelCallback = () => { Destroy(_contactAlertElement.gameObject); };
        _contactAlertElement.yesCallback = () =>
        {
            // 点击允许 开启通讯录
            UnityCallOtherPlatform.requestContactsPermission();
            Destroy(_contactAlertElement.gameObject);
        };
        _contactAlertElement.linkCallback = () =>
        {
            // The privacy link opens the policy document in the in-app web view.
            var data = new UI_WebViewPanelData("https://docs.example/doc-private.html");
            UIAdapter.JumpToPage(UIPageType.UI_WebViewPanel.ToString(), uiData: data);
            // 点击隐私政策 跳转隐私 销毁
            Destroy(_contactAlertElement.gameObject);
        };
    }

    public void GetMobileContacts(string data)
    {
        Debug.Log("上传通讯 : "+data);
        // The upload result code is passed to UpPhoneBookSuccess.
        Singleton<FriendModel>.Instance.UpPhoneBook(data, (code) => UpPhoneBookSuccess(code));
    }

    /// <summary>
    /// Only code 0 marks the task complete, runs the continuation and stores the current hour count
    /// for the one-hour throttle. Any other code leaves the continuation stored.
    /// </summary>
    void UpPhoneBookSuccess(int code)
    {
        if (code == 0)
        {
            MsgMgr.SendMessage(UIEventID.TaskCompleted, TaskStatus.PhoneBook);
            NorrovelDebug.InfoBlue("phone: 上传通讯录成功2");
            DateTime dateTime = new DateTime(1970, 1, 1);
            dateTime = TimeZone.CurrentTimeZone.ToLocalTime(dateTime);
            var d = DateTime.Now - dateTime;
            var time = (int)d.TotalHours;
            
            var data = Singleton<IMCacheModel>.Instance.commonMgr.GetThing("upload_phone_time");
            GetContactsCallback?.InvokeSafe();
            GetContactsCallback = null;
            Singleton<IMCacheModel>.Instance.commonMgr.SetThing("upload_phone_time",
                new JSONObject(time), true);
        
        }
    }

    //安卓推送消息点击回调,现在退到后台就会回唤醒
    public void OnClickNotification(string dontUse)
    {
        // The argument is only logged. The scheme to open is read from the native side.
        Debug.Log("schemeStr : OnClickNotification : " + dontUse+", hasInitHome " + Singleton<BaseModel>.Instance.hasInitHome);
        // Notifications that arrive before the home page exists are ignored.
        if (!Singleton<BaseModel>.Instance.hasInitHome)
            return;

        NorrovelDebug.InfoBlue("收到点击通知scheme= "+ dontUse);
        string schemeStr = UnityCallOtherPlatform.getPushScheme();
        if (!schemeStr.IsNullOrEmpty())
            UIAdapter.JumpByScheme(schemeStr);
    }

    public static int currentXVelocity = 0;
    public static int currentYVelocity = 0;
    /// <summary>
    /// 滑动速度变化的的回调
    /// </summary>
    /// <param name="yVelocity">滑动速度，逗号拼接:x,y</param>
    public void OnChangeVelocity(string yVelocity)
    {
        // The text is expected as "x,y", for example "120,-35" gives 120 and -35. Parts after the
        // second comma are ignored.
        if (yVelocity.IsNotNullAndEmpty() && yVelocity.Contains(","))
        {
            currentXVelocity = Convert.ToInt32(yVelocity.Split(',')[0]);
            currentYVelocity = Convert.ToInt32(yVelocity.Split(',')[1]);
        }
    }
    //接收到内存警告的方法回调
    public void ReceiveMemoryWarning(string param)
    {
        // Unloads unused assets first so the forced collection can also reclaim what they
        // referenced.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
}
