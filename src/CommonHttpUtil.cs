/*
 * Wraps server calls used around chat and game entry: a two-step text moderation check and a
 * lookup of the user's last room. Both go through the NetMain singleton and report only through
 * callbacks, so results arrive asynchronously. TextCheck first fetches a token and only then posts
 * the text with it. The room lookup either jumps straight back into a matching game, confirms
 * first when the game differs, or falls through to the caller's continuation.
 */
using System;
using BestHTTP;
using LitJson;
using UnityEngine;
using Object = UnityEngine.Object;

public class CommonHttpUtil
{
    /// <summary>
    /// Calls back (true, empty) when the server's bizStatus is 0, and (false, bizMessage or empty)
    /// for any other status. It calls back (false, a fixed retry message) when either request
    /// fails. A null callback is skipped.
    /// </summary>
    public static void TextCheck(string textContent, Action<bool,string> callback)
    {
        MonoSingleton<NetMain>.Instance.Send("{}", AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_FETCH_CHECK_TOKEN,
            (checkJson, code) =>
            {
                if (code == ErrorCode.Success && checkJson != null)
                {
                    // The token from the first reply is read from its JSON and embedded in the
                    // check request, so it must be present.
                    MonoSingleton<NetMain>.Instance.Send(AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_TEXT_CHECK,
                        CommonMsgFactory.TextCheck(textContent, checkJson["token"].ToString()),
                        (req, response) =>
                        {
                            if (response != null && response.IsSuccess)
                            {
                                var result = response.DataAsText;
                                Debug.Log(AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_TEXT_CHECK + "   HTTPResponse：" + result);
                                var resultJson = JsonMapper.ToObject(result);
                                // int.Parse throws if bizStatus is not an integer string.
                                if (int.Parse(resultJson["bizStatus"].ToString()) == 0)
                                {
                                    callback?.Invoke(true,string.Empty);
                                }
                                else
                                {
                                    var errorData = resultJson["bizMessage"];
                                    var errorMessage = string.Empty;
                                    if (errorData != null)
                                    {
                                        errorMessage = errorData.ToString();
                                    }
                                    callback?.Invoke(false,errorMessage);
                                }
                            }
                            else
                            {
                                callback?.Invoke(false,"服务异常,请重试~");
                            }
                            // After the callback has run, the response is disposed and the request
                            // aborted, so callers must not keep either.
                            if (response != null)
                            {
                                response.Dispose();
                            }
                            if (req != null)
                            {
                                req.Abort();
                            }
                        }, false, 20, HTTPMethods.Post, true);
                }
                else
                {
                    callback?.Invoke(false,"服务异常,请重试~");
                }
            });
    }


    /// <summary>
    /// The callback runs only when no last room comes back or the lookup fails, and it is invoked
    /// without a null check; when a room exists the user is routed there instead.
    /// </summary>
    public static void EnterGameCheckLastRoom(long gameId, Action callback)
    {
        MonoSingleton<NetMain>.Instance.Send("", AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_JOIN_LAST_ROOM, (lastRoomJson, code) =>
        {
            if (code == ErrorCode.Success && lastRoomJson != null)
            {
                Debug.Log("进入游戏检测结果---存在历史房间: " + lastRoomJson.ToJson());
                var backData = JsonMapper.ToObject<ShareBackData>(lastRoomJson.ToJson());
                var lastGId = backData.gId.ToString();
                var lastRoomId = backData.roomId.ToString();
                var lastGroupId = backData.groupId.ToString();
                var lastRoomType = backData.roomType.ToString();

                // The same game rejoins at once; a different game first shows a dialog whose only
                // button performs the jump and then destroys the dialog.
                if (gameId == backData.gId)
                {
                    UIAdapter.JumpByScheme(APPInit.FetchGameScheme(lastGId, lastRoomId, lastGroupId, lastRoomType), true);
                }
                else
                {
                    var failedData = new UI_AppCommonDialogData
                    {
                        SureTextString = "确定",
                        ContentTextString = "即将进入历史房间",
                        ShowCancel = false,
                    };
                    var roomFailedDialog = UIAdapter.GetUI<UI_AppCommonDialog>(failedData);
                    AlertExtension.Dialog(roomFailedDialog);
                    roomFailedDialog.didTapYES = () =>
                    {
                        UIAdapter.JumpByScheme(APPInit.FetchGameScheme(lastGId, lastRoomId, lastGroupId, lastRoomType), true);
                        roomFailedDialog.Destory();
                    };
                }
            }
            else
            {
                callback.Invoke();
            }
        });
    }

    public static void InGameBackToFocus()
    {
        // Only logs whether a room still exists; the result code is ignored and no navigation
        // happens.
        MonoSingleton<NetMain>.Instance.Send("", AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_JOIN_LAST_ROOM, (lastRoomJson, code) =>
        {
            if (lastRoomJson != null)
            {
                Debug.Log("后台回来，检测到房间" + lastRoomJson.ToJson());
            }
            else
            {
                Debug.Log("后台回来，房间关闭");
            }
        });
    }
}
