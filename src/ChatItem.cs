/*
 * Renders one chat message row (plain text, emoji, animation action or gift) and handles taps on
 * it. A caller passes a message type and body to UpdateMsg, which records both and dispatches to a
 * builder for that type. The builders share the private text layout routine and the lazily fetched
 * Text and Image components. Gift and animation rows also spawn a loading spinner, clear it when
 * the download check reports back, and set IsFinish. A later tap reads the stored type and body to
 * either play the downloaded gift or report the action and forward it.
 */
using System;
using Avatar.DownloadPlugin;
using BestHTTP;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using System.Collections.Generic;
/// <summary>
/// Shape of a gift message's JSON content, parsed by UpdateGift.
/// </summary>
public class GiftContentData
{
    public string receiveName;
    public int giftNum;
}
public class ChatItem : MonoBehaviour
{
    public GameObject txt_name;
    public GameObject txt_msg;
    public GameObject emoji;
    public Button chatitem;
    public Transform loadingParent;

    private RectTransform _msgRectTransform = null;
    private RectTransform _nameRectTransform= null;
    private RectTransform _emojiRectTransform= null;
    /// <summary>
    /// Spinner instance created by UpdateGift or UpdateAnimation; only the most recent one is held
    /// here, and HideLoading destroys it.
    /// </summary>
    private GameObject jiaZaiObj;
    private Text _nameText;
    private Text _msgText= null;
    private Image _emojiImage= null;
    
    private bool _needUpdateLayout = false;
    private MsgType _msgType;
    private TextBodyData curBody;

    public Action<ActBodyData> playActionItemClickCallback;
    /// <summary>
    /// Becomes true once the gift or animation download check reports back; text and emoji rows
    /// never set it.
    /// </summary>
    public bool IsFinish = false;
    public TextGenerator tg;
    private TextGenerationSettings settings;

    /// <summary>
    /// Fetches the Image on first access and caches it together with its RectTransform; the two
    /// properties below follow the same pattern for their own objects.
    /// </summary>
    private Image EmojiImage
    {
        get
        {
            if (_emojiImage == null)
            {
                _emojiImage = emoji.GetComponent<Image>();
                _emojiRectTransform = emoji.GetComponent<RectTransform>();
            }
            return _emojiImage;
        }
    }

    private Text NameText
    {
        get
        {
            if (_nameText == null)
            {
                _nameText = txt_name.GetComponent<Text>();
                _nameRectTransform = txt_name.GetComponent<RectTransform>();
            }
            return _nameText;
        }
    }

    private Text MsgText
    {
        get
        {
            if (_msgText == null)
            {
                _msgText = txt_msg.GetComponent<Text>();
                _msgRectTransform = txt_msg.GetComponent<RectTransform>();
            }
            return _msgText;
        }
    }


    /// <summary>
    /// Starts with the spinner area and emoji image hidden, so a row shows nothing extra until
    /// UpdateMsg configures it.
    /// </summary>
    void Awake()
    {
        chatitem.onClick.AddListener(OnchatitemClick);
        loadingParent.Hide();
        EmojiImage.Hide();
    }

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Every destroyed row asks the shared gift player to tear down its gift, whatever this row's
    /// type.
    /// </summary>
    private void OnDestroy()
    {
        MonoSingleton<PlayGiftLogic>.Instance.DestroyGift();
    }

    public void OnchatitemClick()
    {
        // Relies on UpdateMsg having stored the type and body; TEXT and EMOJI rows do nothing on
        // tap.
        switch (_msgType)
        {
            case MsgType.GIFT:
                // Once the gift asset is available, the callback removes the spinner and plays the
                // gift from the returned path.
                DownLoadDataExtend.CheckAndDownGift((((GiftBodyData) curBody).GiftId),
                    string.Empty,
                    (path, extra) =>
                    {
                        loadingParent.Hide();
                        HideLoading();
                        MonoSingleton<PlayGiftLogic>.Instance.PlayGift(path);
                        
                    });
                break;
            case MsgType.Animation:
                // Reports the tap, with the action and tag IDs converted to strings, before
                // handing the body to any subscriber.
                MonoSingleton<StatisticsManager>.Instance.Report(new StatisticsModel(StatisticsConstant.STATISTICS_ACTION_CLICK,
                    StatisticsConstant.STATISTICS_TYPE_ACTION, "actionPlay",
                    ((ActBodyData)curBody).ActId +"",((ActBodyData)curBody).TagId+"", this.GetType() + "",""));
                playActionItemClickCallback?.Invoke((ActBodyData)curBody);
                
                break;
        }
    }

    public void UpdateMsg(MsgType msgType, string name, TextBodyData bodyData)
    {
        _msgType = msgType;
        curBody = bodyData;
        // The body must be the subclass that matches the type, for example a GiftBodyData for
        // GIFT, or the cast throws InvalidCastException; other types leave the row unchanged.
        switch (msgType)
        {
            case MsgType.TEXT:
                UpdateMsg(name, bodyData, false);
                break;
            case MsgType.EMOJI:
                UpdateEmoji(name, (EmojiBodyData)bodyData);
                break;
            case MsgType.Animation:
                UpdateAnimation(name, (ActBodyData)bodyData);
                break;
            case MsgType.GIFT:
                UpdateGift(name, (GiftBodyData)bodyData);
                break;
        }
    }

    private void UpdateGift(string name, GiftBodyData bodyData)
    {
        // Runs the shared text layout first, which hides the emoji and the name, so the next two
        // lines turn them back on.
        UpdateMsg(name, bodyData, false);
        EmojiImage.gameObject.SetActive(true);
        NameText.gameObject.SetActive(true);
        // Content such as {"receiveName":"B","giftNum":3} puts the coloured sender, the label and
        // receiver B on the name line and "x3" in the message text.
        var giftData = JsonMapper.ToObject<GiftContentData>(bodyData.content);
        var allName  = "赠送给 " ;
        var toName = giftData.receiveName;
        var giftCount =  "x"+ giftData.giftNum;
        var namestr  = "<color=\"#009BBF\">"+ name+ "：</color>" + "<color=\"#323232\">"+ allName  + "</color>" +toName;
        NameText.text = namestr;
        MsgText.text = giftCount;
        
        
        var list = Singleton<ChatModel>.Instance.giftList;
        // Takes the icon of the first gift whose id matches; with no match the image keeps its
        // previous sprite.
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].id == bodyData.GiftId)
            {
                this.Load(list[i].iconUrl , (str =>
                {
                      EmojiImage.sprite = str.ToSprite();
                }),LRUCacheGCLevel.High);
                break;
            }
        }
        loadingParent.Show();
        // The spinner sits 100 units left of the loading parent's origin and is destroyed when the
        // gift check calls back.
        jiaZaiObj = ResLoader.LoadAndCreat("Prefab/IM/Jiazai", this.loadingParent);
        jiaZaiObj.transform.LocalScale(Vector3.one);
        jiaZaiObj.transform.LocalPosition(new Vector3(-100, 0, 0));
        DownLoadDataExtend.CheckGift( ((GiftBodyData)curBody).GiftId , state =>
        {
            loadingParent.Hide();
            HideLoading();
            IsFinish = true;
        });
    }

    private void UpdateAnimation(string name, ActBodyData bodyData)
    {
        UpdateMsg(name, bodyData, true);
        EmojiImage.gameObject.SetActive(true);
        loadingParent.Show();
        jiaZaiObj = ResLoader.LoadAndCreat("Prefab/IM/Jiazai", this.loadingParent);
        jiaZaiObj.transform.LocalScale(Vector3.one);
        jiaZaiObj.transform.LocalPosition(new Vector3(-100, 0, 0));
        var actBodyData = (ActBodyData)curBody;
        // Only positive user IDs are passed on; for sender 12 and target 0 the list is just [12].
        var userIdList = new List<long>();
        var userId = actBodyData.SendUserID;
        if (userId > 0)
            userIdList.Add(userId);
        userId = actBodyData.TargetUserID;
        if (userId > 0)
            userIdList.Add(userId);
        DownLoadDataExtend.CheckDownloadState(userIdList, actBodyData.ActId, string.Empty, (downloadData, extra) =>
        {
            loadingParent.Hide();
            HideLoading();
            IsFinish = true;
        });
    }

    public void HideLoading()
    {
        // Unity's object test also treats an already destroyed spinner as absent, so repeated
        // calls do nothing.
        if (jiaZaiObj)
        {
            Destroy(jiaZaiObj);
        }
    }

    private void UpdateEmoji(string name, EmojiBodyData bodyData)
    {
        // Shows the name followed by a colon, hides the text line and loads the emoji picture
        // asynchronously.
        _needUpdateLayout = true;
        MsgText.gameObject.SetActive(false);
        EmojiImage.gameObject.SetActive(true);
        NameText.gameObject.SetActive(true);
        LoadImageUrl(bodyData.imageUrl);
        name += ":";
        NameText.text = name;
    }

    private void UpdateMsg(string name, TextBodyData bodyData, bool isAnimation)
    {
        _needUpdateLayout = true;
        MsgText.gameObject.SetActive(true);
        EmojiImage.gameObject.SetActive(false);
        // Animation rows keep the name and content on separate text objects; other rows hide the
        // name object and put a coloured name plus a full-width colon in front of the message
        // text.
        if (isAnimation)
        {
            NameText.gameObject.SetActive(true);
            NameText.text = name + ":";
            MsgText.text = bodyData.content;
        }
        else
        {
            NameText.gameObject.SetActive(false);
            string str = "<color=\"#FC975A\">" + name + "：</color>" + bodyData.content;
            MsgText.text = str;
        }
    }

    void LoadImageUrl(string url)
    {
        // Builds a BestHTTP GET whose reply arrives in cas; new Uri throws on a malformed or
        // relative address.
        HTTPRequest request = new HTTPRequest(new Uri(url), HTTPMethods.Get, cas);
        request.AddHeader("Referer", "http://www.chat-app.example");
        request.Send();

    }

    private void cas(HTTPRequest req,HTTPResponse resp)
    {
        // A null response leaves the current sprite in place; the new sprite's pivot is its
        // bottom-left corner.
        if (resp == null)
            return;
        Texture2D texture = resp.DataAsTexture2D;
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
        EmojiImage.sprite = sprite;
    }
}
