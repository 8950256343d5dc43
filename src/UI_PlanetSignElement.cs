/*
 * Shows a planet sign prompt and sends the user into the scene or game it advertises. Init raises
 * the IsShowPlanetSign flag and loads the banner and a cropped avatar. It then classifies the
 * schema as a photo or game entry, and for photo schemas it pulls out sceneId for statistics.
 * Every dismissal path destroys the view, clears the sign in NotificationCenter and lowers the
 * flag again. For game signs, IsRoomOrGroupClosed first asks the server whether the target room or
 * group is closed, and only then does the jump happen.
 */
using System;
using BestHTTP;
using LitJson;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UI_PlanetSignElement : MonoBehaviour
{
    /// <summary>
    /// ('1')//拍照类
    /// ('2')//游戏类
    /// </summary>
    private enum PlanetType
    {
        /// <summary>
        /// Default value, kept when the schema matches neither check in Init.
        /// </summary>
        Unkown,
        TakePhoto,
        Game

    }

    private PlanetType _planetType;

    static string PATH = "Prefab/UIPrefab/Element/UI_PlanetSignElement";

    [SerializeField] public Button BgButton;
    [SerializeField] public Button Button;
    [SerializeField] public Image TopImage;
    [SerializeField] public Image AvatarImage;
    [SerializeField] public Text NameText;
    [SerializeField] public Text DescText;
    [SerializeField] public Text Text;
    private PlanetSign _sign;
    /// <summary>
    /// Set only for photo signs whose schema carries a sceneId. The prompt, click and close
    /// statistics are reported only when it is present.
    /// </summary>
    private string _sceneId;

    private void Init(PlanetSign sign)
    {
        // Lowered again by OnBgButtonClick, SkipScheme and the closed-room branch of
        // OnButtonClick.
        Singleton<BaseModel>.Instance.IsShowPlanetSign = true;
        _sign = sign;
        BgButton.onClick.AddListener(OnBgButtonClick);
        Button.onClick.AddListener(OnButtonClick);

        // Buttons are wired before this check, so a null sign still gives a clickable view with
        // the prefab's text.
        if (_sign == null)
            return;


        ImageManagerExtension.Load(this, _sign.imgUrl, x =>
        {
            if (x != null)
            {
                Sprite s = x.ToSprite();
                TopImage.sprite = s;
            }
        }, LRUCacheGCLevel.High);

        // The head URL is cropped to header size at the middle device level before loading.
        ImageManagerExtension.Load(this, ImageUtils.CropQiNiuImageUrl(_sign.headUrl, ImageUtils.CropImagePage.Header, DeviceLevel.Middle), x =>
        {
            if (x != null)
            {
                Sprite s = x.ToSprite();
                AvatarImage.sprite = s;
            }
        }, LRUCacheGCLevel.High);

        NameText.text = _sign.nickName;
        DescText.text = _sign.showText;
        Text.text = _sign.buttonTitle;

        // Photo checks come first, so a schema that matches both the photo and the game checks
        // counts as a photo sign.
        if (SchemeConfig.IsTakePhotoRoom(_sign.schema) || SchemeConfig.IsTakePhotoScene(_sign.schema))
        {
            _planetType = PlanetType.TakePhoto;
            // For example, a schema with query sceneId=42 sets _sceneId to "42" and reports a
            // prompt statistic.
            Dictionary<string, string> param = Util.GetSchemeParams(_sign.schema);
            if (param.ContainsKey("sceneId"))
            {
                _sceneId = param["sceneId"];
            }

            if (_sceneId != null)
            {
                var statisticsModel = new StatisticsModel("show", "planetSign",
                    "prompt", _sceneId, Singleton<BaseModel>.Instance.Self.id.ToString(),"UI_PlanetSignElement");
                MonoSingleton<StatisticsManager>.Instance.Report(statisticsModel,false);
            }
            
        }else if(SchemeConfig.IsGameScheme(_sign.schema))
        {
            _planetType = PlanetType.Game;
        }
    }

    #region 动态创建

    public static UI_PlanetSignElement Create(PlanetSign sign)
    {
        UI_PlanetSignElement element = ResLoader.LoadAndCreat(PATH, false).GetComponent<UI_PlanetSignElement>();
        element.Init(sign);
        return element;
    }

    #endregion

    #region 点击事件

    private void OnBgButtonClick()
    {
        // Destroy is deferred to the end of the frame, so the statistics and cleanup below still
        // run.
        Destroy(gameObject);
        if (_planetType == PlanetType.TakePhoto && _sceneId != null)
        {
            var statisticsModel = new StatisticsModel("show", "planetSign",
                "click", _sceneId, Singleton<BaseModel>.Instance.Self.id.ToString(),"UI_PlanetSignElement");
            MonoSingleton<StatisticsManager>.Instance.Report(statisticsModel,false);
        }

        MonoSingleton<NotificationCenter>.Instance.ClearPlanetSign();
        Singleton<BaseModel>.Instance.IsShowPlanetSign = false;
    }

    private void OnButtonClick()
    {
        // Hidden first so repeated taps cannot send several room checks. It is shown again only if
        // the request fails.
        Button.gameObject.SetActive(false);
        if (_planetType == PlanetType.Game)
        {
            IsRoomOrGroupClosed((isSuccess, isClosed) =>
            {
                if (isSuccess)
                {
                    if (isClosed)
                    {
                        NorrovelDebug.InfoWhite("房间关闭 退出");
                        MessageBoxExtension.ShowTip("房间已关闭", 30, 1.5f);
                        // A closed room closes the prompt with a tip instead of jumping.
                        Destroy(gameObject);

                        MonoSingleton<NotificationCenter>.Instance.ClearPlanetSign();
                        Singleton<BaseModel>.Instance.IsShowPlanetSign = false;
                    }
                    else
                    {
                        NorrovelDebug.InfoWhite("进入游戏");
                        SkipScheme();
                    }
                }
                else
                {
                    NorrovelDebug.InfoWhite("请求失败");
                    Button.gameObject.SetActive(true);
                }
            });
        }else if (_planetType == PlanetType.TakePhoto)
        {
            SkipScheme();
        }
        
    }

    private void SkipScheme()
    {
        // The jump runs before the prompt is torn down. The close statistic here is the photo
        // counterpart of the click statistic in OnBgButtonClick.
        UIAdapter.JumpByScheme(_sign.schema);
        Destroy(gameObject);
        if (_planetType == PlanetType.TakePhoto && _sceneId != null)
        {
            var statisticsModel = new StatisticsModel("show", "planetSign",
                "close", _sceneId, Singleton<BaseModel>.Instance.Self.id.ToString(),"UI_PlanetSignElement");
            MonoSingleton<StatisticsManager>.Instance.Report(statisticsModel,false);
        }

        MonoSingleton<NotificationCenter>.Instance.ClearPlanetSign();
        Singleton<BaseModel>.Instance.IsShowPlanetSign = false;
    }
    
    private void IsRoomOrGroupClosed(Action<bool, bool> action)
    {
        GroupRoomState roomState = new GroupRoomState();
        roomState.list = new List<GroupRoomStateData>();
        roomState.clientEnv = Singleton<HttpHead>.Instance;
        GroupRoomStateData roomStateData = new GroupRoomStateData();
        Dictionary<string, string> param = Util.GetSchemeParams(_sign.schema);
        // The schema must carry a numeric gId, or this line throws. roomId, groupId and gameType
        // are optional. For example, gId=3&roomId=1001 gives gameId 3 and roomId 1001, and leaves
        // groupId and gameType at their defaults.
        roomStateData.gameId = int.Parse(param["gId"]);
        if (param.ContainsKey("roomId"))
        {
            roomStateData.roomId = long.Parse(param["roomId"]);
        }

        if (param.ContainsKey("groupId"))
        {
            roomStateData.groupId = long.Parse(param["groupId"]);
        }

        if (param.ContainsKey("gameType"))
        {
            roomStateData.gameType = int.Parse(param["gameType"]);
        }

        roomState.list.Add(roomStateData);
        // The single-entry request is sent as JSON by POST to the group room state endpoint.
        MonoSingleton<NetMain>.Instance.Send(JsonMapper.ToJson(roomState),
            AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_SEND_GROUP_ROOM_STATE_URI, (jsonData, code) =>
            {
                if (code == 0 && jsonData != null)
                {
                    GroupRoomState state = JsonMapper.ToObject<GroupRoomState>(JsonMapper.ToJson(jsonData));
                    // Only the first returned entry is read, matching the one entry sent, and
                    // status -1 means closed. A non-zero code or null data reports (false, false).
                    var data = state.list.First();
                    action.Invoke(true, data.status == -1);
                }
                else
                {
                    action.Invoke(false, false);
                }
            }, HTTPMethods.Post, true, 20);
    }
    #endregion
}
