/*
 * Wraps the account, login, verification-code, avatar-figure and startup-configuration HTTP calls
 * behind one singleton. Each method builds a request body through a message factory and sends it
 * through the NetMain singleton to the server base URL plus a route constant. Two send styles
 * appear. One hands the callback already-parsed JSON and a status code. The other hands raw
 * BestHTTP request and response objects, which the method parses for bizStatus and then disposes
 * and aborts. StartConfig stores the returned StartConfigModel in BaseModel.selfInfo, which
 * IsInitUser, IsBlack, IsBanned, LoginSuccess and DefaultJumpPage later read, so those depend on
 * StartConfig having succeeded first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Core.Tool;
using UnityEngine;

/// <summary>
/// Reached through Singleton&lt;UserModelCtrl&gt;.Instance, as StartConfig itself does. The only
/// instance state is tempCallback; everything else is read from or written to BaseModel,
/// FriendModel, other singletons and PlayerPrefs.
/// </summary>
public class UserModelCtrl : Singleton<UserModelCtrl>, IUserModelCtrl
{
    //平台配的code换取userSign  仅仅用于在channel注册账号时使用
    public void PlatformLinkIn(int platform, string userSign, Action<BaseUserModel, bool> callback)
    {
        // Success needs both an OK status code and a non-null body. A missing "user" node still
        // counts as success, so callers can receive (null, true) and must check the model
        // separately from the flag.
        MonoSingleton<NetMain>.Instance.Send(UserMsgFactory.PlatformLinkIn(platform, userSign),
            AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_PLATFORM_LINK_IN_URI,
            (json, code) =>
            {
                if (code == (int) HttpConstant.HttpSate.HTTP_SATE_OK && json != null)
                {
                    var userJson = json["user"];
                    BaseUserModel um = null;
                    if (userJson != null)
                    {
                        um = LitJson.JsonMapper.ToObject<BaseUserModel>(userJson.ToJson());
                    }

                    callback?.Invoke(um, true);
                }
                else
                {
                    callback?.Invoke(null, false);
                }
            });
    }

    /// <summary>
    /// Here the second callback argument is treated as a business status where 0 means success. On
    /// failure the server's bizMessage is taken from the body through HttpFormatHead when present,
    /// otherwise an empty message is passed. The status is forwarded as the third argument on every
    /// path.
    /// </summary>
    public void AccountFullInfo(string nickName, Action<bool,string,int> callback)
    {
        MonoSingleton<NetMain>.Instance.Send(UserMsgFactory.AccountFullInfo(nickName),
            AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_ACCOUNT_FULLINFO,
            (data, bizStatus) =>
            {
                if (bizStatus == 0)
                {
                    callback?.CanInvoke()?.Invoke(true,"", bizStatus);
                }
                else if (data != null)
                {
                    HttpUtils.HttpFormatHead head = new HttpUtils.HttpFormatHead(data);
                    
                    if (head != null && !string.IsNullOrEmpty(head.bizMessage))
                    {
                        callback?.CanInvoke()?.Invoke(false,head.bizMessage, bizStatus);
                    }
                    else
                    {
                        callback?.CanInvoke()?.Invoke(false,"", bizStatus);
                    }
                }
                else
                    callback?.CanInvoke()?.Invoke(false,"", bizStatus);
            });
    }
    
    //注册
    public void AccountReg(string userSign, string passWord, Action<BaseUserModel> callback)
    {
        // The callback gets only a model, with no success flag, so null is its sole failure
        // signal.
        MonoSingleton<NetMain>.Instance.Send(UserMsgFactory.AccountLogin(userSign, passWord),
            AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_ACCOUNT_REG_LINK_IN_URI,
            (json, code) =>
            {
                if (code == (int) HttpConstant.HttpSate.HTTP_SATE_OK && json != null)
                {
                    var um = LitJson.JsonMapper.ToObject<BaseUserModel>(json["user"].ToJson());
                    callback?.Invoke(um);
                }
                else
                {
                    callback?.Invoke(null);
                }
            });
    }

    //账号登录
    public void AccountLogin(string userSign, string passWord, Action<BaseUserModel, bool> callback)
    {
        Debug.Log("登录：" + userSign);
        MonoSingleton<NetMain>.Instance.Send(UserMsgFactory.AccountLogin(userSign, passWord),
            AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_ACCOUNT_LINK_IN_URI,
            (json, code) =>
            {
                // Same shape as PlatformLinkIn: an OK code with a body yields (model or null,
                // true), and anything else yields (null, false).
                if (code == (int) HttpConstant.HttpSate.HTTP_SATE_OK && json != null)
                {
                    var userJson = json["user"];
                    BaseUserModel um = null;
                    if (userJson != null)
                    {
                        um = LitJson.JsonMapper.ToObject<BaseUserModel>(userJson.ToJson());
                    }

                    callback?.Invoke(um, true);
                }
                else
                {
                    callback?.Invoke(null, false);
                }
            });
    }

    //手机换号
    public void MobileLinkIn(string identifyCode, string telNum, Action<BaseUserModel, string, int> callback)
    {
        // Uses the raw-response overload: the URL comes first, then a body built from telNum and
        // identifyCode in that order. The trailing arguments (false, 20, Post, true) are passed
        // positionally to NetMain.Send.
        MonoSingleton<NetMain>.Instance.Send(AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_MOBILE_LINK_IN_URI,
            UserMsgFactory.MobileLinkIn(telNum, identifyCode),
            delegate(BestHTTP.HTTPRequest req, BestHTTP.HTTPResponse res)
            {
                // A null response or a non-success HTTP response is reported with status -1 and a
                // fixed service-error message, without looking at any body.
                if (res != null && res.IsSuccess)
                {
                    string ResponseText = res.DataAsText;
                    Debug.Log("HTTPResponse：" + ResponseText);
                    var json = LitJson.JsonMapper.ToObject(ResponseText);

                    // bizStatus goes through int.Parse on the node's text, so a non-numeric value
                    // throws inside this handler before any callback runs.
                    var bizStatus = int.Parse(json["bizStatus"].ToString());
                    if (bizStatus == 0)
                    {
                        // On success the user model is mapped from data.user, and the server's
                        // bizMessage is passed along with status 0.
                        var jsonData = LitJson.JsonMapper.ToObject<BaseUserModel>(json["data"]["user"]
                            .ToJson());
                        callback?.Invoke(jsonData, json["bizMessage"].ToString(), bizStatus);
                    }
                    else
                    {
                        // On a business error a null bizMessage node becomes an empty string, so
                        // the message argument is never null on this path.
                        var msg = json["bizMessage"];
                        string message = string.Empty;
                        if (msg != null)
                        {
                            message = msg.ToString();
                        }

                        callback?.Invoke(null, message, bizStatus);
                    }
                }
                else
                {
                    callback?.Invoke(null, "服务异常", -1);
                }

                // The response is disposed and the request aborted on every path, after the
                // callback has already run.
                res?.Dispose();
                req?.Abort();
            }, false, 20, BestHTTP.HTTPMethods.Post, true);
    }

    //手机换号
    public void BindMobile(string identifyCode, string telNum, string userSign, int platform,
        Action<BaseUserModel, string, int> callback)
    {
        // Same flow and result handling as MobileLinkIn, but the body also carries userSign and
        // platform.
        MonoSingleton<NetMain>.Instance.Send(AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_BIND_MOBILE_URI,
            UserMsgFactory.MobileBind(telNum, identifyCode, userSign, platform),
            delegate(BestHTTP.HTTPRequest req, BestHTTP.HTTPResponse res)
            {
                if (res != null && res.IsSuccess)
                {
                    string ResponseText = res.DataAsText;
                    Debug.Log("HTTPResponse：" + ResponseText);
                    var json = LitJson.JsonMapper.ToObject(ResponseText);

                    var bizStatus = int.Parse(json["bizStatus"].ToString());
                    if (bizStatus == 0)
                    {
                        var jsonData = LitJson.JsonMapper.ToObject<BaseUserModel>(json["data"]["user"]
                            .ToJson());
                        callback?.Invoke(jsonData, json["bizMessage"].ToString(), bizStatus);
                    }
                    else
                    {
                        var msg = json["bizMessage"];
                        string message = string.Empty;
                        if (msg != null)
                        {
                            message = msg.ToString();
                        }

                        callback?.Invoke(null, message, bizStatus);
                    }
                }
                else
                {
                    callback?.Invoke(null, "服务异常", -1);
                }

                res?.Dispose();
                req?.Abort();
            }, false, 20, BestHTTP.HTTPMethods.Post, true);
    }

    //退出登录
    public void AccountLogout(Action<bool> callback)
    {
        // Sends an empty JSON object as the body; only the HTTP status decides the result and the
        // response body is ignored.
        var data = new Hashtable();
        MonoSingleton<NetMain>.Instance.Send(LitJson.JsonMapper.ToJson(data),
            AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_LOGOUT,
            (json, code) =>
            {
                if (code == (int) HttpConstant.HttpSate.HTTP_SATE_OK)
                {
                    callback?.Invoke(true);
                }
                else
                {
                    callback?.Invoke(false);
                }
            });
    }

    //发送验证码
    public void SendIdentifyCode(string telNum, Action<bool, int, string> callback)
    {
        // On bizStatus 0 the callback gets true plus data.remainingTime cast to int. On any
        // failure, business or transport, remainingTime is reported as 0.
        MonoSingleton<NetMain>.Instance.Send(AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_SEND_IDENTIFY_CODE_URI,
            UserMsgFactory.SendIdentifyCode(telNum),
            delegate(BestHTTP.HTTPRequest req, BestHTTP.HTTPResponse res)
            {
                if (res != null && res.IsSuccess)
                {
                    string ResponseText = res.DataAsText;
                    Debug.Log("HTTPResponse：" + ResponseText);
                    var json = LitJson.JsonMapper.ToObject(ResponseText);

                    var bizStatus = int.Parse(json["bizStatus"].ToString());
                    if (bizStatus == 0)
                    {
                        int remainingTime = (int) json["data"]["remainingTime"];

                        callback?.Invoke(true, remainingTime, json["bizMessage"].ToString());
                    }
                    else
                    {
                        var msg = json["bizMessage"];
                        string message = string.Empty;
                        if (msg != null)
                        {
                            message = msg.ToString();
                        }

                        callback?.Invoke(false, 0, message);
                    }
                }
                else
                {
                    callback?.Invoke(false, 0, "服务异常");
                }

                res?.Dispose();
                req?.Abort();
            }, false, 20, BestHTTP.HTTPMethods.Post, true);
    }

    //检查验证码
    public void CheckMobileSendIdentifyCode(string telNum, LoginPlatform loginPlatform, Action<int, int> callback)
    {
        // remainingTime and status are read through their string form and the ToInt extension. A
        // non-OK code or an empty body reports -1 for both values.
        MonoSingleton<NetMain>.Instance.Send(
            UserMsgFactory.CheckSendIdentifyCode(telNum, loginPlatform),
            AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_CHECK_SEND_IDENTIFY_CODE_URI,
            (json, code) =>
            {
                if (code == (int) HttpConstant.HttpSate.HTTP_SATE_OK && json != null)
                {
                    var remainingTime = json["remainingTime"];
                    var status = json["status"];

                    callback?.Invoke(remainingTime.ToString().ToInt(), status.ToString().ToInt());
                }
                else
                {
                    callback?.Invoke(-1, -1);
                }
            });
    }

    //获取用户形象
    public void FetchUserFigure(long userId, bool isGame, UserFigureVO orgFigureVo, Action<UserFigureVO, int, string, bool> callback)
    {
        // orgUserId keeps the real id because userId may be rewritten to 0 below. The real id is
        // the one used for the friend entry and avatar cache when the figure has changed.
        long orgUserId = userId;
        // The cached figure's lastUpdateTime is sent and later compared with the reply's updateV,
        // and it is 0 with no cached figure. Example: cached 1700 and reply 1700 takes the
        // unchanged branch.
        long orgUpdateV = orgFigureVo?.lastUpdateTime ?? 0;
        if (isGame)
        {
            orgUpdateV = 0; //游戏态需要拉取到游戏头像
        }
        //自己的userId传0
        if (userId == Singleton<BaseModel>.Instance.userId)
        {
            userId = 0;
        }
        string data = IMHttpMsgFactory.FetchUserFigureMsg(userId, orgUpdateV, isGame);
        MonoSingleton<NetMain>.Instance.Send(data, AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_FETCH_USERS_FIGUREV2,
            (json, code) =>
            {
                if (code == (int) HttpConstant.HttpSate.HTTP_SATE_OK && json != null)
                {
                    UserFigureV2 model = LitJson.JsonMapper.ToObject<UserFigureV2>(json.ToJson());
                    // Equal stamps mean nothing changed, so the cached orgFigureVo is reapplied
                    // without raising FigureUpdate and returned with updated=false. In game mode
                    // orgUpdateV is 0, so this branch is taken only when the reply's updateV is
                    // also 0.
                    if (model != null && model.updateV == orgUpdateV) //数据没有更新
                    {
                        UpdateFriendData(userId, orgFigureVo,false);
                        callback?.CanInvoke()?.Invoke(orgFigureVo, code, string.Empty, false);
                    }
                    else if (model?.figure != null)
                    {
                        // A changed figure updates the friend entry, which raises FigureUpdate. It
                        // also updates the AvatarFigureService cache under the real user id, with
                        // the new updateV and the game flag.
                        UpdateFriendData(orgUserId, model.figure,true);
                        Singleton<AvatarFigureService>.Instance.UpdateFigure(orgUserId, model.figure, model.updateV,
                            isGame);
                        callback?.CanInvoke()?.Invoke(model.figure, code, string.Empty, true);
                    }
                    else
                        callback?.CanInvoke()?.Invoke(null, code, string.Empty, false);
                }
                else
                {
                    // On failure the body, when present, is searched for a bizMessage. Otherwise
                    // the callback gets an empty message together with the status code.
                    if (json != null)
                    {
                        HttpUtils.HttpFormatHead head = new HttpUtils.HttpFormatHead(json);
                        if (head != null && !string.IsNullOrEmpty(head.bizMessage))
                        {
                            callback?.CanInvoke()?.Invoke(null, code, head.bizMessage, false);
                            return;
                        }
                    }

                    callback?.Invoke(null, code, string.Empty, false);
                }
            });
    }

    //更新好友列表数据
    void UpdateFriendData(long userId, UserFigureVO figureVo, bool updated)
    {
        // Only users already present in FriendModel are touched. The figure is copied onto the
        // entry and its headBodyImg becomes the head URL. FigureUpdate is broadcast only when
        // updated is true, so the unchanged path stays silent.
        var userData = Singleton<FriendModel>.Instance.GetUserDataById(userId);
        if (userData != null && figureVo != null)
        {
            userData.figure = figureVo;
            userData.headUrl = figureVo.headBodyImg;
            if (updated)
            {
                MsgMgr.SendMessage(UIEventID.FigureUpdate, userData);
            }
        }
    }
    
    //初始化配置
    public void StartConfig(Action<int> callback)
    {
        // The callback always receives the HTTP code, whether or not parsing worked, so callers
        // must test it themselves. All side effects below run only for an OK, non-empty reply that
        // maps to a model.
        MonoSingleton<NetMain>.Instance.Send(UserMsgFactory.StartConfig(), AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_START_CONFIG_URI,
            (json, code) =>
            {
                if (code == (int) HttpConstant.HttpSate.HTTP_SATE_OK && json != null)
                {
                    //解析
                    StartConfigModel scm = LitJson.JsonMapper.ToObject<StartConfigModel>(json.ToJson());
                    if (scm != null)
                    {
                        // The reply fans out to several singletons. Version-update info goes to
                        // NotificationCenter. The report interval, item count and server timestamp
                        // go to StatisticsManager, after its start time is reset.
                        MonoSingleton<NotificationCenter>.Instance.UpdateVerUpdateModel(scm.verUpdate);

                        //统计
                        MonoSingleton<StatisticsManager>.Instance.ResetStartTime();
                        MonoSingleton<StatisticsManager>.Instance.statisticsReportIntervalTimeSS =
                            scm.statisticsReportIntervalTimeSS;
                        MonoSingleton<StatisticsManager>.Instance.statisticsReportItemNum =
                            scm.statisticsReportItemNum;
                        MonoSingleton<StatisticsManager>.Instance.currTimestampMS = scm.currTimestampMS;

                        // From here on selfInfo is this model, which IsInitUser and SaveCfgToFile
                        // read. It must therefore be assigned before the log line and the file
                        // save below.
                        Singleton<BaseModel>.Instance.selfInfo = scm;
                        PlayerPrefs.SetString("allow_reg", scm.allowReg.ToString());
						Debug.Log("StartConfig IsInitUser" + Singleton<UserModelCtrl>.Instance.IsInitUser);
                        //调试平台环境
                        if (!String.IsNullOrEmpty(scm.jcnuserid))
                        {
                            // A non-empty jcnuserid is persisted. An empty one is replaced in
                            // selfInfo by the last persisted value. Because scm and selfInfo are
                            // the same object, the HttpHead assignment below also sees the
                            // restored value.
                            PlayerPrefs.SetString("jcnuserid", scm.jcnuserid);
                        }
                        else
                        {
                            Singleton<BaseModel>.Instance.selfInfo.jcnuserid = PlayerPrefs.GetString("jcnuserid");
                        }
                        Singleton<HttpHead>.Instance.jcnuserid = scm.jcnuserid;

                        if (scm.user != null)
                        {
                            // The account id is persisted as a string, and this is skipped when
                            // the reply carries no user.
                            PlayerPrefs.SetString("user_account_id", scm.user.id + "");
                        }

                        //保存扫码段
                        SaveCfgToFile();

                        //上报信息
                        ImeiRecord();
                        // Passes scm.k0 unchanged to the native layer through
                        // UnityCallOtherPlatform.
                        UnityCallOtherPlatform.sendSTLicFileDownloadUrl(scm.k0);

                        //检查下发热修复配置信息
                        InjectHotScript(scm.hotFixZipUrl);
                    }
                }

                callback?.Invoke(code);
            });
    }

    /// <summary>
    /// An empty URL does nothing. Otherwise an existing HotfixControl on the UIAdapter game object
    /// is reused, or one is added, so repeated calls don't stack components. FixBugs then gets the
    /// URL, the app version, an empty message handler and 1.
    /// </summary>
    private void InjectHotScript(string hotFixZipUrl)
    {
        if (!string.IsNullOrEmpty(hotFixZipUrl))
        {
            HotFix.HotfixControl hotFixControl =
                UIAdapter.Instance.gameObject.GetComponent<HotFix.HotfixControl>();
            if (hotFixControl == null)
            {
                hotFixControl = UIAdapter.Instance.gameObject.AddComponent<HotFix.HotfixControl>();
            }

            hotFixControl.FixBugs(hotFixZipUrl, Application.version, delegate(string msg) { },1);
        }
    }

    //登录成功后保存扫码段
    private void SaveCfgToFile()
    {
        //启动信息
        string startJson = LitJson.JsonMapper.ToJson(Singleton<BaseModel>.Instance.selfInfo);
        // The file is created when missing and its handle closed at once so the following write
        // can open the path. WriteAllText then replaces any earlier content with the current
        // selfInfo JSON.
        if (!File.Exists(URLMap.StartCfgUrl))
        {
            File.Create(URLMap.StartCfgUrl).Close();
        }

        File.WriteAllText(URLMap.StartCfgUrl, startJson);
    }

    /// <summary>
    /// True once selfInfo holds a non-empty jcnuserid, set by StartConfig from the server or from
    /// PlayerPrefs. Like the members below, it reads selfInfo directly and assumes StartConfig has
    /// populated it.
    /// </summary>
    public bool HasNorrovelUserId => !string.IsNullOrEmpty(Singleton<BaseModel>.Instance.selfInfo.jcnuserid);

    //是否初始化了用户
    public bool IsInitUser => Singleton<BaseModel>.Instance.selfInfo.user != null;

    //是否处于黑名单
    public bool IsBlack()
    {
        // Short-circuits on IsInitUser, so a missing user yields false instead of dereferencing a
        // null user.
        return IsInitUser && Singleton<BaseModel>.Instance.selfInfo.user.status == -1;
    }

    //是否封禁
    public bool IsBanned()
    {
        return IsInitUser && Singleton<BaseModel>.Instance.selfInfo.user.status == -2;
    }

    //修改个人信息
    public void UpdateStartConfig(BaseUserModel userModel)
    {
        // Replaces the cached user and rewrites the start-config file, so the copy on disk matches
        // the one in memory.
        Singleton<BaseModel>.Instance.selfInfo.user = userModel;
        SaveCfgToFile();
    }

    //刷新token
    public void GetNewToken(string channelName, Action<string> callback = null)
    {
        // Requests a fresh token for the channel using BaseModel.norrovelUserId. The token goes to
        // the callback when one is given, otherwise to the native layer through onNewTokenReceive.
        // On failure neither receiver is called.
        MonoSingleton<NetMain>.Instance.Send(
            UserMsgFactory.FetchAgoraToken(channelName,Singleton<BaseModel>.Instance.norrovelUserId),
            AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_FETCH_AGORA_TOKEN_URI,
            delegate(LitJson.JsonData json, int code)
            {
                if (code == (int) HttpConstant.HttpSate.HTTP_SATE_OK && json != null)
                {
                    if (callback != null)
                    {
                        callback(json["token"].ToString());
                    }
                    else
                    {
                        UnityCallOtherPlatform.onNewTokenReceive(json["token"].ToString());
                    }
                }
            });
    }

    //更新金币数量
    public void FetchUserData(Action<DetailUserModel> callback = null)
    {
        // Sends an empty body and, on success, builds a DetailUserModel and stores it on the
        // cached user, so selfInfo.user must already be set.
        MonoSingleton<NetMain>.Instance.Send("",
            AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_FETCH_USER_DATA_URI,
            delegate(LitJson.JsonData json, int code)
            {
                if (code == (int) HttpConstant.HttpSate.HTTP_SATE_OK && json != null)
                {
                    DetailUserModel model = new DetailUserModel();
                    // coinNum is parsed from the node's JSON text, which for a numeric node is its
                    // plain digits. planetNo is parsed from ToString instead.
                    model.coinNum = long.Parse(json["coinNum"].ToJson());
                    model.coinNumView = json["coinNumView"].ToString();
                    model.planetNo = long.Parse(json["planetNo"].ToString());
                    model.level = LitJson.JsonMapper.ToObject<UserLevel>(json["level"].ToJson());

                    Singleton<BaseModel>.Instance.selfInfo.user.userDetailInfo = model;
                    callback?.CanInvoke()?.Invoke(model);
                }
                else
                {
                    callback?.CanInvoke()?.Invoke(null);
                }
            });
    }

    //登录成功 根据是否捏脸了去选择进入首页还是捏脸页面
    public void LoginSuccess(Action<string> callback = null)
    {
        // The callback is parked in tempCallback so DefaultNimLoginOk can fire it after the IM
        // login. It receives "false" when face generation is still needed and "true" once the
        // login path finishes.
        tempCallback = callback;
        var scm = Singleton<BaseModel>.Instance.selfInfo;
        //初始化
        AppUtils.InitApp();
        // A user who still needs face generation skips the IM login entirely. With no callback,
        // this branch does nothing beyond AppUtils.InitApp.
        if (scm.user.needGenFace)
        {
            //发送协议初始化个人数据  告知启动侧已经登录
            if (callback != null)
            {
                MonoThreadAction.Run(callback, "false");
                Debug.Log("需要捏脸");
                APPInit.HandleClipboardContent();
            }
        }
        else
        {
            AccountInit(scm);
        }
    }

    /// <summary>
    /// Holds the LoginSuccess caller until DefaultNimLoginOk invokes and clears it. Only one is
    /// kept, so a second LoginSuccess before completion replaces the first.
    /// </summary>
    private Action<string> tempCallback;
    //账号初始化  进入平台
    private void AccountInit(StartConfigModel scm)
    {
        // Loads the local friend list and registers the current user under its own imId, then logs
        // into the IM SDK with the user's imId and imToken. In the macOS editor the SDK is skipped
        // and the completion handler runs directly with an empty error.
        try
        {
            //初始化IM相关信息
            Singleton<FriendModel>.Instance.InitLocalFriendList();
            Singleton<FriendModel>.Instance[Singleton<BaseModel>.Instance.imId] = Singleton<BaseModel>.Instance.Self;
            if (Application.platform != RuntimePlatform.OSXEditor)
            {
                MonoSingleton<NimMgr>.Instance.InitSDK();
                // The login result is routed through MonoThreadAction.Run into DefaultNimLoginOk.
                MonoSingleton<NimMgr>.Instance.LoginCallback += (x) =>
                {
                    MonoThreadAction.Run(DefaultNimLoginOk, x);
                };
                MonoSingleton<NimMgr>.Instance.Login(scm.user.imId, scm.user.imToken);
            }
            else
            {
                MonoThreadAction.Run(DefaultNimLoginOk, "");
            }
        }
        catch (System.Exception e)
        {
            // If anything above throws, a tip is shown and the error logged. The same SDK init and
            // login sequence is then attempted once more, so the stored callback can still be
            // reached.
            MessageBoxExtension.ShowTip("登录异常", 30, 1.5f);
            Debug.LogError(e.Message);
            Debug.LogError("im登录异常");

            if (Application.platform != RuntimePlatform.OSXEditor)
            {
                MonoSingleton<NimMgr>.Instance.InitSDK();
                MonoSingleton<NimMgr>.Instance.LoginCallback += (x) =>
                {
                    MonoThreadAction.Run(DefaultNimLoginOk, x);
                };
                MonoSingleton<NimMgr>.Instance.Login(scm.user.imId, scm.user.imToken);
            }
            else
            {
                MonoThreadAction.Run(DefaultNimLoginOk, "");
            }
        }
    }

    private void DefaultNimLoginOk(string error)
    {
        // A non-empty error is only shown and logged. The stored callback still receives "true"
        // whether or not an error came back.
        if (!string.IsNullOrEmpty(error))
        {
            MessageBoxExtension.ShowTip(error, 30, 1.5f);
            Debug.Log("Nim Login Error : " + error);
        }

        // The callback is cleared after use, so a later login result finds nothing to invoke.
        tempCallback?.Invoke("true");
        tempCallback = null;
        MonoSingleton<NimMgr>.Instance.LoginCallback -= DefaultNimLoginOk;
    }

    //捏脸页面  用来控制默认跳哪个页面
    public void DefaultJumpPage()
    {
        var scm = Singleton<BaseModel>.Instance.selfInfo;
        // Null-safe on selfInfo and user: with no loaded user it takes the main-panel branch.
        if (scm?.user != null && scm.user.needGenFace)
        {
            UIAdapter.JumpToPage("UI_GenderPanel", true, null, false, false);
        }
        else
        {
            // The main path disposes the current UI and opens UI_IMFrameworkPanel. On high-level
            // devices it wraps the panel with Avatar2HallSimple. Other devices call
            // OnShowAnimationComplete directly, which is skipped when the returned page is not
            // that panel type.
            UIAdapter.Dispose();
            var deviceLevel = UnityCallOtherPlatform.JudgeDeviceLevel();
            if(deviceLevel == DeviceLevel.High)
            {
                Avatar2HallSimple.Create((UIAdapter.JumpToPage("UI_IMFrameworkPanel", true, null, false, true) as UI_IMFrameworkPanel));
            }
            else
            {
                (UIAdapter.JumpToPage("UI_IMFrameworkPanel", true, null, false, true) as UI_IMFrameworkPanel)?.OnShowAnimationComplete();
            }   
            APPInit.HandleBack();
        }
    }

    //上传形象图
    public void UploadFacePhoto(int photoSourceType, string path, string faceData, Action<AvatarUploadResp, string> callBack)
    {
        // extra carries the screen width and height and the avatar centre as sw, sh, cx and cy. It
        // is sent as a JSON string alongside the photo.
        var extra = LitJson.JsonMapper.ToJson(new Hashtable()
        {
            {"sw", Screen.width},
            {"sh", Screen.height},
            {"cx", Singleton<AvatarModelService>.Instance.AvatarCenterX},
            {"cy", Singleton<AvatarModelService>.Instance.AvatarCenterY},
        });
        GenderType gender;
        // Reading the gender is guarded. If it throws, no request is sent and the callback gets
        // the upload-failed message.
        try
        {
            gender = Singleton<BaseModel>.Instance.gender;
        }
        catch (Exception)
        {
            callBack?.Invoke(null, "上传失败");
            return;
        }

        MonoSingleton<NetMain>.Instance.Send(
            UserMsgFactory.UploadFacePhoto(photoSourceType, path, faceData, (int) gender, extra),
            AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_UPLOAD_FACE_PHOTO_URI,
            (Json, code) =>
            {
                // Only the HTTP code decides success. Failure returns the string "-1" as the
                // message instead of server text.
                if (code == (int) HttpConstant.HttpSate.HTTP_SATE_OK)
                {
                    var um = LitJson.JsonMapper.ToObject<AvatarUploadResp>(Json.ToJson());
                    callBack?.Invoke(um, "");
                }
                else
                {
                    callBack?.Invoke(null, "-1");
                }
            }, BestHTTP.HTTPMethods.Post, true, 30);
    }

    /// <summary>
    /// 上传捏脸图片，返回值为byte
    /// </summary>
    public void UploadFacePhotoWithBytes(int photoSourceType, string path, string faceData, Action<AvatarUploadRespV3, string> callBack)
    {
        var extra = LitJson.JsonMapper.ToJson(new Hashtable()
        {
            {"sw", Screen.width},
            {"sh", Screen.height},
            {"cx", Singleton<AvatarModelService>.Instance.AvatarCenterX},
            {"cy", Singleton<AvatarModelService>.Instance.AvatarCenterY},
        });
        GenderType gender;
        try
        {
            gender = Singleton<BaseModel>.Instance.gender;
        }
        catch (Exception)
        {
            callBack?.Invoke(null, "上传失败");
            return;
        }

        // The image at path is attached as a PNG file part named photoFileBytes with file name
        // photoFile.png, while path is also passed into the form body.
        List<UploadFileInfo> ufMessageList = new List<UploadFileInfo>();
        ufMessageList.Add(new UploadFileInfo(path, "photoFileBytes", "photoFile.png", NorrovelUploadMineType.ImagePng));

        MonoSingleton<NetMain>
            .Instance.SendWithImage(UserMsgFactory.UploadFacePhotoWithBytes(photoSourceType, path, faceData, (int)gender, extra)
            , ufMessageList, AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_UPLOAD_FACE_PHOTO_URI,
            (json, code) =>
            {
                // Failure prefers the server's bizMessage and otherwise falls back to the generic
                // service-error text.
                if (code == (int)HttpConstant.HttpSate.HTTP_SATE_OK)
                {
                    var um = LitJson.JsonMapper.ToObject<AvatarUploadRespV3>(json.ToJson());
                    callBack?.Invoke(um, "");
                }
                else if(json != null)
                {
                    HttpUtils.HttpFormatHead head = new HttpUtils.HttpFormatHead(json);
                    if (head != null && !string.IsNullOrEmpty(head.bizMessage))
                    {
                        callBack?.CanInvoke()?.Invoke(null, head.bizMessage);
                        return;
                    }

                    callBack?.Invoke(null, "服务异常");
                }
                else
                    callBack?.Invoke(null, "服务异常");
            }, BestHTTP.HTTPMethods.Post, true, 30);
    }

    //请求模型结果
    public void FetchUploadFacePhotoResult(long timestamp, Action<AvatarUploadResp, string> callBack)
    {
        // Asks for the face-model result of the given timestamp, sending
        // HttpUtils.DefaultModelRequestValue as materialAccuracyList.
        Hashtable dc = new Hashtable();
        dc.Add("timestamp", timestamp);
        dc.Add("materialAccuracyList", HttpUtils.DefaultModelRequestValue);//旧的捏脸默认值
        MonoSingleton<NetMain>.Instance.Send(LitJson.JsonMapper.ToJson(dc),
            AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_UPLOAD_FACE_RESULT_URI,
            (json, code) =>
            {
                // As with UploadFacePhoto, only the HTTP code decides success, and failure reports
                // "-1".
                if (code == (int) HttpConstant.HttpSate.HTTP_SATE_OK)
                {
                    var um = LitJson.JsonMapper.ToObject<AvatarUploadResp>(json.ToJson());
                    callBack?.Invoke(um, "");
                }
                else
                {
                    callBack?.Invoke(null, "-1");
                }
            }, BestHTTP.HTTPMethods.Post, true, 30);
    }

    //上传IMEI号
    public void ImeiRecord()
    {
        // Does nothing when the native client id is empty. Otherwise the id is sent with no
        // callback, so the outcome is never reported.
        string clientId = UnityCallOtherPlatform.getClientId();
        if (string.IsNullOrEmpty(clientId))
        {
            return;
        }
        MonoSingleton<NetMain>.Instance.Send(UserMsgFactory.ImeiRecord(clientId),
            AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_UPLOAD_IMEI_RECORD_URI);
    }
}
