/*
 * Edits a user's 3D avatar face. Face item, color, alpha and bone changes from the scroll element
 * are applied to the live character and to a working figure copy. After each change, the pinch
 * setting's serialized JSON is written back into that copy's materialSetting. Each edit pushes an
 * original/current pair into the scroll view's history, and revoke pops those pairs to reapply the
 * earlier state. Reset rebuilds from the re-photo figure when there is one, otherwise from the
 * original figure. Save starts a capture animation, and the PlayCaptureOver message then drives
 * the upload. A 2D-to-3D animation element can swap in a new figure produced from a re-taken
 * photo.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Avatar;
using System.Collections.Generic;
using LitJson;
using Avatar.DownloadPlugin;
using Avatar.Model;

using Debug = UnityEngine.Debug;

/// <summary>
/// Panel lifecycle: InitUI builds state and the character, OnShow enables pinch and subscribes to
/// capture completion, OnHide unsubscribes, and OnClose tears down the resource service and clears
/// the static AvatarHelper.EditFacePanel reference.
/// </summary>
public class UI_AvatarEditFacePanel : UIPanel
{
	/// <summary>
	/// Name string for this panel, following the NAME constants other panels pass to
	/// UIAdapter.JumpToPage.
	/// </summary>
	public const string NAME = "UI_AvatarEditFacePanel";

	#region UI变量声明 ------------------------------------

    [SerializeField] public RectTransform TopGroup;
    [SerializeField] public Button FaceResetButton;
    [SerializeField] public Button FaceRevokeButton;
    [SerializeField] public Button FaceRePhotoButton;
    [SerializeField] public Button FaceSaveButton;
    [SerializeField] public RectTransform FaceSaveButtonContainer;
    [SerializeField] public Button NewGuideNextButton;
	[SerializeField] public RectTransform NextButtonContainer;
    [SerializeField] public RectTransform ScrollElement;
    [SerializeField] public Image ClothScrollBg;
    [SerializeField] public RectTransform ClothScrollContent;
    [SerializeField] public Image AvatarScrollBg;
    [SerializeField] public RectTransform CategoryContent;
    [SerializeField] public RectTransform AvatarScrollContent;
    [SerializeField] public RectTransform AvatarSliderScrollContent;
	[SerializeField] public RectTransform AvatarRect;
	[SerializeField] public GameObject modal;

    /// <summary>
    /// Backing store for mData; the getter creates an empty data object on first read, so mData is
    /// non-null when read.
    /// </summary>
    private UI_AvatarEditFacePanelData mPrivateData = null;
    public UI_AvatarEditFacePanelData mData
    {
        get
        {
            return mPrivateData ?? (mPrivateData = new UI_AvatarEditFacePanelData());
        }

        // The setter also writes mUIData, keeping the base class's data reference and this typed
        // copy in step; assigning null here makes the next getter read create fresh empty data.
        set
        {
            mUIData = value;
            mPrivateData = value;
        }
    }
    #endregion

    #region 私有变量
    private UI_AvatarScrollElement _scrollView;
    /// <summary>
    /// Set false while the photo panel is opened for a re-take and back to true in OnResume; while
    /// false, a back request made during an Escape key press is ignored.
    /// </summary>
    private bool _canEscape = true;

	private AvatarPinchSetting _setting;

	/// <summary>
	/// Suit group of the figure being edited; PrepareSendIds sets it to 0 when the chosen materials
	/// break the original group, and that value is what SavePinchFigure uploads.
	/// </summary>
	private long _suitGroupId;

    /// <summary>
    /// Raised only for the duration of the ChangeResetButtonStatus call inside the category and
    /// switch callbacks.
    /// </summary>
    private bool _categoryChanged = false;
    /// <summary>
    /// The slider, color and face flags feed HasOperate together with the scroll view's CanRevoke;
    /// ResetHistory clears all three.
    /// </summary>
    private bool _sliderChanged = false;
    private bool _colorChanged = false;
    private GenderType _genderType;
    private AvatarResService _avatarResCtrl;
    /// <summary>
    /// Copied from the user's needGenFace flag; selects the Next button over the Save button and
    /// changes where back navigation goes.
    /// </summary>
    private bool _newUserGuid = false;
    private UI_CommonAlert _saveAlert;
    private UI_Avatar2D3DTransAnimElement _animElement;
    private bool _faceChanged = false;
    /// <summary>
    /// Working figure that every edit mutates and that is uploaded on save; _originalFigure is an
    /// independent snapshot taken at init, and _rePhotoFigure, when set, takes precedence over it
    /// as the reset and cancel reference.
    /// </summary>
    private UserFigureVO _currentFigureVo;
    private UserFigureVO _rePhotoFigure;
    private UserFigureVO _originalFigure;
    private List<AvatarRecommendHeadFigure> _rePhotoRecommendFigures;
    /// <summary>
    /// True while the 2D-to-3D animation runs; set false when the bottom bar returns, the animation
    /// fails, or the panel backs out.
    /// </summary>
    private bool _animating = false;
    /// <summary>
    /// Guards against adding the PlayCaptureOver listener twice across repeated OnShow calls.
    /// </summary>
    bool _addListener = false;
    /// <summary>
    /// Set when a re-photo result arrives and cleared by any edit or by save; if still set when
    /// backing out, navigation goes to the photo panel instead of the previous page.
    /// </summary>
    private bool _hasClickRePhoto = false;
    private bool _newUserFirstGetFigure = false;
    /// <summary>
    /// Set after a re-photo or a reset onto a re-photo figure, so the freshly computed opposite
    /// bones are written into the setting on save.
    /// </summary>
    private bool _needSaveOppositeBone = false;
    private Dictionary<string, List<double>> _oppositeBones;
    /// <summary>
    /// Last applied state of the reset/revoke buttons, compared in ChangeResetButtonStatus so the
    /// toggle animation plays on changes.
    /// </summary>
    private bool _revokeButtonEnable = false;

    #endregion

    #region 系统函数
    protected override void InitUI(IUIData uiData = null)
	{
        // Launch data comes from PanelInfo.UIData; if that is missing or of another type, an empty
        // data object is used.
        mData = PanelInfo.UIData as UI_AvatarEditFacePanelData ?? new UI_AvatarEditFacePanelData();

		AvatarHelper.EditFacePanel = this;
        _avatarResCtrl = new AvatarResService(true);
        _genderType = BaseModel.Instance.gender;

        // Launch data's figure wins; the model's current figure is the fallback.
        UserFigureVO mFigureVo = mData.userFigureVo;
        if (mFigureVo == null)
        {
            mFigureVo = BaseModel.Instance.figure;
        }

        if (mFigureVo != null)
        {
            // The JSON round trip yields two separate deep copies, so editing _currentFigureVo
            // leaves both the model's figure and _originalFigure untouched.
            _currentFigureVo = JsonMapper.ToObject<UserFigureVO>(JsonMapper.ToJson(mFigureVo));
            _originalFigure = JsonMapper.ToObject<UserFigureVO>(JsonMapper.ToJson(mFigureVo));
        }

        // The pinch setting is built from the working figure before the gender fallback and before
        // any UI exists, because InitElements and later callbacks read _setting.
        AvatarModelService.Instance.SetupSetting(_currentFigureVo);
        _setting = AvatarModelService.Instance.Setting;
        _suitGroupId = AvatarModelService.Instance.SuitGroupId(_currentFigureVo);

        // An Unknown gender is treated as Girl for the rest of the panel, including the value sent
        // on save.
        if (_genderType == GenderType.Unknown)
        {
            _genderType = GenderType.Girl;
        }
        _newUserGuid = BaseModel.Instance.selfInfo.user.needGenFace;
        modal.SetActive(false);
        // Offsets the avatar rect for tall screens before the elements are built;
        // Show2D3DAnimation resets this offset while its animation plays.
        SetAvatarRectTop(true);
		InitElements();
		ChangeResetButtonStatus();
	}

	/// <summary>
	/// Initializes the scroll element and sizes it to the screen, then wires the scroll element's
	/// callbacks, the save alert and the buttons. It then either starts the 2D-to-3D animation or
	/// builds the character directly. Finally it requests the categories, preselecting the category
	/// and item given in the launch data.
	/// </summary>
	void InitElements()
    {
		_scrollView = ScrollElement.GetComponent<UI_AvatarScrollElement>();
		_scrollView.Init(AvatarEditType.Face, null);

        // Height/width ratio of the screen; 1920x1080 gives 1.778, which is at or below the
        // threshold and gets a 0.395 top anchor, while 2340x1080 gives 2.167 and gets 0.35, so
        // taller screens give the scroll area a smaller share.
        float ratio = 1.0f * Screen.height / Screen.width;

		float minScreenRatio = 1.7786666f;

		if (ratio <= minScreenRatio)
		{
			_scrollView.rectTransform().anchorMax = new Vector2(1f, 0.395f);
		}
		else
		{
			_scrollView.rectTransform().anchorMax = new Vector2(1f, 0.35f);
		}
		// The top group starts exactly where the scroll view ends, so the two never overlap
		// whichever anchor was chosen.
		TopGroup.rectTransform().anchorMin = new Vector2(0f, _scrollView.rectTransform().anchorMax.y);

		_scrollView.faceItemSelectCallback = FaceItemClickCallback;
		_scrollView.middleSliderItemValueChangedCallback = MiddleSliderItemValueChangedCallback;
		_scrollView.bottomSliderValueChangedCallback = BottomSliderItemValueChangedCallback;
		_scrollView.BottomSliderPointerUpCallback = BottomSliderPointerUpCallback;
		_scrollView.MiddleSliderPointerUpCallback = MiddleSliderPointerUpCallback;
		_scrollView.categorySelectCallback = CategoryItemClickCallback;
		_scrollView.colorItemSelectCallback = ColorItemClickCallback;
		_scrollView.switchCallback = SwitchButtonClickCallback;

        // The cancel callback does nothing, so the user stays on the panel; confirm calls
        // OnBackClick(false) to leave without asking again and discard the edits.
        _saveAlert = UI_CommonAlert.Create("当前装扮还没有保存，确定要返回吗？", "", "取消", "确认",
            () => {

            }, () => {
                OnBackClick(false);
            }, false, true);

        FaceResetButton.onClick.AddListener(OnFaceResetButtonClick);
		FaceRevokeButton.onClick.AddListener(OnFaceRevokeButtonClick);
        FaceRePhotoButton.onClick.AddListener(OnFaceRePhotoButtonClick);
        NewGuideNextButton.onClick.AddListener(OnFaceNewNextButtonClick);
        FaceSaveButton.onClick.AddListener(OnSaveButtonClick);
        // New-user flow shows only the Next button that continues to the body panel; the normal
        // flow shows the Save container.
        if (_newUserGuid)
        {
            FaceSaveButtonContainer.Hide();
            NewGuideNextButton.Show();
        }else{
            FaceSaveButtonContainer.Show();
            NewGuideNextButton.Hide();
        }

        // When launched for the 2D-to-3D transition, character creation is handled by
        // Show2D3DAnimation instead of the direct path below.
        if (mData.animation2D3D)
        {
            Show2D3DAnimation(mData.timestamp, mData.filePath, mData.stPoint0, mData.stPoint32, true);
        }
        else
        {
            if (mData.fromSchema)
            {
                AvCharacterCompany.Instance.AllLeave();
            }

            ActiveAvatarRect(true);
            // Opposite bones come from the setting when it has any, otherwise they are computed
            // from the created character; with reDownload this choice is made only after SetAllRes
            // has reapplied every resource.
            CreatevatarCharacter(ctrl =>
            {
                if (mData.reDownload)
                {
                    _avatarResCtrl.SetAllRes(_currentFigureVo, null, ret =>
					{
						if (_setting.OppositeBones.Count == 0)
						{
							_oppositeBones = AvatarHelper.OppositeBones(ctrl);
						}
						else
						{
							_oppositeBones = _setting.OppositeBones;
						}
					}, true);
                }else{
					if (_setting.OppositeBones.Count == 0)
					{
						_oppositeBones = AvatarHelper.OppositeBones(ctrl);
					}
					else
					{
						_oppositeBones = _setting.OppositeBones;
					}
                }

                // Paired with B2A in OnClose.
                AvCharacterCompany.Instance.A2B();
            });
        }

        // Category and item ids are narrowed to int for the scroll view; the makeup flag selects
        // which list is shown first.
        _scrollView.GetCategorys((int)mData.itsCategoryId, (int)mData.itsItemId, mData.makeupFlag);
    }

    protected override void OnClose()
    {
		// Undoes the A2B done when the character was shown, before the resource service is
		// destroyed.
		AvCharacterCompany.Instance.B2A();
        AvatarHelper.EditFacePanel = null;
		_avatarResCtrl.DestroyService();
		AvCharacterCompany.Instance.DisablePinch();
        base.OnClose();
    }

    protected override void OnHide()
    {
		base.OnHide();
		// Pinch is disabled and the capture listener removed while hidden, so a capture finishing
		// elsewhere does not trigger a save here; OnShow restores both.
		AvCharacterCompany.Instance.DisablePinch();
		if (_addListener)
		{
			MsgMgr.RemoveListener(UIEventID.PlayCaptureOver, StartCapture);
			_addListener = false;
		}
    }

    protected override void OnResume(IUIData uiData = null)
    {
		base.OnResume(uiData);
		// Returning from the photo panel re-enables back handling that OnFaceRePhotoButtonClick
		// turned off.
		_canEscape = true;
		if (uiData != null)
        {
            // A non-matching data type becomes null here, and the mData getter then supplies fresh
            // empty data.
            mData = uiData as UI_AvatarEditFacePanelData;
        }
    }

    protected override void OnShow()
    {
		AvCharacterCompany.Instance.EnablePinch(AvatarPinchMoveControl.FACE_SCALE_LIMIT);
        // During the 2D-to-3D animation the header and rise animation are handled by the animation
        // callbacks instead.
        if (!mData.animation2D3D)
        {
            UIAdapter.UpdateHeader(PanelCfg, OnBackBtnClick);
            _scrollView.ShowRiseAnim();
        }
		if (!_addListener)
		{
			_addListener = true;
			MsgMgr.AddListener(UIEventID.PlayCaptureOver, StartCapture);
		}
        // Only re-enters A2B if a character already exists; a first show relies on the creation
        // callback in InitElements.
        if (_avatarResCtrl.AvatarCharacter != null)
        {
            AvCharacterCompany.Instance.A2B();
        }
		AvCharacterCompany.Instance.ActiveShowStage(true);
    }
    #endregion

    private void ShowSaveTipAlert()
    {
        _saveAlert.Dialog(1.0f).Show();
    }

    protected override void OnBackBtnClick()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            return;
        }
        OnBackClick();
    }

	/// <summary>
	/// Leaves the panel. An active 2D-to-3D element is closed first, and this returns early unless
	/// the user is in the new-user flow without a first figure. With showAlert and pending changes
	/// the confirm dialog is shown instead. Otherwise the character is rolled back to the original
	/// figure, the scroll view animates down, and navigation goes to the photo panel, the previous
	/// page, or the new-user photo step.
	/// </summary>
	void OnBackClick(bool showAlert = true, bool destory2D3D = true)
    {
		if (destory2D3D && _animElement != null)
		{
			_animElement.CloseElementWithFailCallBack();
            if (!_newUserGuid || _newUserFirstGetFigure)
            {
                return;
            }
		} 

        // Back is ignored while an Escape key press coincides with escape being disabled for a
        // re-take.
        if (Input.GetKeyDown(KeyCode.Escape) && !_canEscape)
        {
            return;
        }

        if (showAlert && HasOperate())
        {
            ShowSaveTipAlert();
        }
        else
        {
			AvCharacterCompany.Instance.DisablePinch();
			_animating = false;
            _animElement = null;
            // The cached head list is cleared on every exit path that reaches here, even when no
            // character exists.
            AvatarModelService.Instance.headListDict.Clear();
            if (_avatarResCtrl.AvatarCharacter == null)
            {
                return;
            }
            // Unsaved edits are discarded by reapplying head, accessories (keeping hair only if
            // the original had it), cloth and face from _originalFigure; with no edits the
            // character control is simply released.
            if (HasOperate())
            {
                _avatarResCtrl.AvatarCharacter.RestoreHead();
                _avatarResCtrl.AvatarCharacter.RestoreAccessories(_originalFigure.ContainsHair ? new List<AvatarAccessoriesType>() { AvatarAccessoriesType.Hair } : null);
                _avatarResCtrl.SetCloth(_originalFigure, null, false);
                _avatarResCtrl.SetFace(_originalFigure);
            }
            else
            {
                _avatarResCtrl.SetCharacterCtrl(null);
            }

            _scrollView.ShowDownAnim(() =>
            {
                // After a re-photo with no later edits, leaving goes back to photo selection with
                // directCloseEditFace set, instead of returning to the previous page.
                if (_hasClickRePhoto)
                {
                    _newUserFirstGetFigure = false;
                    UIAdapter.JumpToPage(UI_NewUserSelectPhotoPanel.NAME, false, new UI_NewUserSelectPhotoPanelData() { directCloseEditFace = true });
                    return;
                }
                ActiveAvatarRect(false);
                UIAdapter.BackToPage(GetBackPageData());
                // A new user who never received a generated figure is sent to the photo selection
                // step after the back navigation.
                if (_newUserGuid && !_newUserFirstGetFigure)
                {
                    UIAdapter.JumpToPage(UI_NewUserSelectPhotoPanel.NAME);
                }
            });
        }
    }

    private bool HasOperate()
    {
        // CanRevoke covers edits still in history; the flags also catch changes history does not
        // hold, such as the reset onto a re-photo figure, which sets _faceChanged after clearing
        // history.
        return _scrollView.CanRevoke || _sliderChanged || _faceChanged || _colorChanged;
    }

    /// <summary>
    /// Enables both reset and revoke when the scroll view can revoke, dimming them to 0.35 alpha
    /// otherwise; forceDisable dims them regardless. The forced path triggers the animation itself,
    /// and the change check below triggers it again when the state moved from enabled to disabled.
    /// </summary>
    private void ChangeResetButtonStatus(bool forceDisable = false)
    {
        var originalValue = _revokeButtonEnable;
        if (forceDisable)
        {
            _revokeButtonEnable = false;
            FaceResetButton.NorrovelEnable(false, 0.35f);
            FaceRevokeButton.NorrovelEnable(false, 0.35f);
            PlayResetButtonAnim(_revokeButtonEnable);
        }
        else
        {
            var canRevoke = _scrollView.CanRevoke;
            _revokeButtonEnable = canRevoke;
            FaceResetButton.NorrovelEnable(canRevoke, canRevoke ? 1f : 0.35f);
            FaceRevokeButton.NorrovelEnable(canRevoke, canRevoke ? 1f : 0.35f);
        }
        if (originalValue != _revokeButtonEnable)
        {
            PlayResetButtonAnim(_revokeButtonEnable);
        }
    }

    private void PlayResetButtonAnim(bool enable)
    {
        // Each button's parent Animator gets its controller loaded from Resources on first use;
        // both buttons use the same controller and are driven by the same enable bool.
        var animator1 = this.FaceResetButton.transform.parent.GetComponent<Animator>();
        if (animator1 != null)
        {
            if (animator1.runtimeAnimatorController == null)
            {
                animator1.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("FX/Anim/fx_controller_UI_AvatarEditFacePanel_TopGroup_FaceRestButton_1");
            }
            animator1.SetBool("enable", enable);
            animator1.enabled = true;
        }

        var animator2 = this.FaceRevokeButton.transform.parent.GetComponent<Animator>();
        if (animator2 != null)
        {
            if (animator2.runtimeAnimatorController == null)
            {
                animator2.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("FX/Anim/fx_controller_UI_AvatarEditFacePanel_TopGroup_FaceRestButton_1");
            }
            animator2.SetBool("enable", enable);
            animator2.enabled = true;
        }
    }

    private void SwitchButtonClickCallback(int makeupFlag)
    {
        _categoryChanged = true;
		// The category and switch callbacks only refresh the reset buttons; isNormalStatus is
		// computed from the selected category's item type.
		bool isNormalStatus = _scrollView.SelectCateData() == null ? true : _scrollView.SelectCateData().ItemType == AvatarItemType.Slider;
		ChangeResetButtonStatus();
		_categoryChanged = false;
    }

    private void CategoryItemClickCallback(UI_AvatarCategoryItemData selectData)
    {
        _categoryChanged = true;
		bool isNormalStatus = selectData == null ? true : selectData.ItemType == AvatarItemType.Slider;
		ChangeResetButtonStatus();
		_categoryChanged = false;
    }

    /// <summary>
    /// Records the change as an Item pair in the scroll view's history before applying it, so
    /// revoke can later restore orgData. The selection is also pushed onto the category's own
    /// useHistorys stack. Choosing a non-recommended item marks the recommended figure in the
    /// setting as modified.
    /// </summary>
    private void FaceItemClickCallback(UI_AvatarCategoryItemData categoryData, UI_AvatarFaceItemData selectData, UI_AvatarFaceItemData orgData, AvatarPart part)
    {
	    _faceChanged = true;

        _hasClickRePhoto = false;
		var orgOpData = new OperateHistoryData(OperateHistoryData.OpType.Item, part, orgData, categoryData);
		var curOpData = new OperateHistoryData(OperateHistoryData.OpType.Item, part, selectData, categoryData);
		_scrollView.AddOpHistoryData(orgOpData, curOpData);
        categoryData.useHistorys.Push(selectData);
        if(selectData != null && selectData.isRecommend == false){
            AvatarModelService.Instance.Setting.ModifyRecommendFigure();
        }
        FaceItemClick(categoryData, selectData);

        ChangeResetButtonStatus();
    }

    /// <summary>
    /// Applies a face item selection without touching history, so revoke can call it directly. A
    /// null selection clears the category. A cancel item restores the reference figure's item for
    /// that part. A normal item with a file replaces the part's entry and loads the file. A
    /// recommended item rebuilds the whole head from its figure data.
    /// </summary>
    private void FaceItemClick(UI_AvatarCategoryItemData categoryData, UI_AvatarFaceItemData selectData)
    {
        if (categoryData == null)
        {
            return;
        }

        if (selectData == null)
        {
            // Clearing the face-figure category rebuilds the setting from the working figure and
            // reapplies the whole head and hair instead of removing a single part.
            if (categoryData.NetData.keyType == AvatarPart.FaceFigure)
            {
                AvatarModelService.Instance.SetupSetting(_currentFigureVo);
                _setting = AvatarModelService.Instance.Setting;
                _setting.UIHeadFigureNum = _currentFigureVo.headFigureNum;
                _currentFigureVo.materialSetting = _setting.SettingJson();

                _avatarResCtrl.AvatarCharacter.RestoreHead();
                _avatarResCtrl.AvatarCharacter.RestoreAccessories(_currentFigureVo.ContainsHair ? new List<AvatarAccessoriesType>() { AvatarAccessoriesType.Hair } : null);
                _avatarResCtrl.SetFace(_currentFigureVo);
                _avatarResCtrl.SetHair(_currentFigureVo);
            }
            else
            {
                var part = categoryData.NetData.keyType;
                var belongPart = AvatarHelper.BelongPart(part);
                var key = categoryData.NetData.key;
                // Body parts live in materialList and head parts in makeup, so the removal helper
                // is chosen by the part's belong type.
                if (belongPart == AvartPartBelongType.Body)
                {
                    RemoveClothSelect(key);
                }
                else if (belongPart == AvartPartBelongType.Head)
                {
                    RemoveMakeupSelect(key);
                }

                // Eyebrows are regenerated from the working figure instead of being emptied; other
                // parts are generated with no file and id 0.
                if (part == AvatarPart.EyeBrow)
                {
                    _avatarResCtrl.SetEyeBrown(_currentFigureVo);
                }
                else
                {
                    AvatarHelper.GeneratePart(_avatarResCtrl.AvatarCharacter, part, null, 0);
                }
            }

            return;
        }

        if (selectData.isCancelItem)
        {
            var part = categoryData.NetData.keyType;
            var belongPart = AvatarHelper.BelongPart(part);
            var key = categoryData.NetData.key;
            if (belongPart == AvartPartBelongType.Body)
            {
                RemoveClothSelect(key);
            }
            else if (belongPart == AvartPartBelongType.Head)
            {
                RemoveMakeupSelect(key);
            }

            if (part == AvatarPart.EyeBrow)
            {
                _avatarResCtrl.SetEyeBrown(_currentFigureVo);
            }
            else
            {
                // The cancel item falls back to what the reference figure had for this part: the
                // re-photo figure when present, else the original.
                var orgFigureVo = _rePhotoFigure ?? _originalFigure;
                if (orgFigureVo != null)
                {
                    GenerateFromFigure(part, orgFigureVo, categoryData);
                }
            }
        }
        else if (!selectData.isRecommend){
            // A non-recommended item without a file path changes nothing, though A2B below still
            // runs.
            if (selectData.filePath.IsNotNullAndEmpty())
            {
                if (AvatarHelper.BelongPart(selectData.netData.keyType) == AvartPartBelongType.Body)
                {
                    // Removing the existing entry for the same key before adding keeps one entry
                    // per key in materialList (and in makeup below).
                    RemoveClothSelect(selectData.netData.key);
                    if (_currentFigureVo.materialList == null){
                        _currentFigureVo.materialList = new List<FigureMaterial>();
                    }
                    _currentFigureVo.materialList.Add(new FigureMaterial(selectData.netData));
                }
                else if (AvatarHelper.BelongPart(selectData.netData.keyType) == AvartPartBelongType.Head)
                {
                    RemoveMakeupSelect(selectData.netData.key);
                    if (_currentFigureVo.makeup == null){
                        _currentFigureVo.makeup = new List<FigureMakeup>();
                    }
                    _currentFigureVo.makeup.Add(new FigureMakeup(selectData.netData));
                }

                _setting.UpdateItemId(selectData.netData);
                _currentFigureVo.materialSetting = _setting.SettingJson();

                // Hair is recolored after its mesh is generated, using the category's currently
                // selected color, so a new hairstyle keeps the chosen color.
                AvatarHelper.GeneratePart(_avatarResCtrl.AvatarCharacter, selectData.netData.keyType,
                    selectData.filePath, selectData.netData.id, control =>
                    {
                        if (selectData.netData.keyType == AvatarPart.Hair)
                        {
                            if (categoryData.CurColorItemData?.hairMaterialPath != null)
                            {
                                AvatarHelper.SetColor(_avatarResCtrl.AvatarCharacter, AvatarPart.Hair, null, categoryData.CurColorItemData.hairMaterialPath);
                            }
                        }

                    });
            }
        }else{
            // The setting is rebuilt from the recommended figure's data, while its serialized JSON
            // is stored in the working figure.
            AvatarModelService.Instance.SetupSetting(selectData.recNetData);
            _setting = AvatarModelService.Instance.Setting;
            _setting.UIHeadFigureNum = selectData.recNetData.headFigureNum;
            _currentFigureVo.materialSetting = _setting.SettingJson();

            _avatarResCtrl.AvatarCharacter.RestoreHead();
            _avatarResCtrl.AvatarCharacter.RestoreAccessories(selectData.recNetData.ContainsHair ? new List<AvatarAccessoriesType>() { AvatarAccessoriesType.Hair } : null);
            _avatarResCtrl.SetFace(selectData.recNetData);
            _avatarResCtrl.SetHair(selectData.recNetData);
        }
        AvCharacterCompany.Instance.A2B();
    }

    /// <summary>
    /// Restores one part from a reference figure. It takes the first materialList (body) or makeup
    /// (head) entry whose key type matches the part. The entry's item id goes into the setting, its
    /// asset is downloaded, and the part is generated from the downloaded file. With no matching
    /// entry the part is generated empty. A failed download shows a tip and logs a warning, leaving
    /// the part as it was.
    /// </summary>
    private void GenerateFromFigure(AvatarPart part, UserFigureVO figureVo, UI_AvatarCategoryItemData categoryItemData)
    {
        if (AvatarHelper.BelongPart(part) == AvartPartBelongType.Body)
        {
            FigureMaterial material = null;
            // A missing materialList or makeup on the reference figure counts as holding no item.
            for (int i = 0; figureVo.materialList != null && i < figureVo.materialList.Count; i++)
            {
                if (figureVo.materialList[i].keyType == part)
                {//上次绑定了该物品
                    material = figureVo.materialList[i];
                    break;
                }
            }

            if (material != null)
            {
                _setting.UpdateItemId(material);
                _currentFigureVo.materialSetting = _setting.SettingJson();
                var url = material.downloadUrl;
                // The asset is identified by its update time, id string, url and key, tagged as
                // Dress for body items.
                AssetDownloadData assetDownloadData = new AssetDownloadData(material.lastUpdateTime, material.id.ToString(), url, material.key)
                {
                    AssetType = AssetType.Dress
                };
                AssetDownloadManager.Instance.DownDress(assetDownloadData, result =>
                {
                    if (result.DownloadState == ResDownloadState.Finished)
                    {
                        // Part generation happens only inside the download callback, so the part
                        // changes asynchronously after the setting has already been updated.
                        AvatarHelper.GeneratePart(_avatarResCtrl.AvatarCharacter, part, result.FullName, material.id,
                            control =>
                            {
                                if (part == AvatarPart.Hair)
                                {
                                    if (categoryItemData.CurColorItemData?.hairMaterialPath != null)
                                    {
                                        AvatarHelper.SetColor(_avatarResCtrl.AvatarCharacter, AvatarPart.Hair, null, categoryItemData.CurColorItemData.hairMaterialPath);
                                    }
                                }

                            });
                    }
                    else
                    {
                        MessageBoxExtension.ShowTip("啊哦好像有点问题", 30);
                        Debug.LogWarning("脸部素材下载失败");
                    }
                });
            }
            else
            {
                AvatarHelper.GeneratePart(_avatarResCtrl.AvatarCharacter, part, null, 0, control =>
                {
                    if (part == AvatarPart.Hair)
                    {
                        if (categoryItemData.CurColorItemData?.hairMaterialPath != null)
                        {
                            AvatarHelper.SetColor(_avatarResCtrl.AvatarCharacter, AvatarPart.Hair, null, categoryItemData.CurColorItemData.hairMaterialPath);
                        }
                    }
                });
            }
        }
        else if (AvatarHelper.BelongPart(part) == AvartPartBelongType.Head)
        {
            FigureMakeup makeup = null;
            for (int i = 0; figureVo.makeup != null && i < figureVo.makeup.Count; i++)
            {
                if (figureVo.makeup[i].keyType == part)
                {//上次绑定了该物品
                    makeup = figureVo.makeup[i];
                    break;
                }
            }

            if (makeup != null)
            {
                _setting.UpdateItemId(makeup);
                _currentFigureVo.materialSetting = _setting.SettingJson();
                // The etc file url is used when it is not empty, otherwise the texture url.
                var url = !string.IsNullOrEmpty(makeup.etcFileUrl) ? makeup.etcFileUrl : makeup.textureUrl;
                AssetDownloadData assetDownloadData = new AssetDownloadData(makeup.lastUpdateTime, makeup.id.ToString(), url, makeup.key)
                {
                    AssetType = AssetType.Texture
                };
                AssetDownloadManager.Instance.DownTexture(assetDownloadData, result =>
                {
                    if (result.DownloadState == ResDownloadState.Finished)
                    {
                        AvatarHelper.GeneratePart(_avatarResCtrl.AvatarCharacter, part, result.FullName, makeup.id, null);
                    }
                    else
                    {
                        MessageBoxExtension.ShowTip("啊哦好像有点问题", 30);
                        Debug.LogWarning("脸部素材下载失败");
                    }
                });
            }
            else
            {
                AvatarHelper.GeneratePart(_avatarResCtrl.AvatarCharacter, part, null, 0);
            }
        }
    }

    /// <summary>
    /// Runs on every slider value change. It moves the bone on the live character (passing the
    /// opposite-bone map) and updates the setting's bone value. Nothing is pushed to history here;
    /// MiddleSliderPointerUpCallback adds one entry when the drag ends, so a whole drag is one
    /// revoke step.
    /// </summary>
    private void MiddleSliderItemValueChangedCallback(float value, HeadSliderMaterialData selectData)
    {
        _sliderChanged = true;

        _hasClickRePhoto = false;
        ChangeResetButtonStatus();

        var key = selectData.keyType;
        AvatarHelper.AdjustFaceBone(_avatarResCtrl.AvatarCharacter, key, value, _oppositeBones);
        _setting.UpdateBone(selectData, value);
        _currentFigureVo.materialSetting = _setting.SettingJson();
    }

    /// <summary>
    /// Receives the slider's before/after snapshot on release and records it as a single history
    /// entry.
    /// </summary>
    private void MiddleSliderPointerUpCallback(SliderOperateHistoryData orgOpData, SliderOperateHistoryData curOpData)
    {
	    _scrollView.AddOpHistoryData(orgOpData, curOpData);
	    ChangeResetButtonStatus();
    }

    /// <summary>
    /// Live alpha change for the category's part; like the bone slider it stores history only on
    /// pointer up, and revoke reuses this method to reapply an older value.
    /// </summary>
    private void BottomSliderItemValueChangedCallback(float value, UI_AvatarCategoryItemData selectData)
    {
        _sliderChanged = true;

        _hasClickRePhoto = false;
        ChangeResetButtonStatus();

        // The alpha is stored against both the category and its current face item, if one is
        // selected.
        _setting.UpdateAlpha(selectData.NetData, selectData.CurFaceData?.netData, value);
        AvatarHelper.SetAlpha(_avatarResCtrl.AvatarCharacter, selectData.NetData.keyType, value);
        _currentFigureVo.materialSetting = _setting.SettingJson();
    } 

    private void BottomSliderPointerUpCallback(UI_AvatarCategoryItemData categoryData, float orgValue, float curValue, AvatarPart part)
    {
	    // Alpha history entries carry plain float values, which revoke casts back with (float).
	    var orgOpData = new OperateHistoryData(OperateHistoryData.OpType.Alpha, part, orgValue, categoryData);
	    var curOpData = new OperateHistoryData(OperateHistoryData.OpType.Alpha, part, curValue, categoryData);
	    _scrollView.AddOpHistoryData(orgOpData, curOpData);
	    ChangeResetButtonStatus();
    }

    /// <summary>
    /// Records a Color history pair and applies the color; ColorItemClick is split out so revoke
    /// can reapply a color without adding history.
    /// </summary>
    private void ColorItemClickCallback(UI_AvatarCategoryItemData categoryData, UI_AvatarColorItemData selectData, UI_AvatarColorItemData orgData, AvatarPart part)
    {
        _colorChanged = true;

        _hasClickRePhoto = false;
		var orgOpData = new OperateHistoryData(OperateHistoryData.OpType.Color, part, orgData, categoryData);
		var curOpData = new OperateHistoryData(OperateHistoryData.OpType.Color, part, selectData, categoryData);
		_scrollView.AddOpHistoryData(orgOpData, curOpData);
        ColorItemClick(categoryData, selectData);

        ChangeResetButtonStatus();
    }

    private void ColorItemClick(UI_AvatarCategoryItemData categoryData, UI_AvatarColorItemData selectData)
    {
        var part = categoryData.NetData.keyType;
        _setting.UpdateColor(categoryData.NetData, categoryData.CurFaceData?.netData, selectData.color);
        _currentFigureVo.materialSetting = _setting.SettingJson();

        // Hair color is applied through a material path, other parts through a texture.
        if (categoryData.NetData.keyType == AvatarPart.Hair)
        {
            AvatarHelper.SetColor(_avatarResCtrl.AvatarCharacter, part, null, selectData.hairMaterialPath);
        }
        else
        {
            AvatarHelper.SetColor(_avatarResCtrl.AvatarCharacter, part, selectData.texture);
        }
    }

    #region UI Events
    protected override void RegisterUIEvent()
    {
    }

    protected override void OnUpdate()
    {
    }

    public override void OnEscapeClick()
    {
    }

    /// <summary>
    /// Saving is two-step: this only plays the capture camera animation, and the upload continues
    /// in StartCapture when the PlayCaptureOver message arrives.
    /// </summary>
    private void OnSaveButtonClick()
    {
        _hasClickRePhoto = false;
        AvCharacterCompany.Instance.StartCaptureCameraAnimClip(null, true);
    }

    #endregion

    /// <summary>
    /// Expects the message's first two parameters to be the full and half capture paths; with
    /// fewer, the animation is stopped but nothing is saved.
    /// </summary>
    private void StartCapture(EventMessage evt)
    {
        //停止播放截图动画
        AvCharacterCompany.Instance.StopCaptureCameraAnimClip(null);
        var para = evt.Params;
        if (para.Length >= 2)
        {

            SavePinchFigure(para[0].ToString(), para[1].ToString());
        }
    }

    /// <summary>
    /// Uploads the edited figure. A valid share-user id is cleared after being read, so it is sent
    /// once. The item ids are gathered and the figure is updated locally. The upload is delayed by
    /// one second, and the panel then clears its change flags and leaves.
    /// </summary>
    private void SavePinchFigure(string fullsavePath, string halfsavePath)
    {
        var gender = _genderType;
        long inviterId = BaseModel.Instance.FetchShareUserId();
        if (BaseModel.Instance.IsValidShareUserId(inviterId))
        {
            BaseModel.Instance.ClearShareUserId();
        }

        Debug.Log("读取 SavePinchFigure shareUserId : " + inviterId);

        List<long> makeup = new List<long>();
        List<long> materials = new List<long>();
        PrepareSendIds(makeup, materials);

        string extraParams = _currentFigureVo != null ? _currentFigureVo.extraParams : null;
        if (extraParams == null || string.IsNullOrEmpty(extraParams))
        {
            extraParams = string.Empty;
        }

        string skeletonParams = JsonMapper.ToJson(_avatarResCtrl.AvatarCharacter.GetAdjustBoneParams());

        // The current opposite bones go into the setting after a re-photo or reset onto one, or
        // when the setting has none yet.
        if (_needSaveOppositeBone || _setting.OppositeBones.Count == 0)
        {
            _setting.OppositeBones = _oppositeBones;
        }

        AvatarModelService.UpdateFigure(_currentFigureVo, _setting.SettingJson(), skeletonParams);

        // The upload runs after a one-second delay; the panel has already closed by then, so the
        // lambda relies on the captured fields.
        UIAdapter.Delay(1.0f, () =>
        {
            AvatarModelService.SavePinchFigureWithBytes(fullsavePath, halfsavePath,
                gender, _suitGroupId, inviterId, makeup, mData.pinchFlag,
                materials, _setting.headFigureNum, _setting.SettingJson(), skeletonParams, extraParams, _originalFigure);
        });

        // With the flags cleared, OnBackClick(false) rolls the character back to _originalFigure
        // only if the scroll view still reports CanRevoke.
        ResetHistory();

        OnBackClick(false);

        Report(makeup, materials);
    }

    /// <summary>
    /// Joins all makeup ids then all material ids with commas for the statistics event; makeup
    /// [3,7] and materials [12] give "3,7,12", and two empty lists give "".
    /// </summary>
    void Report(List<long> makeup, List<long> materials)
    {

        string UseIDStr = "";
        foreach (long id in makeup)
        {
            if (UseIDStr == "")
            {
                UseIDStr = id.ToString();
            }
            else
            {
                UseIDStr = UseIDStr + "," + id.ToString();
            }
        }
        foreach (long id in materials)
        {
            if (UseIDStr == "")
            {
                UseIDStr = id.ToString();
            }
            else
            {
                UseIDStr = UseIDStr + "," + id.ToString();
            }
        }
        MonoSingleton<StatisticsManager>.Instance.Report(new StatisticsModel(StatisticsConstant.STATISTICS_ACTION_CLICK,
           StatisticsConstant.STATISTICS_TYPE_MAKEUP, "materialSave", UseIDStr, _newUserGuid ? StatisticsConstant.STATISTICS_FROM_NEW_USER : StatisticsConstant.STATISTICS_FROM_USER_CENTER, this.GetType().ToString()));

    }

    /// <summary>
    /// Collects ids for saving into the caller's lists. Makeup ids come from the head makeup list;
    /// material ids come from accessories, then clothes. Non-positive ids and duplicates are
    /// skipped.
    /// </summary>
    private void PrepareSendIds(List<long> makeup, List<long> materials)
    {
        var parts = _avatarResCtrl.AvatarCharacter.GetAccessoriesList();
        var bodyParts = _avatarResCtrl.AvatarCharacter.GetClothesList();

        var headMakeupList = _avatarResCtrl.AvatarCharacter.GetHeadMakeupList();
        foreach (var type in headMakeupList)
        {
            var id = type.Value;
            if (id > 0 && !makeup.Contains(id))
            {
                makeup.Add(id);
            }
        }

        foreach (var part in parts)
        {
            var id = part.Id;
            if (id > 0 && !materials.Contains(id))
            {
                materials.Add(id);
            }
        }

        foreach (var part in bodyParts)
        {
            var id = part.Id;
            if (id > 0 && !materials.Contains(id))
            {
                materials.Add(id);
            }
        }
		// If the chosen materials break the original suit group, the group id is dropped;
		// otherwise the group's own member ids are removed. With group ids [5,6] and materials
		// [5,6,9], only [9] remains to send with the group id.
		if (_originalFigure != null)
		{
			if (_originalFigure.BreakSuitGroup(materials))
			{
				_suitGroupId = 0;
			}
			else
			{
				if (_originalFigure.groupMaterialIdList != null)
				{
					foreach (var id in _originalFigure.groupMaterialIdList)
					{
						if (materials.Contains(id))
						{
							materials.Remove(id);
						}
					}
				}
			}
		}
    }

    /// <summary>
    /// Rebuilds the face from the reference figure (re-photo result if any, else original). It
    /// refreshes the scroll view's selection and setting, restores head, accessories, face and
    /// cloth, and then force-disables the reset buttons.
    /// </summary>
    private void OnFaceResetButtonClick()
    {
        _scrollView.ReSelectItem();

        var orgFigureVo = _rePhotoFigure ?? _originalFigure;
        // The working figure becomes a fresh deep copy, so later edits cannot alter the reference
        // figure itself.
        _currentFigureVo = JsonMapper.ToObject<UserFigureVO>(JsonMapper.ToJson(orgFigureVo));
        AvatarModelService.Instance.SetupSetting(orgFigureVo);
        _setting = AvatarModelService.Instance.Setting;
        _scrollView.UpdateOrgSelectId(_setting);

        _avatarResCtrl.AvatarCharacter.RestoreHead();
        _avatarResCtrl.AvatarCharacter.RestoreAccessories(orgFigureVo.ContainsHair ? new List<AvatarAccessoriesType>() { AvatarAccessoriesType.Hair } : null);

        // Resetting onto the original clears the change flags once the face is set. Resetting onto
        // a re-photo figure also sets _faceChanged afterwards, so HasOperate stays true and the
        // new face still counts as an unsaved change.
        if (_rePhotoFigure == null)
        {
            _needSaveOppositeBone = false;
            _avatarResCtrl.SetFace(orgFigureVo, ResetHistory);
        }
        else
        {
            _needSaveOppositeBone = true;
            _avatarResCtrl.SetFace(orgFigureVo, (suc) => {
                ResetHistory();
                _faceChanged = true; 
            });
        }
        _avatarResCtrl.SetCloth(orgFigureVo, null, true);

        ChangeResetButtonStatus(true);
        // The recommended list returns to the one received with the re-photo, or null when there
        // was none.
        _scrollView.RevokeRecommendList(_rePhotoFigure == null ? null : _rePhotoRecommendFigures);
    }

    /// <summary>
    /// Takes a bool so it can be passed directly as the SetFace completion callback.
    /// </summary>
    void ResetHistory(bool suc = true)
    {
        _sliderChanged = false;
	    _colorChanged = false; 
        _faceChanged = false;
	    _scrollView.ResetCategorySelectData();
    }

    /// <summary>
    /// Reuses an existing character and invokes the delegate synchronously. Otherwise it sets up
    /// the avatar stage on AvatarRect with the required gender and creates the character
    /// asynchronously. The new control is bound to the scroll view and the resource service before
    /// the delegate runs.
    /// </summary>
    private void CreatevatarCharacter(Action<AvatarCharacterControl> createdDelegate = null)
    {
        if (_avatarResCtrl.AvatarCharacter != null)
        {
			AvCharacterCompany.Instance.EnablePinch(AvatarPinchMoveControl.FACE_SCALE_LIMIT);
			createdDelegate(_avatarResCtrl.AvatarCharacter);
        }
        else
        {
            var requireData = BaseModel.Instance.AvatarRequireData;
            AvCharacterCompany.Instance.SetStage(StageType.Avatar, AvatarRect, true, 0, requireData.Gender).Service(true, requireData, control =>
            {
				_scrollView.Character = control;
                _avatarResCtrl.SetCharacterCtrl(control);
                AvCharacterCompany.Instance.EnablePinch(AvatarPinchMoveControl.FACE_SCALE_LIMIT);
                createdDelegate?.Invoke(control);
            },true);
        }
    }

    private void ActiveAvatarRect(bool active = true)
    {
		// Changes the active state only when it differs, and does nothing when AvatarRect is
		// missing.
		if (AvatarRect != null && AvatarRect.gameObject.activeSelf != active)
		{
			AvatarRect.gameObject.SetActive(active);
		}
    }

    /// <summary>
    /// Marks the key's item as -1 in the setting, re-serializes it, and removes the first
    /// materialList entry with that key.
    /// </summary>
    private void RemoveClothSelect(string key)
    {
        _setting.UpdateItemId(key, -1);
        _currentFigureVo.materialSetting = _setting.SettingJson();
        if (_currentFigureVo?.materialList != null)
        {
            FigureMaterial toDel = null;
            foreach (var material in _currentFigureVo.materialList)
            {
                if (material.key.Equals(key))
                {
                    toDel = material;
                    break;
                }
            }

            if (toDel != null)
            {
                _currentFigureVo.materialList.Remove(toDel);
            }
        }

    }

    /// <summary>
    /// Same as RemoveClothSelect but for the makeup list.
    /// </summary>
    private void RemoveMakeupSelect(string key)
    {
        _setting.UpdateItemId(key, -1);
        _currentFigureVo.materialSetting = _setting.SettingJson();
        if (_currentFigureVo?.makeup != null)
        {
            FigureMakeup toDel = null;
            foreach (var makeup in _currentFigureVo.makeup)
            {
                if (makeup.key.Equals(key))
                {
                    toDel = makeup;
                    break;
                }
            }

            if (toDel != null)
            {
                _currentFigureVo.makeup.Remove(toDel);
            }
        }
     }

    /// <summary>
    /// Undoes the latest history step. The first GetOpHistoryData call is treated as the current
    /// state and the second as the state before it, matching the pair order given to
    /// AddOpHistoryData. Each branch reapplies the earlier state through the non-recording helpers,
    /// updates the scroll view's selection or slider, and refreshes the reset buttons.
    /// </summary>
    private void OnFaceRevokeButtonClick()
    {
        if (!_scrollView.CanRevoke)
        {
            return;
        }

        UI_AvatarCategoryItemData categoryItemData = null;
        var opData = _scrollView.GetOpHistoryData();
        if (opData.Type == OperateHistoryData.OpType.Item)
        {
            var part = opData.PartKey;
            categoryItemData = opData.CategoryData;
            var curSelectData = opData.Data as UI_AvatarFaceItemData;
            UI_AvatarFaceItemData orgSelectData = null;

            var belongPart = AvatarHelper.BelongPart(part);
            // The part's current item is removed before the earlier one is reapplied, so the
            // figure holds no leftover entry.
            if (belongPart == AvartPartBelongType.Body)
            {
                RemoveClothSelect(AvatarPartKey.KeyString(part));
            }
            else if (belongPart == AvartPartBelongType.Head)
            {
                RemoveMakeupSelect(AvatarPartKey.KeyString(part));
            }

            orgSelectData = _scrollView.GetOpHistoryData().Data as UI_AvatarFaceItemData;
            // A null earlier item means the part had nothing chosen in this session, so the
            // reference figure's item is restored instead.
            if (orgSelectData == null)
            {
                var orgFigureVo = _rePhotoFigure ?? _originalFigure;
                if (orgFigureVo != null)
                {
                    GenerateFromFigure(part, orgFigureVo, categoryItemData);
                }
            }
            else
            {
                FaceItemClick(categoryItemData, orgSelectData);
            }

            _scrollView.UpdateHeadItemSelectWithData(curSelectData, false);
			_scrollView.UpdateHeadItemSelectWithData(orgSelectData, true);

            ChangeResetButtonStatus();

        }
        else if (opData.Type == OperateHistoryData.OpType.Color)
        {
            var part = opData.PartKey;
            categoryItemData = opData.CategoryData;
            var curSelectData = opData.Data as UI_AvatarColorItemData;
            UI_AvatarColorItemData orgSelectData = null;

            orgSelectData = _scrollView.GetOpHistoryData().Data as UI_AvatarColorItemData;
            ColorItemClick(categoryItemData, orgSelectData);
            _scrollView.UpdateColorItemSelectWithData(categoryItemData, curSelectData, false);
            _scrollView.UpdateColorItemSelectWithData(categoryItemData, orgSelectData, true);

            ChangeResetButtonStatus();
        }
        else if (opData.Type == OperateHistoryData.OpType.Alpha)
        {
            var part = opData.PartKey;
            categoryItemData = opData.CategoryData;
            var curValue = (float)opData.Data;
            float orgValue = (float)_scrollView.GetOpHistoryData().Data;
            // Reuses the live-change callback to apply the old alpha, which sets _sliderChanged
            // but adds no history.
            BottomSliderItemValueChangedCallback(orgValue, categoryItemData);
            _scrollView.UpdateAlphaSliderWithData(categoryItemData, orgValue);

            ChangeResetButtonStatus();
        }
        else if (opData.Type == OperateHistoryData.OpType.Bone)
        {
            categoryItemData = opData.CategoryData;
            // A bone history entry holds one or two slider records, and each is reapplied through
            // the live bone callback.
            var historyDatas = (_scrollView.GetOpHistoryData() as SliderOperateHistoryData).Data;
            var sliderRevokeData1 = historyDatas[0];
            var value1 = sliderRevokeData1.Value;
            var itemData1 = sliderRevokeData1.ItemData;
            var netData1 = sliderRevokeData1.NetData;
            MiddleSliderItemValueChangedCallback(value1, netData1);
            _scrollView.UpdateBoneSliderWithData(categoryItemData, itemData1, netData1, value1, false);
            if (historyDatas.Count > 1)
            {
	            var sliderRevokeData2 = historyDatas[1];
	            var value2 = sliderRevokeData2.Value;
	            var itemData2 = sliderRevokeData2.ItemData;
	            var netData2 = sliderRevokeData2.NetData;
	            MiddleSliderItemValueChangedCallback(value2, netData2);
	            _scrollView.UpdateBoneSliderWithData(categoryItemData, itemData2, netData2, value2, false);
            }
            ChangeResetButtonStatus();
        }
    }

    /// <summary>
    /// New-user continuation: reports the face step and the chosen ids, then moves to the body
    /// panel with the working figure, the opposite bones and the pinch flag.
    /// </summary>
    private void OnFaceNewNextButtonClick()
    {
        MonoSingleton<StatisticsManager>.Instance.Report(new StatisticsModel(StatisticsConstant.STATISTICS_ACTION_SHOW,
              "faceFigure", "", BaseModel.Instance.userId.ToString(), "", this.GetType().ToString()), true);

        List<long> makeup = new List<long>();
        List<long> materials = new List<long>();
        PrepareSendIds(makeup, materials);
        Report(makeup, materials);

        UIAdapter.JumpToPage(UI_AvatarEditBodyPanel.NAME, true,
                new UI_AvatarEditBodyPanelData { pinchFlag = mData.pinchFlag, figureVo = _currentFigureVo,oppositeBones = _oppositeBones }, false);
    }

    private void OnFaceRePhotoButtonClick()
    {
        AvCharacterCompany.Instance.ResetCharacter();
        // Escape stays disabled until OnResume, after the photo panel returns.
        _canEscape = false;
        UIAdapter.JumpToPage(UI_NewUserSelectPhotoPanel.NAME, false);
	}

	/// <summary>
	/// Plays the 2D-to-3D transition. It hides the top group, buttons and scroll element, and
	/// slides the scroll element down by its own height. It ensures a hidden character exists and
	/// replaces any earlier animation element. Callbacks then apply the re-photo figure, reveal the
	/// character and restore the UI.
	/// </summary>
	public void Show2D3DAnimation(long timestamp, string filePath, StPoint stPoint0, StPoint stPoint32, bool needInit = false)
    {
        _animating = true;
        // Cleared so a later OnShow runs the normal header and rise-animation path.
        mData.animation2D3D = false;

		float top = ScrollElement.rectTransform().GetHeight();
		ScrollElement.SetTop(top);
		SetAvatarRectTop(false);
		FaceSaveButtonContainer.Hide();
        NewGuideNextButton.Hide();
		TopGroup.Hide();
		ScrollElement.Hide();

		// With needInit or no character yet, the character is created and hidden in its creation
		// callback; otherwise the existing one is hidden at once.
		if (needInit || _avatarResCtrl.AvatarCharacter == null)
		{
            CreatevatarCharacter(control => { _avatarResCtrl.AvatarCharacter.Hide(); });
        }
        else 
		{
            _avatarResCtrl.AvatarCharacter.Hide();
		}

        if (_animElement != null)
        {
            _animElement.DestroyElement();
        }
        _animElement = UI_Avatar2D3DTransAnimElement.Create(new UI_Avatar2D3DTransAnimElementData
        {
            timestamp = timestamp,
            filePath = filePath,
            stPoint0 = stPoint0,
            stPoint32 = stPoint32,
        });
        _animElement.transform.SetParent(this.transform, false);
        _animElement.transform.AsLastSibling();
        _animElement.StartCaptureAction = () =>
        {
            //全屏的时候把header隐藏
            UIAdapter.UpdateHeader(new UIPanelCfg());
        };
        _animElement.EndCaptureAction = () =>
        {
            UIAdapter.UpdateHeader(PanelCfg, OnBackBtnClick, OnMoreBtnClick);
        };
        // When the trail stage ends, the new figure is applied and its recommended list is kept
        // for a later reset.
        _animElement.OnTrailFinishAction = (figureVo, recommendList) =>
        {
            OnReceiveMsgReTakePhoto(figureVo);
            _rePhotoRecommendFigures = recommendList;
            _scrollView.RefreshRecommendList(recommendList);
            ActiveAvatarRect();
        };
        _animElement.OnBoomFinishAction = figureVo =>
        {
        };
        _animElement.OnWaterFinishAction = (stream, figureVo) =>
        {
            _avatarResCtrl.AvatarCharacter.Show();
            AvCharacterCompany.Instance.A2B();
        };
        _animElement.OnFinalFinishAction = () =>
        {
            Debug.Log("动画完成");
        };
        // Restores the header and the avatar-rect offset (animated), shows the top group and the
        // correct bottom button, and force-disables reset, because history was just cleared.
        _animElement.OnShowBottonbarAction = () =>
        {
            modal.SetActive(false);

            UIAdapter.UpdateHeader(PanelCfg, OnBackBtnClick, OnMoreBtnClick);
            SetAvatarRectTop(true, UIUtils.duration);
            TopGroup.Show();
            ChangeResetButtonStatus(true);
            ScrollElement.Show();

            if (_newUserGuid)
            {
                NewGuideNextButton.Show();
            }else{
                FaceSaveButtonContainer.Show();
            }

            mData.showBottomAnim = false;
            _scrollView.ShowRiseAnim();
            _animating = false;
        };
        // A new user with no figure yet backs out, passing false so the animation element is not
        // closed again. Otherwise the UI is rebuilt as in the bottom-bar callback, with the scroll
        // element's offset returned to 0 since it never rose.
        _animElement.OnAnimFail = () =>
        {
            if (_newUserGuid && _newUserFirstGetFigure == false)
            {
                _animating = false;
                OnBackClick(false, false);
                return;
            }

            CreatevatarCharacter(control => { _avatarResCtrl.AvatarCharacter.Show(); 
            AvCharacterCompany.Instance.A2B();
            });
            UIAdapter.UpdateHeader(PanelCfg, OnBackBtnClick, OnMoreBtnClick);
            SetAvatarRectTop(true, UIUtils.duration);
            TopGroup.Show();
            ChangeResetButtonStatus(true);
            ScrollElement.SetTop(0);
            ScrollElement.Show();
            if (_newUserGuid)
            {
                NewGuideNextButton.Show();
            }
            else
            {
                FaceSaveButtonContainer.Show();
            }

            modal.SetActive(false);
            _animating = false;
        };

        _animElement.DidShow();
		// The modal is shown and moved to last sibling so it sits above the panel while the
		// animation plays.
		modal.SetActive(true);
		modal.transform.AsLastSibling();
	}

    /// <summary>
    /// Applies a figure produced from a re-taken photo. In the new-user flow it also becomes the
    /// original, so back and reset treat it as the baseline. A separate deep copy is kept as
    /// _rePhotoFigure. pinchFlag is set to 1 for the later save. The character is rebuilt through
    /// SetAllRes.
    /// </summary>
    void OnReceiveMsgReTakePhoto(UserFigureVO userFigureVo)
    {
            UIAdapter.UpdateHeader(PanelCfg);
            _hasClickRePhoto = true;
            _needSaveOppositeBone = true;
            if (userFigureVo != null)
            {
                _currentFigureVo = userFigureVo;
            if (_newUserGuid)
            {
                    _originalFigure = JsonMapper.ToObject<UserFigureVO>(JsonMapper.ToJson(userFigureVo));
            }
                _rePhotoFigure = JsonMapper.ToObject<UserFigureVO>(JsonMapper.ToJson(userFigureVo));
                AvatarModelService.Instance.SetupSetting(_currentFigureVo);
                _setting = AvatarModelService.Instance.Setting;
            }

            mData.pinchFlag = 1;

            _avatarResCtrl.AvatarCharacter.RestoreHead();
            _avatarResCtrl.AvatarCharacter.RestoreAccessories();
            AvatarModelService.Instance.SetupSetting(_currentFigureVo);
            _setting = AvatarModelService.Instance.Setting;
            _scrollView.UpdateOrgSelectId(_setting);


            // When done, the second callback clears change flags but sets _faceChanged, recomputes
            // opposite bones from the rebuilt character, and broadcasts Avatar2D3DFaceReady.
            _avatarResCtrl.SetAllRes(_currentFigureVo, suc =>
                {
                    if (!BaseModel.Instance.selfInfo.user.needGenFace)
                    {
                        MsgMgr.SendMessage(UIEventID.AvatarResetSlider);
                    }
				}, suc => {
					ResetHistory(suc);
					_faceChanged = true;
					_oppositeBones = AvatarHelper.OppositeBones(_avatarResCtrl.AvatarCharacter);

					MsgMgr.SendMessage(UIEventID.Avatar2D3DFaceReady);

					UIAdapter.UpdateHeader(PanelCfg, OnBackBtnClick, OnMoreBtnClick);
				}, false);
            // Set right after the request, before the asynchronous rebuild finishes.
            _newUserFirstGetFigure = true;
    }

    /// <summary>
    /// Offsets the avatar rect by 375 times how far the screen ratio exceeds 16:9. At 2340x1080
    /// this is about 375 × 0.389 ≈ 146, giving top −146 and bottom 146. A 16:9 screen gives 0, and
    /// wider screens give a negative offset. A positive duration tweens both edges from 0;
    /// change=false zeroes both edges.
    /// </summary>
    void SetAvatarRectTop(bool change, float duration = 0f)
    {
		if (change)
		{
            var top = 375f * (Screen.height / (float)Screen.width - 1.7777778f);
            if (duration > 0f)
            {
                DOTween.To(() => 0f, y => { AvatarRect.SetTop(y); }, -top, duration).SetEase(UIUtils.tweenType);
                DOTween.To(() => 0f, y => { AvatarRect.SetBottom(y); }, top, duration).SetEase(UIUtils.tweenType);
            }
            else
            {
                AvatarRect.SetTop(-top);
                AvatarRect.SetBottom(top);
            }
		}else{
			AvatarRect.SetTop(0);
			AvatarRect.SetBottom(0);
		}
    }

    /// <summary>
    /// Drops the serialized UI references when the panel's components are cleared.
    /// </summary>
    protected override void ClearUIComponents()
    {
        TopGroup = null;
        FaceResetButton = null;
        FaceRevokeButton = null;
        FaceRePhotoButton = null;
        FaceSaveButton = null;
        FaceSaveButtonContainer = null;
		NextButtonContainer = null;
		NewGuideNextButton = null;
        ScrollElement = null;
        ClothScrollBg = null;
        ClothScrollContent = null;
        AvatarScrollBg = null;
        CategoryContent = null;
        AvatarScrollContent = null;
        AvatarSliderScrollContent = null;

    }
}
