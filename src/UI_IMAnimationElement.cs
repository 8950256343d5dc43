/*
 * Builds one animation icon entry from a prefab. Create instantiates it under a parent, resets its
 * scale and then runs Init, which wires the button, starts an asynchronous icon load that swaps in
 * the sprite when it arrives, and sets the title. The click handler keeps a half-second debounce
 * whose timestamp is static, so it is shared by every instance.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using Spine.Unity;
using Avatar.DownloadPlugin;
using UnityEngine.Events;

public class UI_IMAnimationElement : MonoBehaviour
{
    /// <summary>
    /// Static, so a click on any entry starts the half-second window for all entries.
    /// </summary>
    private static DateTime LastClickTime = DateTime.Now;
    private static string PATH = "Prefab/UIPrefab/Element/UI_IMAnimationElement";
    [SerializeField]
    public Button IconBtn;
    [SerializeField]
    public Text TitleText;
    [SerializeField]
    public Image XuanZhong;
    private UI_IMAnimationElementData ActElementData;
    private AnimationConfigData CurActData; // 当前动作数据
    private UsersData CurUser;              // 当前数据
    private UI_AvatarDownloadElement _downloadElement;
    
    private void Init(AnimationConfigData curActData, UsersData curUser)
    {
        ActElementData = new UI_IMAnimationElementData(curActData);
        IconBtn.onClick.AddListener(OnIconBtnClick);
        CurActData = ActElementData.CurActData;
        CurUser = curUser;
        // The download element is parented to this entry and later receives each download state
        // together with the icon image.
        _downloadElement = UI_AvatarDownloadElement.Create(transform);
        this.Load(CurActData.iconUrl, (str) =>
        {
            IconBtn.image.sprite = str.ToSprite();
        }, LRUCacheGCLevel.High);
        TitleText.text = curActData.name;
    }

    public static UI_IMAnimationElement Create(Transform parent,AnimationConfigData curActData, UsersData curUser = null)
    {
        // Init has to run after instantiation because it reads the prefab's serialized fields.
        var item = ResLoader.LoadAndCreat(PATH, parent).GetComponent<UI_IMAnimationElement>();
        item.transform.localScale = Vector3.one;
        item.Init(curActData, curUser);      
        return item;
    }

    public void SetXuanZhongState(bool isShow)
    {
        XuanZhong.gameObject.SetActive(isShow);
    }  
    
    /// <summary>
    /// 点击icon按钮
    /// </summary>
    private void OnIconBtnClick()
    {
        var now = DateTime.Now;
        TimeSpan timeSpan = now - LastClickTime;
        // Example: two clicks 0.3 s apart; the second returns here and leaves LastClickTime
        // unchanged, so a third click 0.3 s later (0.6 s after the first) is accepted.
        if (timeSpan.TotalSeconds < 0.5)
        {
            return;
        }

        LastClickTime = now;
    }
    
    private void UpdateDownloadUI(ResDownloadState status)
    {
        _downloadElement.UpdateUI(status, IconBtn.image);
    }
}
