/*
 * A clickable home banner. Create builds it from a prefab, stores a BannerNoticeModel and fills
 * the title and background image from that model. The same refresh runs again whenever
 * UIEventID.HomePage is broadcast, through a listener that Awake registers and OnDestroy removes.
 * A pointer click jumps to the notice's schema through UIAdapter, unless the notice is null, fake
 * or has an empty schema.
 */
using System.Diagnostics;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Spine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Spine.Unity;

public class UI_BannerButton : MonoBehaviour, IPointerClickHandler
{
    private static string PATH = "Prefab/UIPrefab/Element/UI_BannerButton";

    private BannerNoticeModel notice;
    private static UnityEngine.Camera tempCamera;
    private Spine.TrackEntry animationStateTrack;
    [SerializeField] public Image Bg;
    [SerializeField] public Text BannerTitle;

    private void Awake()
    {
        MsgMgr.AddListener(UIEventID.HomePage, ReloadData);
    }

    private void OnDestroy()
    {
        MsgMgr.RemoveListener(UIEventID.HomePage, ReloadData);
    }
    
    //重置数据
    private void ReloadData(EventMessage message)
    {
        UpdateBannerData();
    }
    
    void Init(BannerNoticeModel notice)
    {
        this.notice = notice;
        UpdateBannerData();
        
    }

    private void UpdateBannerData()
    {
        // A null or fake notice blanks the title and the sprite, so the banner does not keep
        // showing earlier content.
        if (notice == null || notice.IsFake)
        {
            BannerTitle.text = null;
            Bg.sprite = null;
            return;
        }

        BannerTitle.text = notice.name;
        this.Load(ImageUtils.CropQiNiuImageUrl(notice.coverUrl, ImageUtils.CropImagePage.HomeBanner, DeviceLevel.Middle),
            (x)=>{
                // A null load result leaves the current sprite in place.
                if (x != null)
                {
                    Bg.sprite = x.ToSprite();
                }
            }, LRUCacheGCLevel.Low);
    }

    public static UI_BannerButton Create(BannerNoticeModel notice)
    {
        UI_BannerButton script = ResLoader.LoadAndCreat(PATH).GetComponent<UI_BannerButton>();
        script.Init(notice);
        return script;
    }
    

    private void OnIntoButtonClick()
    {
        UnityEngine.Debug.Log("点击了banner");
        if (notice != null && !notice.schema.IsNullOrEmpty() && !notice.IsFake)
        { 
            UIAdapter.JumpByScheme(notice.schema);
        }
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        OnIntoButtonClick();
    }
}
