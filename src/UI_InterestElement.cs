/*
 * Fills one recycled scroll-list row for a user. Reload hands the item data to Init, which sets
 * the texts and the avatar and derives the button's label and look from the status fields. What
 * the row then shows depends on the UIPanel found above it in the hierarchy: the search panel
 * hides the button, the phone-book panel shows phoneName, and other panels wire the button to the
 * add-friend page.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class UI_InterestElement : InfinityScrollBaseItem, IPointerClickHandler
{

    [SerializeField]
    public Button AddBtn;

    [SerializeField]
    public Image IconBg;

    [SerializeField]
    public Image Avatar;
    
	[SerializeField]
	public Text NickName;
    
	[SerializeField]
	public Text DescText;
    
	[SerializeField]
	public Text BtnText;
    
	private static string PATH = "Prefab/UIPrefab/Element/UI_InterestElement";

	public Sprite defaultAvatar;
    private UserVO data;
    private UIPanel parentPanel;

    public void Init(UserVO _data)
    {
        data = _data;

        NickName.text = data.nickName;
        DescText.text = data.desc;
		
		 // With no head URL, the row uses the default sprite on a light grey background. Otherwise
		 // the avatar sprite is set inside the image-load callback rather than here.
		 if (string.IsNullOrEmpty(data.headUrl))
        {
            Avatar.sprite = defaultAvatar;
            IconBg.color = new Color(0.9137255f, 0.9137255f, 0.9137255f);
        }
        else
        {
            ImageManagerExtension.Load(this,ImageUtils.CropQiNiuImageUrl(data.headUrl, ImageUtils.CropImagePage.Header),
                     x => { Avatar.sprite = x.ToSprite(); });
            IconBg.color = AppUtils.AvatarBgColor;
        }

        // A pooled row may come back from the search page, which hides the button.
        AddBtn.gameObject.SetActive(true);
        // The label and colours are recomputed on every Init, so a reused row does not keep the
        // previous user's button state.
        UpdDateBtnText();

        parentPanel = GetComponentInParent<UIPanel>();
        if (null == parentPanel)
        {
            // The row may not be parented under a panel yet when it is filled, so the coroutine
            // looks again one frame later.
            StartCoroutine(WaitForParent());
        }
        else
        {
            SetText();
        }
    }

    public override void Reload(IInfinityScrollBaseItemData _data, int _index)
    {
        base.Reload(_data, _index);

        Init(_data as UserVO);
    }

    private IEnumerator WaitForParent()
    {
        yield return null;
        parentPanel = GetComponentInParent<UIPanel>();
        // If the panel is still missing, SetText returns without changing anything, and the button
        // keeps no click handler.
        SetText();
    }

    private void SetText()
    {
        if (null == parentPanel)
        {
            return;
        }

        var panelName = parentPanel.PanelInfo.PanelName;
        if (panelName == "UI_SearchUserPanel")
        {
            AddBtn.gameObject.SetActive(false);
        }
        else
        {
            // Removing the handler before adding it stops a reused row from stacking another
            // handler each time SetText runs.
            AddBtn.onClick.RemoveListener(OnAddBtnClick);
            AddBtn.onClick.AddListener(OnAddBtnClick);
        }

        if (panelName == "UI_PhoneBookPanel")
        {
            // On the phone-book panel, the name set by Init is replaced with data.phoneName.
            NickName.text = data.phoneName;
            if (data.id != 0)
            {
                DescText.text = data.desc;
            }
        }
    }

    public void UpdDateBtnText()
    {
        BtnText.text = GetBtnText();
    }

    private void OnAddBtnClick()
    {
        // Clicks are ignored until a parent panel has been found.
        if (null == parentPanel)
        {
            return;
        }

        UIAdapter.JumpToPage("UI_AddFriendPanel", true, new UI_AddFriendPanelData { userVo = data });
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // An id of 0 marks the address-book case, so there is no profile to open.
        if (data.id == 0)
        {
            return;
        }

        UIAdapter.JumpToPage("UI_AvatarInfoPanel", true, new UI_AvatarInfoPanelData { userId = data.id });
    }

    /// <summary>
    /// Resets the button to enabled with default colours first, and each disabled branch then dims
    /// the text to alpha 0.4. For example, friendStatus 0 with applyStatus 2 disables the button
    /// with the applied label, while applyStatus 0 falls through to the add label. With id 0 and an
    /// inviteStatus other than 0 or 1, the friend-status rules below decide.
    /// </summary>
    private string GetBtnText()
    {
        AddBtn.interactable = true;
        AddBtn.GetComponentInChildren<Text>().color = new Color(0.0627451f, 0.0627451f, 0.0627451f, 0.8f);
        AddBtn.GetComponent<Image>().color = new Color(0.9254902f, 0.9254902f, 0.9254902f, 1f);

        if (data.id == 0)
        {
            //通讯录
            if (data.inviteStatus == 0)
            {
                AddBtn.GetComponent<Image>().color =
                    new Color(0.34901962f, 0.2784314f, 0.9607843f, 1f);
                AddBtn.GetComponentInChildren<Text>().color = Color.white;
                return "邀请";
            }
            else if (data.inviteStatus == 1)
            {
                AddBtn.interactable = false;
                AddBtn.GetComponentInChildren<Text>().color = new Color(0.4f, 0.4f, 0.4f, 0.4f);
                return "已邀请";
            }
        }

        //添加好友
        if (data.friendStatus == 0 || data.friendStatus == 2)
        {
            if (data.applyStatus == 2)
            {
                AddBtn.interactable = false;
                AddBtn.GetComponentInChildren<Text>().color = new Color(0.4f, 0.4f, 0.4f, 0.4f);
                return "已申请";
            }
            else if (data.applyStatus == 3)
            {
                AddBtn.interactable = false;
                AddBtn.GetComponentInChildren<Text>().color = new Color(0.4f, 0.4f, 0.4f, 0.4f);
                return "已添加";
            }
            else if (data.applyStatus == 4)
            {
                AddBtn.interactable = false;
                AddBtn.GetComponentInChildren<Text>().color = new Color(0.4f, 0.4f, 0.4f, 0.4f);
                return "已拒绝";
            }
        }
        else
        {
            // Any friendStatus other than 0 or 2 counts as already added.
            AddBtn.interactable = false;
            AddBtn.GetComponentInChildren<Text>().color = new Color(0.4f, 0.4f, 0.4f, 0.4f);
            return "已添加";
        }

        return "添加";
    }
}
