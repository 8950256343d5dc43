/*
 * Runs the avatar outfit editor: the user browses clothing suits, previews each one on a live 3D
 * character, buys suits with coins and saves the result. InitUI copies the incoming figure, reads
 * gender and suit group, and calls InitElements, which lays out the screen, wires the child views'
 * callbacks and requests the clothes list. OnShow reuses or builds the character, and
 * ClothClickCallback records each pick in _suitGroupId, _materialList, _changed and
 * _clothAlreadyHave. Saving happens in two steps: OnSaveButtonClick starts a capture camera clip,
 * and the PlayCaptureOver event then reaches StartCapture and SavePinchFigure with the captured
 * image paths. Animator events on AvatarPanelAnimEvent drive the collapse and expand of the scroll
 * area through the Open/CloseScrollArea callbacks.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class UI_AvatarEditBodyPanel : UIPanel
{
    #region Ctor

    public const string NAME = "UI_AvatarEditBodyPanel";

    #endregion

    #region UIComponent

    [SerializeField]
    public RectTransform TopGroup;

    [SerializeField]
    public Button TopCoinElement;
    [SerializeField]
    public Text TopCoinText;
    [SerializeField]
    public Button TopAddCoin;

    [SerializeField]
    public RectTransform BuyElement;

    [SerializeField]
    public Button ShowBuyInfoButton;
    [SerializeField]
    public Text CoinText;

    [SerializeField]
    public Button ClothSaveButton;

    [SerializeField]
    public RectTransform ScrollElement;

    [SerializeField]
    public Image ClothScrollBg;
    [SerializeField]
    public RectTransform ClothScrollContent;

    [SerializeField]
    public Image AvatarScrollBg;
    [SerializeField]
    public RectTransform CategoryContent;
    [SerializeField]
    public RectTransform AvatarScrollContent;

    [SerializeField]
    public RectTransform AvatarSliderScrollContent;

    [SerializeField]
    public RectTransform BuyInfoElement;
    [SerializeField]
    public Button BuyInfoBg;
    [SerializeField]
    public Image BuyInfoImage;
    [SerializeField]
    public Text BuyInfoName;
    [SerializeField]
    public Text BuyInfoPrice;
    [SerializeField]
    public Toggle BuyInfoToggle;
    [SerializeField]
    public Button BuyInfoBuyButton;

    [SerializeField]
    public RectTransform CoinTipElement;
    [SerializeField]
    public Button CoinTipBg;
    [SerializeField]
    public Text CoinTipTipText;
    [SerializeField]
    public Button CoinTipGetCoinButton;

    [SerializeField]
    public RectTransform AvatarRect;

    [SerializeField]
    public RectTransform NextButtonContaioner;

    [SerializeField]
    public RectTransform NewGuideTip;
    [SerializeField]
    public Button NewGuideNextButton;
    [SerializeField]
    public Text NewGuideTipText;

    [SerializeField]
    public Animator CloseOpenAnimator;

    #endregion

    #region UIData

    private UI_AvatarEditBodyPanelData mPrivateData;

    /// <summary>
    /// Lazily creates empty data on first read. The setter writes both the base class's mUIData and
    /// the local field, so both always refer to the same object.
    /// </summary>
    public UI_AvatarEditBodyPanelData mData
    {
        get
        {
            return mPrivateData ?? (mPrivateData = new UI_AvatarEditBodyPanelData());
        }
        set
        {
            mUIData = value;
            mPrivateData = value;
        }
    }

    #endregion

    #region UIMethod

    protected override void InitUI(IUIData uiData = null)
    {
        // The data is read from PanelInfo.UIData, not from the uiData argument. A missing value or
        // one of another type becomes a fresh default object.
        mData = PanelInfo.UIData as UI_AvatarEditBodyPanelData ?? new UI_AvatarEditBodyPanelData();
        
        // A JSON round trip builds a separate copy. The local save path can then change
        // _currentFigureVo's groupId and material list while mData.figureVo still holds the figure
        // that HasOperate and OnBackClick compare and restore against.
        _currentFigureVo = JsonMapper.ToObject<UserFigureVO>(JsonMapper.ToJson(mData.figureVo));

        _avatarResCtrl = new AvatarResService(true);
        
        _genderType = Singleton<BaseModel>.Instance.gender;
        // This starting value is what HasOperate compares against mData.figureVo.groupId.
        // ClothClickCallback overwrites it on every pick.
        _suitGroupId = Singleton<AvatarModelService>.Instance.SuitGroupId(mData.figureVo);

		// An Unknown gender from the model falls back to Girl so the clothes query always gets a
		// concrete gender.
		if (_genderType == GenderType.Unknown) {
			_genderType = GenderType.Girl;
 		}
        
        // While this flag is true, the panel runs the first-time creation flow. InitElements shows
        // the guide button instead of the save and coin UI, purchases are not offered, and
        // SavePinchFigure always takes the server-confirmed path.
        _newUserGuid = Singleton<BaseModel>.Instance.selfInfo.user.needGenFace;
        
        InitElements();

        ClothSaveButton.onClick.AddListener(OnSaveButtonClick);
        // This is the second half of saving: the capture clip started by OnSaveButtonClick ends
        // with this event, which carries the image paths. OnDestroy removes the listener.
        MsgMgr.AddListener(UIEventID.PlayCaptureOver, StartCapture);
    }

    protected override void OnResume(IUIData uiData = null)
    {
        base.OnResume(uiData);
        
        Avatar.AvCharacterCompany.Instance.ActiveShowStage(true);
    }

    private void OnDestroy()
    {
        // Resets ClothGroupAnimating as well, so that a close animation cut short by destruction
        // does not leave the shared flag set to true.
        _avatarResCtrl.DestroyService();

        if (_alert != null)
        {
            _alert.gameObject.DestroySelf();
            _alert = null;
        }
        
        Singleton<AvatarModelService>.Instance.ClothGroupAnimating = false;
        
        MsgMgr.RemoveListener(UIEventID.PlayCaptureOver, StartCapture);
    }

    private void InitElements()
    {
        _scrollView = ScrollElement.GetComponent<UI_AvatarScrollElement>();
        // When the scroll element carries two or more AvatarSwipeOnOffControl components, only the
        // first is destroyed. With two, one remains; with three, two remain.
        if (_scrollView.GetComponents<Avatar.AvatarSwipeOnOffControl>() != null && _scrollView.GetComponents<Avatar.AvatarSwipeOnOffControl>().Length > 1)
        {
            _scrollView.GetComponents<Avatar.AvatarSwipeOnOffControl>()[0].DestroySelf();
        }

        // OnOpenClick becomes the scroll view's open callback. The close button is wired to
        // OnCloseClick but starts hidden.
        _scrollView.Init(AvatarEditType.Cloth, OnOpenClick);
        _scrollView.CloseButton.onClick.AddListener(OnCloseClick);
        _scrollView.CloseButton.Hide();

        var height = (float) Screen.height;
        var width = (float) Screen.width;

        // Tall screens get a shorter scroll area. For 1080×1920 the ratio is about 1.778, which is
        // not above the threshold, so the top anchor is 0.36. For 1080×2340 the ratio is about
        // 2.17, so the top anchor is 0.3.
        if (height / width <= 1.7786666f)
        {
            _scrollView.rectTransform().anchorMax = new Vector2(1f, 0.36f);
        }
        else
        {
            _scrollView.rectTransform().anchorMax = new Vector2(1f, 0.3f);
        }

        // Every element below is pinned to the scroll area's top edge, so it follows the height
        // chosen above. Only the y anchors change and the x anchors are kept. With min and max y
        // equal, each element's height comes from its sizeDelta rather than from the anchors.
        TopGroup.rectTransform().anchorMin = new Vector2(0, _scrollView.rectTransform().anchorMax.y);

        var value = ClothSaveButton.rectTransform().anchorMin;
        ClothSaveButton.rectTransform().anchorMin =
            new Vector2(value.x, _scrollView.rectTransform().anchorMax.y);
        value = ClothSaveButton.rectTransform().anchorMax;
        ClothSaveButton.rectTransform().anchorMax =
            new Vector2(value.x, _scrollView.rectTransform().anchorMax.y);

        value = BuyElement.rectTransform().anchorMin;
        BuyElement.rectTransform().anchorMin =
            new Vector2(value.x, _scrollView.rectTransform().anchorMax.y);
        value = BuyElement.rectTransform().anchorMax;
        BuyElement.rectTransform().anchorMax =
            new Vector2(value.x, _scrollView.rectTransform().anchorMax.y);

        value = NewGuideNextButton.rectTransform().anchorMin;
        NewGuideNextButton.rectTransform().anchorMin =
            new Vector2(value.x, _scrollView.rectTransform().anchorMax.y);
        value = NewGuideNextButton.rectTransform().anchorMax;
        NewGuideNextButton.rectTransform().anchorMax =
            new Vector2(value.x, _scrollView.rectTransform().anchorMax.y);

        // The alert is built once here and shown by ShowSaveTipAlert. The discard action calls
        // OnBackClick(false), which skips the alert check so the prompt cannot reopen. The save
        // action runs the normal save flow. OnDestroy destroys the alert.
        _alert = UI_CommonAlert.Create("是否保存当前装扮？", "",
            "不保存", "保存", () => { OnBackClick(false); }, () => { OnSaveButtonClick(); }, false, true);

        _buyInfoView = BuyInfoElement.GetComponent<UI_AvatarBuyInfoElement>();
        _buyInfoView.Init();

        _showBuyInfoView = BuyElement.GetComponent<UI_AvatarBuyElement>();
        _showBuyInfoView.Init();

        _coinTipView = CoinTipElement.GetComponent<UI_AvatarCoinTipElement>();
        _coinTipView.Init();
        _coinTipView.gainCoinCallback = OnAddCoinClick;

        _topCoinView = TopCoinElement.GetComponent<UI_AvatarCoinElement>();
        _topCoinView.Init();

        _scrollView.materialSelectCallback = ClothClickCallback;
        _buyInfoView.buyCallback = BuyCallback;
        _topCoinView.gainCoinCallback = OnAddCoinClick;
        _coinTipView.gainCoinCallback = OnAddCoinClick;

        ShowBuyInfoButton.onClick.AddListener(OnShowBuyInfoButtonClick);
        NewGuideNextButton.onClick.AddListener(OnFaceNewNextButtonClick);

        // The first-time creation flow hides coins and saving and shows only the guide step.
        // Outside the hall the coin element is hidden in either mode by the check below.
        if (_newUserGuid)
        {
            TopCoinElement.Hide();
            ClothSaveButton.Hide();

            NewGuideNextButton.Show();
            NewGuideTip.Show();
        }
        else
        {
            TopCoinElement.Show();
            ClothSaveButton.Show();

            NewGuideNextButton.Hide();
            NewGuideTip.Hide();
        }

        if (!Singleton<HomeHallModel>.Instance.IsArriveHall)
        {
            TopCoinElement.Hide();
        }

        // Requests the clothes for the resolved gender, with the category and item from mData, and
        // passes UpdateMaterialGroup as the callback. BuyCallback issues the same request again
        // when refreshAfterBuy is set.
        _scrollView.GetClothes(_genderType, mData.itsCategoryId, mData.itsItemId, UpdateMaterialGroup);

        if (mData.fromSchema)
        {
            Avatar.AvCharacterCompany.Instance.AllLeave();
        }

        // These callbacks are invoked from animation events of the clips that OnCloseClick and
        // OnOpenClick start. Without an AvatarPanelAnimEvent child, the animator still plays but
        // none of the layout steps run.
        _actionControl = gameObject.GetComponentInChildren<AvatarPanelAnimEvent>();
        if (_actionControl)
        {
            _actionControl.OnCloseStartAction = CloseScrollAreaStartAction;
            _actionControl.OnSaveButtonCloseMoveAction = CloseScrollAreaSaveButtonMoveAction;
            _actionControl.OnCloseEndAction = CloseScrollAreaEndAction;

            _actionControl.OnSaveButtonOpenMoveAction = OpenScrollAreaSaveButtonMoveAction;
            _actionControl.OnHideClothGroupAction = OpenScrollAreaHideClothGroupAction;
            _actionControl.OnOpenEndAction = OpenScrollAreaEndAction;
        }
    }

    protected override void OnHide()
    {
        base.OnHide();

        // Hides the character area and turns off pinching; OnShow and CreateAvatarCharacter turn
        // them back on.
        ActiveAvatarRect(false);

        Avatar.AvCharacterCompany.Instance.DisablePinch();
    }

    protected override void OnShow()
    {
        UIAdapter.UpdateHeader(PanelCfg, OnBackBtnClick, OnMoreBtnClick, true);
        UIAdapter.AlignY2Head(TopCoinElement.rectTransform());

        Avatar.AvCharacterCompany.Instance.ActiveShowStage(true);

        // A missing userDetailInfo shows "0" coins instead of failing.
        _topCoinView.UpdateTopCoin(Singleton<BaseModel>.Instance.selfInfo.user.userDetailInfo?.coinNumView ?? "0");

        ActiveAvatarRect(true);

        // While reWear is set, CreateAvatarCharacter requests a fresh character instead of reusing
        // the old one. This callback then re-dresses it in mData.figureVo, the last saved figure.
        CreateAvatarCharacter(
            delegate(Avatar.AvatarCharacterControl ctrl)
            {
                //返回编辑页面形象
                if (mData.reWear)
                {
                    //穿戴改变前的形象
                    _avatarResCtrl.SetAllRes(mData.figureVo, null, null, true,
                        Avatar.AvatarLayer.PostProcessing);
                }
                
                Avatar.AvCharacterCompany.Instance.B2A();
            }
        );

        _scrollView.ShowRiseAnim();
    }

    private void ShowSaveTipAlert()
    {
        _alert.Dialog().Show();
    }

    protected override void OnBackBtnClick()
    {
        OnBackClick();
    }

    /// <summary>
    /// The prompt appears only for a changed, owned suit. A previewed suit that is not owned leaves
    /// without asking and is reverted by the restore branch below.
    /// </summary>
    private void OnBackClick(bool showAlert = true)
    {
        //检查相同分组是否更改
        if (showAlert && HasOperate() && _clothAlreadyHave)
        {
            ShowSaveTipAlert();
            return;
        }

        //播放退场动画
        Avatar.AvCharacterCompany.Instance.B2A();
        // Swiping is turned off and the animating flag cleared before leaving, so a close
        // animation in progress cannot leave them set.
        _scrollView.EnableSwipe(false);
        Singleton<AvatarModelService>.Instance.ClothGroupAnimating = false;

        // With no character there is nothing to restore, and the method ends here, before the down
        // animation and the page change.
        if (_avatarResCtrl.AvatarCharacter == null)
        {
            return;
        }

        // Puts the body and the hair accessory back, then dresses the character again in
        // mData.figureVo, the figure that was in place before the edits. Both branches of the
        // new-user check make the same call.
        if (HasOperate())
        {
            _avatarResCtrl.AvatarCharacter.RestoreBody(null);
            _avatarResCtrl.AvatarCharacter.RestoreAccessories(new List<Avatar.AvatarAccessoriesType>()
            {
                Avatar.AvatarAccessoriesType.Hair
            }, Avatar.AvatarLayer.PostProcessing);

            //设置原来的头发和身体部分
            CreateAvatarCharacter(
                delegate(Avatar.AvatarCharacterControl control)
                {
                    if (_newUserGuid)
                    {
                        _avatarResCtrl.SetCloth(mData.figureVo, null, false, false, Avatar.AvatarLayer.PostProcessing);
                    }
                    else
                    {
                        _avatarResCtrl.SetCloth(mData.figureVo, null, false, false, Avatar.AvatarLayer.PostProcessing);
                    }
                }
            );
        }
        else
        {
            _avatarResCtrl.SetCharacterCtrl(null);
        }

        // The page change waits for the down animation to finish, and the character area is hidden
        // just before it.
        _scrollView.ShowDownAnim(() =>
        {
            ActiveAvatarRect(false);

            UIAdapter.BackToPage(GetBackPageData(), true);
        });
    }

    /// <summary>
    /// Both conditions are needed. If the original groupId is 5 and the user picks 7, the result is
    /// true. If the user picks 7 and then 5 again, _changed is still true but the ids match, so the
    /// result is false and no prompt or restore happens.
    /// </summary>
    private bool HasOperate()
    {
        return _changed && (_suitGroupId != mData.figureVo.groupId);
    }

    /// <summary>
    /// The list, lock flag and message are not used here. If a controller was loaded by an earlier
    /// open or close, it is removed so the animator stops driving these transforms. The open-side
    /// steps then run directly to put the layout back in its expanded state. The next open or close
    /// reloads the controller.
    /// </summary>
    private void UpdateMaterialGroup(List<UI_AvatarClothItemData> list, bool hasLocked, string msg)
    {
        if (CloseOpenAnimator.runtimeAnimatorController)
        {
            CloseOpenAnimator.runtimeAnimatorController = null;
            OpenScrollAreaSaveButtonMoveAction();
            OpenScrollAreaHideClothGroupAction();
            OpenScrollAreaEndAction();
        }
    }

    //点击各个面板预览
    private void ClothClickCallback(UI_AvatarClothItemData selectData)
    {
        // By default the save button is shown. A suit the user does not own, outside the new-user
        // flow, swaps it for the buy element with its coin price.
        BuyElement.Hide();
        ClothSaveButton.Show();

        //如果衣服没有Buy
        if (!_newUserGuid && !selectData.materialGroupData.buyed)
        {
            BuyElement.Show();
            ClothSaveButton.Hide();
            _showBuyInfoView.UpdateCoinText(selectData.materialGroupData.coin.ToString());
        }

        // This records ownership for OnBackClick. An owned changed suit prompts before leaving; a
        // suit that is not owned is silently reverted.
        _clothAlreadyHave = selectData.materialGroupData.buyed;
        if (_newUserGuid)
        {
            ClothSaveButton.Hide();
        }

        _suitGroupId = selectData.materialGroupData.id;
        _changed = true;
        // The material list is rebuilt from scratch on each pick. When pathDict is empty, the list
        // stays empty and the character is not regenerated, though the group id and _changed are
        // still updated.
        _materialList.Clear();
        
        if (selectData.pathDict.Count != 0)
        {
            foreach (var materialData in selectData.materialGroupData.materialIds)
            {
                _materialList.Add(new FigureMaterial(materialData));
            }
            
            if (_avatarResCtrl != null && _avatarResCtrl.AvatarCharacter != null)
            {
                _avatarResCtrl.AvatarCharacter.GeneratePart(selectData.pathDict, null, true, true, Avatar.AvatarLayer.PostProcessing);
            }
        }

        Avatar.AvCharacterCompany.Instance.B2A();
    }

    protected override void RegisterUIEvent()
    {
    }

    protected override void OnUpdate()
    {
    }

    private void OnSaveButtonClick()
    {
        // Input stays blocked until the capture result is handled. StartCapture re-enables it when
        // the event has fewer than two params, the finish callback re-enables it on failure or
        // after an existing user's save, and otherwise the panel navigates away.
        canvasGroup.blocksRaycasts = false;
        Avatar.AvCharacterCompany.Instance.StartCaptureCameraAnimClip(null, true);
    }

    private void StartCapture(EventMessage evt)
    {
        Avatar.AvCharacterCompany.Instance.StopCaptureCameraAnimClip(null);

        var param = evt.Params;
        // param[0] is used as the full image path and param[1] as the half image path.
        if (param.Length >= 2)
        {
            SavePinchFigure(param[0].ToString(), param[1].ToString());
        }
        else
        {
            canvasGroup.blocksRaycasts = true;
        }
    }

    private void SavePinchFigure(string fullsavePath, string halfsavePath)
    {
        var gender = _genderType;

        // The share user id is cleared from the model once it has been read and found valid. The
        // local copy is still sent with this save.
        var inviterId = Singleton<BaseModel>.Instance.FetchShareUserId();
        if (Singleton<BaseModel>.Instance.IsValidShareUserId(inviterId))
        {
            Singleton<BaseModel>.Instance.ClearShareUserId();
        }

        var makeup = new List<long>();
        var materials = new List<long>();
        PrepareSendIds(makeup, materials);

        // A missing figure or empty extraParams becomes an empty string, so the save always gets a
        // non-null value.
        var extraParams = mData.figureVo?.extraParams;
        if (string.IsNullOrEmpty(extraParams))
        {
            extraParams = string.Empty;
        }

        // This line needs AvatarCharacter to exist. It serializes the current bone adjustments to
        // JSON for both save paths.
        var skeletonParams = JsonMapper.ToJson(_avatarResCtrl.AvatarCharacter.GetAdjustBoneParams());

        // Two save paths. The new-user flow and a save right after a purchase wait for the
        // server's figure before continuing. Any other save updates the local figure and sends the
        // upload later through UIAdapter.Delay, then leaves at once.
        if (_saveAfterBuy || _newUserGuid)
        {
            MessageBoxExtension.ShowAvatarLoading(this);
            Singleton<AvatarModelService>.Instance.Setting.OppositeBones = mData.oppositeBones;
            Singleton<AvatarModelService>.Instance.FinishPinchFigureWithBytes(fullsavePath, halfsavePath, gender, _suitGroupId,
                inviterId, makeup, mData.pinchFlag, materials, Singleton<AvatarModelService>.Instance.Setting.headFigureNum,
                Singleton<AvatarModelService>.Instance.Setting.SettingJson(), skeletonParams, extraParams,
                (vo, msg) =>
                {
                    MessageBoxExtension.HideAvatarLoading(this);
                    // On failure the server's message is shown if there is one and input is
                    // re-enabled. _changed and the selection stay as they were, so the user can
                    // try again.
                    if (vo == null)
                    {
                        if (!string.IsNullOrEmpty(msg)) MessageBoxExtension.ShowTip(msg);
                        canvasGroup.blocksRaycasts = true;
                        return;
                    }

                    _changed = false;

                    // If the returned figure has no material settings, it is filled from the
                    // current settings before SetupSetting uses it.
                    if (vo.materialSetting.IsNullOrEmpty())
                    {
                        vo.materialSetting = Singleton<AvatarModelService>.Instance.Setting.SettingJson();
                    }

                    Singleton<AvatarModelService>.Instance.SetupSetting(vo);
                    // Completes first-time creation: the user record gets the new figure,
                    // needGenFace and the local flag are cleared, and the start config is updated.
                    if (_newUserGuid)
                    {
                        MessageBoxExtension.ShowTip("创建形象成功");

                        Singleton<BaseModel>.Instance.selfInfo.user.figure = vo;
                        Singleton<BaseModel>.Instance.selfInfo.user.needGenFace = false;

                        _newUserGuid = false;

                        Singleton<UserModelCtrl>.Instance.UpdateStartConfig(Singleton<BaseModel>.Instance.selfInfo.user);

                        mData.figureVo = vo;

                        // Whether LoginSuccess reaches its callback or throws, the UI stack is
                        // disposed and the user lands on UI_AvatarInfoPanel with firstGuide set.
                        // The exception is only logged.
                        try
                        {
                            Singleton<UserModelCtrl>.Instance.LoginSuccess(x =>
                            {
                                UIAdapter.Dispose();
                                UIAdapter.JumpToPage("UI_AvatarInfoPanel", true, new UI_AvatarInfoPanelData
                                {
                                    userId = Singleton<BaseModel>.Instance.userId,
                                    firstGuide = true
                                });
                            });
                        }
                        catch (Exception e)
                        {
                            Debug.LogWarning("im登录异常--");
                            Debug.LogWarning(e.Message);
                        
                            UIAdapter.Dispose();
                            UIAdapter.JumpToPage("UI_AvatarInfoPanel", true, new UI_AvatarInfoPanelData
                            {
                                userId = Singleton<BaseModel>.Instance.userId,
                                firstGuide = true
                            });
                        }
                    }
                    else
                    {
                        Singleton<BaseModel>.Instance.selfInfo.user.figure = vo;
                        Singleton<UserModelCtrl>.Instance.UpdateStartConfig(Singleton<BaseModel>.Instance.selfInfo.user);
                        // An existing user stays on this panel after buy-and-save. The new figure
                        // becomes the baseline for HasOperate and restores, and _saveAfterBuy is
                        // cleared so the next save takes the local path again.
                        mData.figureVo = vo;
                        _saveAfterBuy = false;

                        canvasGroup.blocksRaycasts = true;
                    }

                    MonoSingleton<StatisticsManager>.Instance.Report(
                        new StatisticsModel(StatisticsConstant.STATISTICS_ACTION_CLICK,
                            StatisticsConstant.STATISTICS_TYPE_CLOTHGROUP, "materialSave",
                            vo.groupId.ToString(), _newUserGuid ? StatisticsConstant.STATISTICS_FROM_NEW_USER : StatisticsConstant.STATISTICS_FROM_USER_CENTER,
                            GetType().ToString()), false);

                    Singleton<AvatarFigureService>.Instance.NeedUpdate(Singleton<BaseModel>.Instance.userId);
                });
            return;
        }
        else
        {
            // Applies the pick to the JSON copy. The group id is set, RemoveGroupIdsInMaterialList
            // is called, and the selected group's materials are appended before UpdateFigure
            // receives the figure with the current settings and bone JSON.
            _currentFigureVo.groupId = _suitGroupId;
            _currentFigureVo.RemoveGroupIdsInMaterialList();
            _currentFigureVo.materialList.AddRange(_materialList);
            AvatarModelService.UpdateFigure(_currentFigureVo, Singleton<AvatarModelService>.Instance.Setting.SettingJson(), skeletonParams);

            // The upload is deferred through UIAdapter.Delay and receives mData.figureVo, while
            // the lambda captures the paths and lists built above.
            UIAdapter.Delay(1, () =>
            {
                AvatarModelService.SavePinchFigureWithBytes(fullsavePath, halfsavePath, gender,
                    _suitGroupId,
                    inviterId, makeup, mData.pinchFlag, materials, Singleton<AvatarModelService>.Instance.Setting.headFigureNum,
                    Singleton<AvatarModelService>.Instance.Setting.SettingJson(), skeletonParams,
                    extraParams, mData.figureVo);
            });
        }

        // _changed is cleared before leaving so HasOperate is false. OnBackClick then keeps the
        // new look instead of restoring the old one, and the false argument skips the save prompt.
        _changed = false;
        OnBackClick(false);

        MonoSingleton<StatisticsManager>.Instance.Report(
            new StatisticsModel(StatisticsConstant.STATISTICS_ACTION_CLICK,
                StatisticsConstant.STATISTICS_TYPE_CLOTHGROUP, "materialSave",
                _suitGroupId.ToString(), _newUserGuid ? StatisticsConstant.STATISTICS_FROM_NEW_USER : StatisticsConstant.STATISTICS_FROM_USER_CENTER,
                GetType().ToString()), false);

        Singleton<AvatarFigureService>.Instance.NeedUpdate(Singleton<BaseModel>.Instance.userId);
    }

    /// <summary>
    /// Fills the two caller-supplied lists from the live character, skipping ids of 0 or less and
    /// duplicates. When a suit group is selected, the materials are replaced by the hair id alone.
    /// For example, accessories hair 11 and glasses 12 with clothes 21 and 22 give [11, 12, 21, 22]
    /// when _suitGroupId is 0, but [11] when it is 5.
    /// </summary>
    private void PrepareSendIds(List<long> makeup, List<long> materials)
    {
        var accs = _avatarResCtrl.AvatarCharacter.GetAccessoriesList();
        var clothes = _avatarResCtrl.AvatarCharacter.GetClothesList();
        foreach (var v in _avatarResCtrl.AvatarCharacter.GetHeadMakeupList())
        {
            var faceId = v.Value;
            if (faceId > 0 && !makeup.Contains(faceId))
            {
                makeup.Add(faceId);
            }
        }

        var hairId = 0L;
        foreach (var acc in accs)
        {
            var accId = acc.Id;
            if (accId > 0 && !materials.Contains(accId))
            {
                materials.Add(accId);
            }

            if (acc.AvatarAccessoriesType == Avatar.AvatarAccessoriesType.Hair)
            {
                // The hair id is taken even when it is not positive. If several accessories are
                // typed Hair, the last one wins.
                hairId = accId;
            }
        }

        foreach (var cloth in clothes)
        {
            var materialId = cloth.Id;
            if (materialId > 0 && !materials.Contains(materialId))
            {
                materials.Add(materialId);
            }
        }

        if (_suitGroupId != 0)
        {
            materials.Clear();

            if (hairId != 0)
            {
                materials.Add(hairId);
            }
        }
    }

    /// <summary>
    /// Reuses the existing character unless reWear is set. Otherwise it sets up an Avatar stage on
    /// AvatarRect with the model's require data and gender. When that character arrives, its
    /// control is stored in _avatarResCtrl before pinching is enabled and createdDelegate runs. The
    /// delegate therefore always receives an active character with pinch enabled.
    /// </summary>
    private void CreateAvatarCharacter(Action<Avatar.AvatarCharacterControl> createdDelegate = null)
    {
        //如果对象已存在
        if (_avatarResCtrl.AvatarCharacter != null && !mData.reWear)
        {
            if (!_avatarResCtrl.AvatarCharacter.gameObject.activeSelf)
            {
                _avatarResCtrl.AvatarCharacter.gameObject.SetActive(true);
            }

            Avatar.AvCharacterCompany.Instance.EnablePinch();
            if (createdDelegate != null) createdDelegate(_avatarResCtrl.AvatarCharacter);
            return;
        }

        var requireData = Singleton<BaseModel>.Instance.AvatarRequireData;
        Avatar.AvCharacterCompany.Instance.SetStage(Avatar.StageType.Avatar, AvatarRect, true,0, requireData.Gender).
            Service(true, requireData, delegate(Avatar.AvatarCharacterControl control)
            {
                if (!control.gameObject.activeSelf)
                {
                    control.gameObject.SetActive(true);
                }

                _avatarResCtrl.SetCharacterCtrl(control);
                Avatar.AvCharacterCompany.Instance.EnablePinch();
                if (createdDelegate != null) createdDelegate(control);
            }, true);
    }

    private void ActiveAvatarRect(bool active = true)
    {
        // The comparison skips SetActive when the state already matches.
        if (AvatarRect.gameObject.activeSelf != active)
        {
            AvatarRect.gameObject.SetActive(active);
        }
    }

    private void OnFaceNewNextButtonClick()
    {
        // The guide's next button records its own click statistic and then runs the same
        // capture-and-save flow as the save button.
        MonoSingleton<StatisticsManager>.Instance.Report(
            new StatisticsModel(StatisticsConstant.STATISTICS_ACTION_CLICK, "clothesFigure", "",
                Singleton<BaseModel>.Instance.userId.ToString(), "", GetType().ToString()), true);
        
        OnSaveButtonClick();
    }

    private void OnShowBuyInfoButtonClick()
    {
        var currentClothItem = _scrollView.GetSelectClothItem();
        // A missing userDetailInfo counts as 0 coins. For example, a suit costing 120 with 100
        // coins opens the coin tip inside the hall and shows a toast elsewhere; with 150 coins the
        // purchase dialog opens.
        if (currentClothItem.GetData().materialGroupData.coin > (Singleton<BaseModel>.Instance.selfInfo.user.userDetailInfo?.coinNum ?? 0))
        {
            if (Singleton<HomeHallModel>.Instance.IsArriveHall)
            {
                CoinTipElement.Show();
            }
            else
            {
                MessageBoxExtension.ShowTip("金币不足");
            }
        }
        else
        {
            _buyInfoView.updateInfo(currentClothItem.GetData());
            BuyInfoElement.Show();
        }
    }

    private void BuyCallback(UI_AvatarClothItemData buydData, bool wear)
    {
        MessageBoxExtension.ShowWaiting(this);

		Singleton<AvatarModelService>.Instance.PurchaseMaterialGroup(buydData.materialGroupData, (success,msg) =>
        {
            // This is Unity's destroyed-object check: if the panel was destroyed while the request
            // was pending, nothing is touched.
            if (!this)
            {
                return;
            }
            
            MessageBoxExtension.HideWaiting(this);
            MessageBoxExtension.ShowTip(msg);
            
            if (success)
            {
                // User data is fetched again after a successful purchase so the coin display
                // reflects the server. A null model leaves the old coin text in place.
                Singleton<UserModelCtrl>.Instance.FetchUserData(model =>
                {
                    if (this == null)
                    {
                        return;
                    }

                    if (model != null)
                    {
                        _topCoinView.UpdateTopCoin(model.coinNumView);
                    }
                    
                    BuyInfoElement.Hide();
                    BuyElement.Hide();
                    ClothSaveButton.Show();

                    // The item is marked as owned locally, both in the selected item and in the
                    // cloth group data, so the buy UI does not come back for it.
                    buydData.materialGroupData.buyed = true;
                    _clothAlreadyHave = true;
                    _scrollView.GetSelectClothItem().UpdateData(buydData);
                    _scrollView.SetupClothGroupData();

                    //没买的自动穿戴
                    if (wear)
                    {
                        _saveAfterBuy = true;
                        OnSaveButtonClick();
                        if (mData.refreshAfterBuy)
                        {
                            mData.refreshAfterBuy = false;
                            _scrollView.GetClothes(_genderType, mData.itsCategoryId, mData.itsItemId, UpdateMaterialGroup);
                        }
                    }
                });
            }
        });
    }

    private void OnAddCoinClick()
    {
        CoinTipElement.Hide();
        // Hides the coin tip and sets reWear, so the next OnShow builds a new character and
        // dresses it in mData.figureVo.
        mData.reWear = true;
    }

    private void OnCloseClick()
    {
        // The controller is loaded on first use and again after UpdateMaterialGroup clears it. The
        // close and open flags are set opposite to each other and the animator is enabled. Its
        // clips then call the Close callbacks through AvatarPanelAnimEvent.
        if (CloseOpenAnimator.runtimeAnimatorController == null)
        {
            CloseOpenAnimator.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("FX/Anim/fx_controller_UI_AvatarEditBodyPanelTest");
        }

        CloseOpenAnimator.SetBool("close", true);
        CloseOpenAnimator.SetBool("open", false);
        CloseOpenAnimator.enabled = true;
    }

    private void OnOpenClick()
    {
        // Same lazy load as OnCloseClick, with the flags reversed so the open clip plays and calls
        // the Open callbacks.
        if (CloseOpenAnimator.runtimeAnimatorController == null)
        {
            CloseOpenAnimator.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("FX/Anim/fx_controller_UI_AvatarEditBodyPanelTest");
        }

        CloseOpenAnimator.SetBool("close", false);
        CloseOpenAnimator.SetBool("open", true);
        CloseOpenAnimator.enabled = true;
    }

    private void OpenScrollAreaSaveButtonMoveAction()
    {
        // The tweens move up by 300 from wherever the elements are now, undoing the 300 drop in
        // CloseScrollAreaSaveButtonMoveAction. Only the guide button moves in the new-user flow.
        if (!_newUserGuid)
        {
            ClothSaveButton.transform.DOLocalMoveY(ClothSaveButton.transform.localPosition.y + 300, 0.6f).SetEase(Ease.OutCubic);
            BuyElement.transform.DOLocalMoveY(BuyElement.transform.localPosition.y + 300, 0.6f).SetEase(Ease.OutCubic);
        }
        else
        {
            NewGuideNextButton.transform.DOLocalMoveY(NewGuideNextButton.transform.localPosition.y + 300, 0.6f).SetEase(Ease.OutCubic);
        }
    }

    private void OpenScrollAreaHideClothGroupAction()
    {
        ScrollElement.Show();
        _scrollView.ClothGroup.Hide();
        // The cloth group is hidden and sent behind its siblings while the item scroll becomes
        // usable again.
        _scrollView.ClothGroup.SetAsFirstSibling();

        if (_scrollView.LockImage.gameObject.activeSelf)
        {
            // A temporary CanvasGroup fades the lock image back in from the alpha left by the
            // close fade. It is destroyed when the fade completes, so it does not stay on the
            // object.
            var gGroup = _scrollView.LockImage.GetComponent<CanvasGroup>();
            if (gGroup == null)
            {
                gGroup = _scrollView.LockImage.gameObject.AddComponent<CanvasGroup>();
            }
            gGroup.DOFade(1, 0.37f).OnComplete(() => gGroup.DestroySelf());
        }

        if (_newUserGuid)
        {
            var gGroup = NewGuideTip.GetComponent<CanvasGroup>();
            if (gGroup == null)
            {
                gGroup = NewGuideTip.gameObject.AddComponent<CanvasGroup>();
            }
            gGroup.DOFade(1, 0.43f).OnComplete(() => gGroup.DestroySelf());
        }

        _scrollView.HideItemNotUnderAnimControl(false);
    }

    private void OpenScrollAreaEndAction()
    {
        // Ends the expand: swiping is turned off and the shared animating flag released.
        _scrollView.EnableSwipe(false);
        Singleton<AvatarModelService>.Instance.ClothGroupAnimating = false;
    }

    private void CloseScrollAreaStartAction()
    {
        // Sets the shared animating flag for the length of the collapse. OpenScrollAreaEndAction,
        // OnBackClick and OnDestroy clear it.
        Singleton<AvatarModelService>.Instance.ClothGroupAnimating = true;
        _scrollView.ClothGroup.Show();
        // The cloth group is filled with current data before it appears, and kept at the back
        // until CloseScrollAreaEndAction brings it forward.
        _scrollView.SetupClothGroupData();
        _scrollView.ClothGroup.SetAsFirstSibling();

        if (_newUserGuid)
        {
            var gGroup = NewGuideTip.GetComponent<CanvasGroup>();
            if (gGroup == null)
            {
                gGroup = NewGuideTip.gameObject.AddComponent<CanvasGroup>();
            }
            // This CanvasGroup is kept, so the tip stays at alpha 0 until the open fade restores
            // it and removes the group.
            gGroup.DOFade(0, 0.67f);
        }

        if (_scrollView.LockImage.gameObject.activeSelf)
        {
            var gGroup = _scrollView.LockImage.GetComponent<CanvasGroup>();
            if (gGroup == null)
            {
                gGroup = _scrollView.LockImage.gameObject.AddComponent<CanvasGroup>();
            }
            gGroup.DOFade(0, 0.37f);
        }
    }

    private void CloseScrollAreaSaveButtonMoveAction()
    {
        if (!_newUserGuid)
        {
            // Drops the buttons by 300 local units over half a second while the scroll area
            // collapses; the open action reverses the same distance.
            ClothSaveButton.transform.DOLocalMoveY(ClothSaveButton.transform.localPosition.y - 300, 0.5f).SetEase(Ease.OutCirc);
            BuyElement.transform.DOLocalMoveY(BuyElement.transform.localPosition.y - 300, 0.5f).SetEase(Ease.OutCirc);
        }
        else
        {
            NewGuideNextButton.transform.DOLocalMoveY(NewGuideNextButton.transform.localPosition.y - 300, 0.5f).SetEase(Ease.OutCirc);
        }

        _scrollView.HideItemNotUnderAnimControl(true);
    }

    private void CloseScrollAreaEndAction()
    {
        // Swiping on the collapsed cloth group is enabled, and the group is moved to last sibling
        // so it draws above the item list.
        _scrollView.EnableSwipe(true);
        _scrollView.ClothGroup.Show();
        _scrollView.ClothGroup.SetAsLastSibling();
    }

    /// <summary>
    /// Drops the serialized references for the base class's teardown.
    /// </summary>
    protected override void ClearUIComponents()
    {
        TopGroup = null;

        TopCoinElement = null;
        TopCoinText = null;
        TopAddCoin = null;

        BuyElement = null;
        ShowBuyInfoButton = null;
        NextButtonContaioner = null;
        CoinText = null;

        ClothSaveButton = null;

        ScrollElement = null;

        ClothScrollBg = null;
        ClothScrollContent = null;

        AvatarScrollBg = null;
        CategoryContent = null;
        AvatarScrollContent = null;
        AvatarSliderScrollContent = null;

        BuyInfoElement = null;
        BuyInfoBg = null;
        BuyInfoImage = null;
        BuyInfoName = null;
        BuyInfoPrice = null;
        BuyInfoToggle = null;
        BuyInfoBuyButton = null;

        CoinTipElement = null;
        CoinTipBg = null;
        CoinTipTipText = null;
        CoinTipGetCoinButton = null;

        NewGuideNextButton = null;
    }

    #endregion
    
    #region Data

    private UI_AvatarBuyInfoElement _buyInfoView;
    private UI_AvatarBuyElement _showBuyInfoView;
    private UI_AvatarCoinTipElement _coinTipView;
    private UI_AvatarCoinElement _topCoinView;
    private UI_AvatarScrollElement _scrollView;
    private UI_CommonAlert _alert;
    /// <summary>
    /// The suit group currently selected; a non-zero value makes PrepareSendIds send only the hair
    /// material.
    /// </summary>
    private long _suitGroupId;
    private GenderType _genderType;
    /// <summary>
    /// Set by any pick and cleared after a save is accepted; HasOperate needs it together with a
    /// different group id.
    /// </summary>
    private bool _changed;
    private AvatarResService _avatarResCtrl;
    /// <summary>
    /// A private copy of the incoming figure, changed only by the local save path.
    /// </summary>
    private UserFigureVO _currentFigureVo;
    private bool _newUserGuid;
    /// <summary>
    /// Ownership of the last picked suit; decides whether leaving prompts to save.
    /// </summary>
    private bool _clothAlreadyHave;
    /// <summary>
    /// Set by a buy-and-wear so the next save waits for the server's figure; cleared after that
    /// save succeeds.
    /// </summary>
    private bool _saveAfterBuy;
    private AvatarPanelAnimEvent _actionControl;
    
    /// <summary>
    /// The selected group's materials, rebuilt on each pick and appended to _currentFigureVo by the
    /// local save path.
    /// </summary>
    private List<FigureMaterial> _materialList = new List<FigureMaterial>();

    #endregion
}
