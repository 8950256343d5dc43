/*
 * Shows a home-page category tile with a cropped cover image and an optional caption, and reloads
 * the cover whenever a HomePage message arrives. A click follows the item's scheme, first running
 * a room check when the scheme carries a gId. The tile also hosts a video player passed in from
 * outside: AddPlayer places it beside the background image, Play, Pause and Stop forward to it,
 * and RemovePlayer hands it back. Create loads the prefab and calls Init, which stores the data
 * that the reload, click and video members read.
 */
using System;
using System.Collections.Generic;
using Main.Model;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = System.Object;

public class UI_HomeCategoryItemElement : MonoBehaviour, IPointerClickHandler, PlayVideoProtocol
{
    private UI_VideoPlayElement _element;
    
    private static string PATH = "Prefab/Home/UI_HomeCategoryItemElement";
    [SerializeField] public Image Bg;

    [SerializeField] public Text NameText;

    private HomeCategoryItemModel data;

    void Awake()
    {
        // Registered in Awake and removed in OnDestroy, so a destroyed tile no longer receives
        // HomePage reloads.
        MsgMgr.AddListener(UIEventID.HomePage, ReloadData);
    }

    void OnDestroy()
    {
        MsgMgr.RemoveListener(UIEventID.HomePage, ReloadData); 
    }

    void ReloadData(EventMessage message)
    {
        // Reloads do nothing until Init has stored data.
        if (data != null)
        {
            string url = ImageUtils.CropQiNiuImageUrl(data.coverUrl, ImageUtils.CropImagePage.HomeList,
                DeviceLevel.Middle);
            this.Load(url, (x) => { Bg.sprite = x.ToSprite(); }, LRUCacheGCLevel.Low);
        }
    }

    private void Init(HomeCategoryItemModel _data,string txt="")
    {
        data = _data;
        // A null or empty caption hides the name text instead of showing it blank.
        if(string.IsNullOrEmpty(txt))
            NameText.gameObject.SetActive(false);
        else
        {
            NameText.gameObject.SetActive(true);
            NameText.text = txt;
        }

        string url = ImageUtils.CropQiNiuImageUrl(data.coverUrl, ImageUtils.CropImagePage.HomeList,
            DeviceLevel.Middle);
        this.Load(url, (x) => {Bg.sprite = x.ToSprite();}, LRUCacheGCLevel.Low);
    }

    public static UI_HomeCategoryItemElement Create(HomeCategoryItemModel _data, Transform trans,string txt = "")
    {
        var view =
            ResLoader.LoadAndCreat(PATH, trans).GetComponent<UI_HomeCategoryItemElement>();
        view.Init(_data,txt);
        return view;
    }
    
    public void OnPointerClick(PointerEventData eventData)
    {
        if (data != null && !data.schema.IsNullOrEmpty())
        {
            Dictionary<string,string> paramDic = data.schema.GetSchemeParams();
            if (paramDic.ContainsKey("gId"))
            {
                // With a gId present, the jump waits for this call's callback.
                CommonHttpUtil.EnterGameCheckLastRoom(int.Parse(paramDic["gId"]), () =>
                {
                    UIAdapter.JumpByScheme(data.schema, true);
                });
            }
            else
                UIAdapter.JumpByScheme(data.schema, true);
        }
    }    
    
    
    public bool VideoAvaliable()
    {
        return data.VideoAvailable;
    }

    public bool ContainPlayer()
    {
        if (_element != null)
            return true;
        return false;
    }

    public void AddPlayer(UI_VideoPlayElement element)
    {
        if (element != null)
        {
            _element = element;
            // Passing false keeps the player's local layout under its new parent, a sibling of Bg.
            _element.transform.SetParent(Bg.transform.parent.transform,false);
        }
    }

    public void Play()
    {
        _element?.PlayWithPath(data.videoUrl);
    }
    
    public void Pause()
    {
        _element?.Pause();
    }
    
    public void Stop()
    {
        _element?.Stop();
    }

    public UI_VideoPlayElement RemovePlayer()
    {
        // Clearing the field makes ContainPlayer report false and Play, Pause and Stop do nothing
        // until another player is added.
        var player = _element;
        _element = null;
        return player;
    }
}
