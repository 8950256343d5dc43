/*
 * Holds a room's match settings and fetches them from the game server. The JSON reply is
 * deserialised into a RunningGameConfig and handed to a callback, or null on failure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Random = UnityEngine.Random;
using BestHTTP;


/// <summary>
/// Filled by LitJson's ToObject in GetGameConfig; the initializers are the values a new instance
/// starts with. Frame counts convert to time through frameMS: 180 frames × 55 ms = 9900 ms, close
/// to showVampireDelayMS. Likewise, 810 coin-refresh frames × 55 ms = 44550 ms.
/// </summary>
public class RunningGameConfig
{
    //房间开始后游戏时长毫秒
    public int gamingMS = 600000;
    //隐身显形延迟10s
    public int showVampireDelayFrame = 180;
    public int showVampireDelayMS = 10000;
    //金币刷新帧数
    public int coinRefreshIntervalFrame = 810;

    //一帧持续毫秒数
    public int frameMS = 55;
    //动画卡顿帧数
    public int cartoon1Frame = 18;
    public int cartoon2Frame = 18;
    public int changeVampireFrame = 18;
    //结束动画帧数
    public int gameOverFrame = 18;

    //初始金币数
    public int initGoldNums = 25;

    //地图id
    public int mapId = 1;
    //前一局地图（用于加载内存卸载）
    public int preMapId = 1;

    public List<int> goldNums;
    public List<List<float>> goldPositions;

    public List<List<float>> playerPositions;
    public List<List<float>> playerRotations;

    public string preMapConfigJsonUrl;
    public int preMapConfigJsonUrlSize;

    public string mapConfigJsonUrl;
    public int mapConfigJsonUrlSize;

    public string animationConfigUrl;
    public int animationConfigSize;

    public int max = 5;
    public int min = 2;

    public int index;

    public bool frameLog;
}


public class GameConfigHttp : Singleton<GameConfigHttp>
{
    /// <summary>
    /// 获取配置
    /// </summary>
    public void GetGameConfig(Action<RunningGameConfig> callback = null)
    {
        string httpServerIP = AppConfig.HTTP_SERVER_URL;
        string url = httpServerIP + NetCfg.HTTP_GET_GAME_CONFIG_URI;
        System.Collections.Hashtable hashtable = new System.Collections.Hashtable();

        // The request body is a JSON object carrying the current game id and room id.
        hashtable.Add("gid", Singleton<BaseModel>.Instance.gameId);
        hashtable.Add("roomId", Singleton<BaseModel>.Instance.roomId);

        MonoSingleton<NetMain>.Instance.Send(JsonMapper.ToJson(hashtable), url, (json, code) => {
            // Only code 0 with a non-null body counts as success. Any other reply passes null to
            // the callback; with no callback, nothing happens.
            if (code == 0 && json != null)
            {
                if (callback != null)
                {
                    // The parsed reply is turned back into text and parsed again so that LitJson
                    // can map it onto the RunningGameConfig fields.
                    RunningGameConfig data = JsonMapper.ToObject<RunningGameConfig>(json.ToJson());
                    callback(data);
                }
                else
                {
                    if (callback != null)
                    {
                        callback(null);
                    }
                }
            }
            else
            {
                if (callback != null)
                {
                    callback(null);
                }
            }
        }, HTTPMethods.Post, true, 20);
    }
}
