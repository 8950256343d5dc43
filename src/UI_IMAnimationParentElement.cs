/*
 * Attachment and animation panel that sits inside an IM chat panel. Create instantiates the
 * prefab, Init wires the five buttons, and ShowElement switches between the solo list, the double
 * list and the add-content area. Tapping an animation downloads it if needed, checks it against
 * the partner's avatar gender unless the user is in game, and sends it one frame later through
 * ChatComponent or the chat panel. A long press plays the action and opens a preview that confirms
 * the send. The photo and camera buttons request a missing permission and use permissionCheck to
 * retry once when the app resumes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Avatar.DownloadPlugin;

public class UI_IMAnimationParentElement : MonoBehaviour
{
    private static string PATH = "Prefab/UIPrefab/Element/UI_IMAnimationParentElement";
    
	[SerializeField]
	public RectTransform AddContent;
	[SerializeField]
	public Button PhotoBtn;
	[SerializeField]
	public Button CameraBtn;
	[SerializeField]
	public Button NameCardBtn;
	[SerializeField]
	public Button GameBtn;
	[SerializeField]
	public Button GiftBtn;

    public AnimationListElement doubleAnimContent;
    public AnimationListElement soloAnimContent;
    /// <summary>
    /// Looks up the enclosing chat panel on first use and caches it. If there is none it stays null
    /// and every later access searches again.
    /// </summary>
    public UI_IMChatPanel ChatPanel
    {
        get
        {
            if (_chatPanel == null)
            {
                _chatPanel = gameObject.GetComponentInParent<UI_IMChatPanel>();
            }

            return _chatPanel;
        }
    }

    private UI_IMChatPanel _chatPanel;
    
    /// <summary>
    /// 权限检查
    /// 0-未检查
    /// -1-检查相册权限，下次回到应用再次打开
    /// 1-检查相机权限，下次回到应用再次打开
    /// </summary>
    private int permissionCheck;

    /// <summary>
    /// Listeners are added each time this runs; it is called only from Create.
    /// </summary>
    private void Init(UIModelState ums)
    {
		GameBtn.gameObject.SetActive(Singleton<BaseModel>.Instance.selfInfo.allowImGames);
		PhotoBtn.onClick.AddListener(PhotoClick);
		CameraBtn.onClick.AddListener(CameraShotClick);
		NameCardBtn.onClick.AddListener(NameCardClick);
		GameBtn.onClick.AddListener(GameClick);
		GiftBtn.onClick.AddListener(GiftClick);

        ShowElement(ums);
    }

    public static UI_IMAnimationParentElement Create(Transform parent, UIModelState ums)
    {
        var item = ResLoader.LoadAndCreat(PATH, parent).GetComponent<UI_IMAnimationParentElement>();
        item.LocalScale(Vector3.one);
        item.Init(ums);      
        return item;
    }

    /// <summary>
    /// The three SetActive calls are mutually exclusive. Any other state value hides all three
    /// while leaving this panel active.
    /// </summary>
    public void ShowElement(UIModelState ums)
    {
        gameObject.SetActive(true);
        soloAnimContent.gameObject.SetActive(ums == UIModelState.One);
        doubleAnimContent.gameObject.SetActive(ums == UIModelState.Two);
        AddContent.gameObject.SetActive(ums == UIModelState.Add);

        // Gender falls back to Unknown when there is no enclosing chat panel.
        var userInfo = GenderType.Unknown;
        var chatPanel = ChatPanel;
        if (chatPanel != null)
        {
            userInfo = chatPanel.mData.UserInfo.gender;
        }

        switch (ums)
        {
            case UIModelState.One:
                // The first call subscribes to OnTagChanged and calls Init with the list type (1
                // solo, 2 double). Later calls only use SetData, so the handlers are never
                // subscribed twice.
                if (soloAnimContent.isInit)
                {
                    soloAnimContent.SetData(1, userInfo);
                }
                else
                {
                    soloAnimContent.OnTagChanged += HideAnimPreviewElement;
                    soloAnimContent.Init(1, 12, OnAnimItemClick, OnAnimItemLongPress, userInfo);
                }

                break;
            case UIModelState.Two:
                if (doubleAnimContent.isInit)
                {
                    doubleAnimContent.SetData(2, userInfo);
                }
                else
                {
                    doubleAnimContent.OnTagChanged += HideAnimPreviewElement;
                    doubleAnimContent.Init(2, 12, OnAnimItemClick, OnAnimItemLongPress, userInfo);
                }

                break;
        }
    }

    /// <summary>
    /// Subscribed to both lists' OnTagChanged and always returns false.
    /// </summary>
    public bool HideAnimPreviewElement()
    {
        return false;
    }

    /// <summary>
    /// Both branches run the same send checks. An empty localPath first goes through
    /// CheckAndDownAnim, and a download that returns an empty path ends silently. The returned path
    /// is stored on the item, so later taps skip the download.
    /// </summary>
    private void OnAnimItemClick(ActionListItem item)
    {
        if (string.IsNullOrEmpty(item.data.localPath))
        {
            item.data.CheckAndDownAnim(string.Empty, (path, extra) =>
            {
                if(string.IsNullOrEmpty(path))return;
                
                item.data.localPath = path;
                // In game the gender check is skipped entirely.
                if (Singleton<BaseModel>.Instance.HasInGame)
                {
                    StartCoroutine(InternalAnimItemClick(item));
                }
                else
                {
                    // Outside a game a chat panel is required, because the check compares the
                    // user's avatar gender with the partner's.
                    if (ChatPanel == null) return;
                    var localPath = item.data.localPath;
                    var isSupportAction = Avatar.ActionPackage.IsSupportAction(localPath, out var isValid,
                                                     Singleton<BaseModel>.Instance.AvatarGender,
                                                     this.ChatPanel.mData.UserInfo.AvatarGender);
                    // Validity is checked first, so a broken resource shows the resource-error tip
                    // even if it would also be unsupported.
                    if (!isValid)
                    {
                        MessageBoxExtension.ShowTip("动作资源异常，无法播放", 30, 1.5f);
                        return;
                    }
                    if (!isSupportAction)
                    {
                        MessageBoxExtension.ShowTip("该动作为异性专属", 30, 1.5f);
                        return;
                    }
                    StartCoroutine(InternalAnimItemClick(item));    
                }
            });
        }
        else
        {
            if (Singleton<BaseModel>.Instance.HasInGame)
            {
                StartCoroutine(InternalAnimItemClick(item));
            }
            else
            {
                if (ChatPanel == null) return;
                var localPath = item.data.localPath;
                var isSupportAction = Avatar.ActionPackage.IsSupportAction(localPath, out var isValid,
                                                 Singleton<BaseModel>.Instance.AvatarGender,
                                                 this.ChatPanel.mData.UserInfo.AvatarGender);
                if (!isValid)
                {
                    MessageBoxExtension.ShowTip("动作资源异常，无法播放", 30, 1.5f);
                    return;
                }
                if (!isSupportAction)
                {
                    MessageBoxExtension.ShowTip("该动作为异性专属", 30, 1.5f);
                    return;
                }
                StartCoroutine(InternalAnimItemClick(item));    
            }
        }
    }

    /// <summary>
    /// Waiting one frame delays the send until after the click or download callback has returned.
    /// </summary>
    private IEnumerator InternalAnimItemClick(ActionListItem item)
    {
        yield return null;
        Debug.Log("[ IM ] 动作列表 item 点击 - " + item.data.id);
        // HasInGame is read again after the frame, so the send route follows the state at that
        // moment.
        if (Singleton<BaseModel>.Instance.HasInGame)
        {
            ChatComponent.Instance.ShowGivePlayerElement(item.data, new SendAction()
            {
                actionId = item.data.id,
                showText = item.data.showText,
                tagId = item.tagId
            });
        }
        else
        {
            // Unity's bool conversion treats a destroyed panel as false.
            if (ChatPanel)
            {
                ChatPanel.SendAnimationMsg((int)item.data.id, item.data.showName, item.data.showText, 0, 
                    item.tagId, item.data.actionType);
                ChatPanel.HideAnimationElement();
            }
        }
    }

    /// <summary>
    /// The play list always starts with the user's own id. The partner's id is added only outside a
    /// game and only when a chat panel exists. Example: outside a game with partner 42 the list is
    /// [self, 42]; in game it is [self].
    /// </summary>
    private void OnAnimItemLongPress(ActionListItem item)
    {
        var toUserId = 0L;
        var playUserIds = new List<long>();
        playUserIds.Add(Singleton<BaseModel>.Instance.userId);
        // 大厅判断当前是聊天室还是玩家列表，单独发送动作不显示输入框
        if (Singleton<BaseModel>.Instance.HasInGame)
        {
            toUserId = 0L;
        }
        else if (ChatPanel)
        {
            toUserId = ChatPanel.mData.UserInfo.id;
        }

        if (toUserId != 0)
        {
            playUserIds.Add(toUserId);
        }

        DownLoadDataExtend.Play(playUserIds, item.data.id, string.Empty, (actionUserData, extra) =>
        {
            // A null or unsuccessful result shows the generic error tip.
            if (actionUserData == null || !actionUserData.Success)
            {
                MessageBoxExtension.ShowTip("啊哦好像有点问题", 30, 1.5f);
                return;
            }

            var actionPath = actionUserData.ActionPath;
            // An empty action path ends silently with no tip.
            if (string.IsNullOrEmpty(actionPath))
            {
                return;
            }

            // In game, isSupportAction becomes true and isValid stays true, so both checks below
            // pass.
            var isSupportAction = false;
            var isValid = true;
            if (Singleton<BaseModel>.Instance.HasInGame)
            {
                isSupportAction = true;
            }
            else
            {
                if (ChatPanel == null) return;
                isSupportAction = Avatar.ActionPackage.IsSupportAction(actionPath, out isValid,
                                                      Singleton<BaseModel>.Instance.AvatarGender,
                                                      this.ChatPanel.mData.UserInfo.AvatarGender);
            }

            if (!isValid)
            {
                MessageBoxExtension.ShowTip("动作资源异常，无法播放", 30, 1.5f);
                return;
            }

            if (!isSupportAction)
            {
                MessageBoxExtension.ShowTip("该动作为异性专属", 30, 1.5f);
                return;
            }

            Debug.Log("[ IM ] 动作列表 item 长按 - " + item.data.id);
            // The ChatComponent input is hidden while the preview is open and shown again on
            // close. Confirming hands the preview's result to the give-player element.
            if (Singleton<BaseModel>.Instance.HasInGame)
            {
                ChatComponent.Instance.SetInputVisible(false);
                toUserId = 0;
                UI_IMAnimationPreviewElement.Create(item, toUserId, actionUserData,vo =>
                {
                    ChatComponent.Instance.ShowGivePlayerElement(item.data, vo);
                }).AddCloseListener(() => { ChatComponent.Instance.SetInputVisible(true); });
            }
            else
            {
                // Unlike a tap, which sends the item's own text with 0, confirming here sends the
                // preview's showText and setDefault. The item's selected image is shown while the
                // preview is open and hidden when it closes.
                if (ChatPanel)
                {
                    toUserId = ChatPanel.mData.UserInfo.id;
                    ChatPanel.SetInputVisible(false);
                    var preview = UI_IMAnimationPreviewElement.Create(item, toUserId, actionUserData, vo =>
                    {
                        ChatPanel.SendAnimationMsg((int)item.data.id, item.data.showName, vo.showText, vo.setDefault, 
                         item.tagId, item.data.actionType);
                        ChatPanel.HideAnimationElement();
                    });
                    item.SelectedImg.Show();
                    preview.AddCloseListener(() =>
                    {
                        ChatPanel.SetInputVisible(true);
                        item.SelectedImg.Hide();
                    });
                }
            }
        });
    }

    /// <summary>
    /// A false pauseStatus means the app has resumed. A flag of -1 retries the photo picker if
    /// write permission is now granted, and 1 retries the camera. The flag is reset either way, so
    /// only one retry is made.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus)
        {
            if (permissionCheck < 0 && UnityCallOtherPlatform.hasWritePermission())
            {
                PhotoClick();
            }
            else if (permissionCheck > 0 && UnityCallOtherPlatform.hasCameraPermission())
            {
                CameraShotClick();
            }

            permissionCheck = 0;
        }
    }

    /// <summary>
    /// Without write permission, this sets the flag and requests permission instead of opening the
    /// picker. In both cases it sends StopPlayAnimation and deactivates all characters.
    /// </summary>
    private void PhotoClick()
    {
        Debug.Log("PhotoClick");
        if (!UnityCallOtherPlatform.hasWritePermission())
        {
            permissionCheck = -1;
            UnityCallOtherPlatform.requestWritePermission();
        }
        else
        {
            UnityCallOtherPlatform.openSelectPhotoForSend();
        }

        MsgMgr.SendMessage(UIEventID.StopPlayAnimation);

        Avatar.AvCharacterCompany.Instance.AllActive(false);
    }

    /// <summary>
    /// Same flow as PhotoClick, but it checks camera permission and sets the flag to 1.
    /// </summary>
    private void CameraShotClick()
    {
        Debug.Log("CameraShotClick");
        if (!UnityCallOtherPlatform.hasCameraPermission())
        {
            permissionCheck = 1;
            UnityCallOtherPlatform.requestCameraPermission();
        }
        else
        {
            UnityCallOtherPlatform.openTakePhotoForSend();
        }

        MsgMgr.SendMessage(UIEventID.StopPlayAnimation);

        Avatar.AvCharacterCompany.Instance.AllActive(false);
    }

    /// <summary>
    /// Searches the parents directly rather than using ChatPanel. With no chat panel, UserInfo is
    /// left unset on the page data.
    /// </summary>
    private void NameCardClick()
    {
        var data = new UI_ChooseFriendPanelData();
        var chatPanel = transform.GetComponentInParent<UI_IMChatPanel>();
        if (chatPanel != null)
        {
            data.UserInfo = chatPanel.mData.UserInfo;
        }

        data.isChatPanelIn = true;

        UIAdapter.JumpToPage("UI_ChooseFriendPanel", true, data);
        MsgMgr.SendMessage(UIEventID.StopPlayAnimation);
        Avatar.AvCharacterCompany.Instance.AllActive(false);
    }

    /// <summary>
    /// Forwards to the chat panel only when one exists. Outside a chat panel the click does
    /// nothing.
    /// </summary>
    private void GameClick()
    {
        if (ChatPanel != null)
        {
            ChatPanel.OnGameBtnClick();
        }
    }

	/// <summary>
	/// Does nothing when there is no enclosing chat panel.
	/// </summary>
	private void GiftClick()
	{
		if (ChatPanel != null) {
			ChatPanel.OnGitfBtnClick ();
		}
	}
}
