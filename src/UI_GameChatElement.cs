/*
 * A voice-chat helper spawned into a game screen. Create instantiates its prefab under a parent
 * and runs Init, which maps the current game ID to a channel name. Receiving a token joins that
 * channel for the current room and then notifies OnReceiveAudioToken.
 */
using System;
using LitJson;
using UnityEngine;

/// <summary>
/// 用于游戏中处理连麦消息逻辑的界面
/// 需要区分游戏
/// </summary>
public class UI_GameChatElement : MonoBehaviour
{
    private static string PATH = "Prefab/Game/PublicOldGame/AB/UI_GameChatElement";

    public Action OnReceiveAudioToken;

    private string GameName;
    private void Init()
    {
        GameId gameId = (GameId)Singleton<BaseModel>.Instance.gameId;
        // Game IDs other than these four leave GameName null.
        switch (gameId)
        {
            case GameId.Billiard:
                GameName = "Billiard";
                break;
            case GameId.MineSweeping:
                GameName = "MineSweeping";
                break;
            case GameId.Gobang:
                GameName = "Gobang";
                break;
            case GameId.Jungle:
                GameName = "Jungle";
                break;
        }
    }


    /// <summary>
    /// The room ID is turned into a string for the channel join before subscribers are notified.
    /// </summary>
    private void OnReceiveToken(string token)
    {
        //加入频道
        UnityCallOtherPlatform.joinChannelWithUserAccount(token,GameName,Singleton<BaseModel>.Instance.roomId+"");
        
        FuncOrActionOrEventExtension.InvokeGracefully(OnReceiveAudioToken);
    }
    public static UI_GameChatElement Create(Transform parent)
    {
        UI_GameChatElement varUI_GameChatElement = ResLoader.LoadAndCreat(PATH, parent).GetComponent<UI_GameChatElement>();
        varUI_GameChatElement.Init();
        return varUI_GameChatElement;
    }
}
