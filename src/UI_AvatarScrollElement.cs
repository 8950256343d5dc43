/*
 * Drives the scrolling bottom panel of the avatar editor in one of two modes chosen at Init. Cloth
 * mode shows a grid of outfit groups. Face mode shows a category strip, and the selected category
 * fills an item grid, a slider list, a colour row or an opacity slider. Data arrives
 * asynchronously from AvatarModelService; each reply is dropped if the component is gone,
 * otherwise it reaches UpdateContent, which clears old children and builds new ones through
 * AddContent. Face mode keeps three category lists (all, pinch, makeup) plus remembered indexes,
 * so the switch button can flip between pinch and makeup and come back to the same place.
 * Selection lives both on item data objects and in the _select* fields, and changes are reported
 * outward through the public Action fields; scroll listeners report rows that come into view to
 * StatisticsManager.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using Core.Tool;
using Avatar;
using Avatar.Model;
using Spine.Unity;
using Newtonsoft.Json;
using XLua;

/*
 * 头像编辑界面滚动界面元素
 * */
[LuaCallCSharp]
[Hotfix]
public class UI_AvatarScrollElement : MonoBehaviour
{
    /// <summary>
    /// Visible height and per-row pitch used by ClothReport and AvatarReport to decide which rows
    /// count as shown; with these defaults rows 0 and 1 are in view at offset 0 because 0 and 186
    /// are below 300, while row 2 at 372 is not.
    /// </summary>
    public float viewHeight = 300;
    public float rowSize = 186;
    /// <summary>
    /// Cells per grid row for the report maths and the lock overlay geometry; UpdateContent adds
    /// rowCount * 2 empty cloth cells below locked items.
    /// </summary>
    readonly int rowCount = 4;
    /// <summary>
    /// Every model passed to AddContent, placeholders included, in cell order, so entry j belongs
    /// to row j / rowCount in the report methods; the Face grid path clears it before refilling,
    /// while ResetContent leaves it alone.
    /// </summary>
    List<object> items = new List<object>();
    /// <summary>
    /// Undo stack filled in pairs by AddOpHistoryData, drained by GetOpHistoryData and emptied by
    /// ResetCategorySelectData.
    /// </summary>
    private Stack<OperateHistoryData> _historyDatas = new Stack<OperateHistoryData>();

    private List<UI_AvatarClothItemData> _clothItemDatas = new List<UI_AvatarClothItemData>();

    /// <summary>
    /// True when the last recommendation list stored by UpdateHeadCategory or RevokeRecommendList
    /// is non-empty; UpdateHeadCategory inserts the synthetic recommend category when this holds,
    /// and RefreshRecommendList checks it to remove that entry again.
    /// </summary>
    private bool ContainRecommend
    {
        get { return _recommendList != null && _recommendList.Count > 0; }
    }

    /// <summary>
    /// Needs more than one entry because history arrives as an original/selected pair; after one
    /// edit the count is 2 and undo becomes available.
    /// </summary>
    public bool CanRevoke
    {
        get { return _historyDatas != null && _historyDatas.Count > 1; }
    }

    #region static method

    /// <summary>
    /// Resource path of the prefab instantiated by Create.
    /// </summary>
    private static string PATH = "Prefab/UIPrefab/Element/UI_AvatarScrollElement";
    /// <summary>
    /// Horizontal strip scroll position kept per mode; DelaySwitch tweens to the value for the mode
    /// being entered, and RefreshRecommendList resets both to 0.
    /// </summary>
    private float _pinchScrollPercent;
    private float _makeupScrollPercent;
    /// <summary>
    /// Index of the selected category within the pinch or makeup list, saved by DelaySwitch when a
    /// mode is left and read back by InitCategorys, which clamps a -1 from IndexOf to 0.
    /// </summary>
    private int _pinchSelectIndex;
    private int _makeupSelectIndex;
    public AvatarCharacterControl Character;
    /// <summary>
    /// Category and item ids passed to GetCategorys; a non-zero category id decides the starting
    /// mode and which item id accompanies that category's material request.
    /// </summary>
    private int _itsCategoryId;
    private int _itsItemId;
    /// <summary>
    /// Starting mode used only when no category id was requested.
    /// </summary>
    private bool _makeupFlag;

    /// <summary>
    /// Loads the prefab through ResLoader, takes its component and runs Init without an open-cloth
    /// action, so ClothGroup's OpenAction stays null on this path.
    /// </summary>
    public static UI_AvatarScrollElement Create(AvatarEditType type)
    {
        var scrollElement = ResLoader.LoadAndCreat(PATH, false).GetComponent<UI_AvatarScrollElement>();
        scrollElement.Init(type);
        return scrollElement;
    }

    #endregion

    #region method

    /// <summary>
    /// Switch-button sprites loaded in Init; ChangeSwitchUI shows _gotoPinchFace while in makeup
    /// mode and _gotoMakeup while in pinch mode.
    /// </summary>
    private Sprite _gotoPinchFace;
    private Sprite _gotoMakeup;
    /// <summary>
    /// Current face sub-mode: true lists makeup categories, false lists pinch categories.
    /// </summary>
    private bool _isMakeup = false;
    /// <summary>
    /// Invoked after each mode flip with 1 for makeup and 0 for pinch.
    /// </summary>
    public Action<int> switchCallback;
    /// <summary>
    /// Data of the highlighted category; the WithData update methods compare against it by
    /// reference to decide whether on-screen controls belong to the category being changed.
    /// </summary>
    private UI_AvatarCategoryItemData _selectCategoryData;

    /// <summary>
    /// Must run before any Get method, since _editType and the three category lists it creates are
    /// read by every later call; it sets the visible containers for the mode, hooks the switch
    /// button and both scroll listeners, and prepares the two sliders.
    /// </summary>
    public void Init(AvatarEditType type, Action openClothAction = null)
    {
        _editType = type;

        // All categories go into _categoryItemDatas; ReceiveHeadCategorys also files pinch entries
        // (makeupFlag 0) and makeup entries (makeupFlag 1) into their own lists.
        _categoryItemDatas = new List<UI_AvatarCategoryItemData>();
        _pinchCategoryDatas = new List<UI_AvatarCategoryItemData>();
        _makeupCategoryDatas = new List<UI_AvatarCategoryItemData>();
        if (type == AvatarEditType.Cloth)
        {
            ClothScrollBg.Show();
            AvatarScrollBg.Hide();
            AvatarGridScrollView.Show();
            CloseButton.Show();

            ClothGroup.Hide();
            // Only Cloth mode passes the optional action to the cloth group; ClothGroup starts
            // hidden in both modes.
            ClothGroup.GetComponent<UI_AvatarClothGroup>().OpenAction = openClothAction;
        }
        else
        {
            ClothScrollBg.Hide();
            AvatarScrollBg.Show();
            AvatarGridScrollView.Hide();
            CloseButton.Hide();

            ClothGroup.Hide();
        }

        // Side controls start hidden; UpdateContent shows whichever one the selected category
        // needs.
        AvatarSliderScrollViewVisible(false);
        AvatarColorScrollView.Hide();
        AvatarBottomSliderContainer.Hide();

        AvatarSwitchButton.onClick.AddListener(OnSwitchButtonClick);
        // Scroll changes re-run the visibility reports so newly visible rows are reported, each
        // only once because showIndex only moves forward between resets.
        ClothGridScrollRect.onValueChanged.AddListener(ClothReport);
        AvatarGridScrollRect.onValueChanged.AddListener(AvatarReport);
        _gotoMakeup = Resources.Load("UI/Page/UI_AvatarScrollElement/avatar_quhuazhuang_bg", typeof(Sprite)) as Sprite;
        _gotoPinchFace = Resources.Load("UI/Page/UI_AvatarScrollElement/avatar_qunielian_bg", typeof(Sprite)) as Sprite;
        AvatarMiddleSlider.Init();
        AvatarMiddleSlider.Show();
        AvatarBottomSlider.Init();
        CategoryScrollview.Hide();

        if (GameCfg.Instance.IsIphoneXDevice)
        {
            FixedToIphoneX();
        }
    }

    /// <summary>
    /// Lifts the colour row and bottom slider container by 68 units and gives both grids 68 of
    /// bottom padding on devices flagged by GameCfg; UpdateContent later rewrites
    /// AvatarScrollContent's bottom padding to 190, 68 or 40 depending on the category.
    /// </summary>
    private void FixedToIphoneX()
    {
        AvatarSliderScrollView.SetBottom(38);
        var anchoredPosition = AvatarColorScrollView.anchoredPosition;
        anchoredPosition.y += 68;
        AvatarColorScrollView.anchoredPosition = anchoredPosition;
        var pos = AvatarBottomSliderContainer.anchoredPosition;
        pos.y += 68;
        AvatarBottomSliderContainer.anchoredPosition = pos;
        AvatarScrollContent.GetComponent<GridLayoutGroup>().padding.bottom = 68;
        ClothScrollContent.GetComponent<GridLayoutGroup>().padding.bottom = 68;
    }

    /// <summary>
    /// 获取换装一级页签
    /// </summary>
    public void GetClothes(GenderType genderType, long itsCategoryId = 0, long itsItemId = 0,
        Action<List<UI_AvatarClothItemData>, bool, string> callback = null)
    {
        // Placeholder cells fill the grid while the request runs; UpdateContent replaces them when
        // the reply arrives.
        AddPlaceHolderData(false);
        AvatarModelService.Instance.GetMaterialGroup(genderType, itsCategoryId, itsItemId, (list, hasLocked, msg) =>
        {
            // Unity's bool conversion turns false once this component is destroyed, so late
            // replies are dropped instead of touching destroyed UI.
            if (!this) return;
            // The caller's callback runs before the tip and the grid rebuild, receiving the raw
            // list and lock flag.
            callback?.CanInvoke()?.Invoke(list,hasLocked,msg);

            if (!string.IsNullOrEmpty(msg))
            {
                MessageBoxExtension.ShowTip(msg);
            }
            // hasLocked selects the lock-overlay layout inside UpdateContent.
            UpdateContent(list, AvatarItemType.Grid, false, hasLocked);
            CloseButton.Show();
        });
    }

    public void GetCategorys(int itsCategoryId, int itsItemId, bool makeupFlag)
    {
        // Stored so ReceiveHeadCategorys and GetFaceListByCategoryModel can use them when the
        // asynchronous replies come back; the list request uses BaseModel's current gender.
        _itsCategoryId = itsCategoryId;
        _itsItemId = itsItemId;
        _makeupFlag = makeupFlag;
        AddPlaceHolderData();
        AvatarModelService.Instance
            .GetHeadCtegoryList(BaseModel.Instance.gender, itsCategoryId, ReceiveHeadCategorys);
    }

    public void RevokeRecommendList(List<AvatarRecommendHeadFigure> recommendHeadFigures)
    {
        // A null list means restore the deep copy that ReceiveHeadCategorys kept when
        // recommendations were first loaded.
        if (recommendHeadFigures == null)
        {
            recommendHeadFigures = _originalRecommendList;
        }

        // 如果是头型列表，还原
        if (_selectCategoryData != null && _selectCategoryData.NetData.keyType == AvatarPart.FaceFigure)
        {
            // With the head-shape category open, the strip and grid are rebuilt at once; otherwise
            // the list is only stored below and shown the next time that category is opened.
            RefreshRecommendList(recommendHeadFigures);
            return;
        }

        // 否则只并入
        _recommendList = recommendHeadFigures;
    }

    /// <summary>
    /// 刷新分类
    /// </summary>
    public void RefreshRecommendList(List<AvatarRecommendHeadFigure> recommendHeadFigures)
    {
        // Does nothing unless the last category reply allowed recommendations.
        if (this == null) return;
        if (!ShowRecommend) return;

        // 通知， 头型列表Model经过还原，需要刷新上方
        if (_selectCategoryData != null && _selectCategoryData.NetData.keyType == AvatarPart.FaceFigure)
        {
            // The head-shape grid holds the old recommendations, so it is cleared back to
            // placeholders before the rebuild.
            ResetContent();
            AddPlaceHolderData();
        }

        // 刷新分类
        ResetCategory();
        // The synthetic recommend category was inserted at index 0 of both lists when the previous
        // list was non-empty; it is removed before UpdateHeadCategory may insert it again, so this
        // check has to run while _recommendList still holds the old list.
        if (ContainRecommend)
        {
            _categoryItemDatas.RemoveAt(0);
            _pinchCategoryDatas.RemoveAt(0);
        }

        if (recommendHeadFigures != null && recommendHeadFigures.Count != 0)
        {
            // Indexes and scroll positions go back to 0 so the rebuilt strip opens on its first
            // category, which in pinch mode is the newly inserted recommend entry.
            _makeupScrollPercent = 0;
            _makeupSelectIndex = 0;
            _pinchScrollPercent = 0;
            _pinchSelectIndex = 0;
            UpdateHeadCategory(recommendHeadFigures);
            var sr = CategoryScrollview.GetComponent<ScrollRect>();
            // A tween from 0 to 0 over 0.2 s, leaving the strip at its left end.
            DOTween.To(() => 0, (value) => { sr.horizontalNormalizedPosition = value; }, 0, .2f);
        }
        else
        {
            // An empty or null list triggers a fresh fetch whose reply goes through
            // UpdateHeadCategory with no extra callback.
            GetRecommendHeadFigureList(null);
        }
    }

    public void GetRecommendHeadFigureList(Action<List<AvatarRecommendHeadFigure>> callback)
    {
        // The optional callback sees the list before UpdateHeadCategory rebuilds the strip with
        // it.
        AvatarModelService.Instance.GetRecommendHeadFigureList(list =>
        {
            if (!this) return;
            callback?.Invoke(list);
            UpdateHeadCategory(list);
        });
    }

    public UI_AvatarCategoryItemData SelectCateData()
    {
        return _selectCategoryData;
    }

    public UI_AvatarClothItem GetSelectClothItem()
    {
        return _selectClothItem;
    }

    public void AddOpHistoryData(OperateHistoryData orgOpData, OperateHistoryData selecOpData)
    {
        // Pushes the original state and then the new one, so the next pop returns the new state
        // and the one after it the original.
        _historyDatas.Push(orgOpData);
        _historyDatas.Push(selecOpData);
    }

    public OperateHistoryData GetOpHistoryData()
    {
        // Returns null instead of throwing on an empty stack.
        if (_historyDatas.Count > 0)
        {
            return _historyDatas.Pop();
        }

        return null;
    }

    private void ReceiveHeadCategorys(List<HeadCategoryData> list, bool showRecommend, string msg)
    {
        // Builds the category lists from the server reply, picks the starting mode and category,
        // then either fetches recommendations or builds the strip directly; both paths end in
        // UpdateHeadCategory and InitCategorys.
        if (!this) return;
        if (!string.IsNullOrEmpty(msg))
        {
            MessageBoxExtension.ShowTip(msg);
        }
        ShowRecommend = showRecommend;
        if (list != null && list.Count != 0)
        {
            bool isMakeup = false;
            for (var i = 0; i < list.Count; i++)
            {
                var listData = list[i];
                var model = new UI_AvatarCategoryItemData(listData);
                // Entries with any other makeupFlag value go only into the full list, so they are
                // absent from the strip yet still handled by ReSelectItem, UpdateOrgSelectId and
                // ResetCategorySelectData.
                if (listData.makeupFlag == 0)
                    _pinchCategoryDatas.Add(model);
                else if (listData.makeupFlag == 1)
                    _makeupCategoryDatas.Add(model);
                _categoryItemDatas.Add(model);

                // Remembers the mode of the requested category; if no entry matches, isMakeup
                // stays false and pinch mode is used.
                if (_itsCategoryId != 0 && listData.id == _itsCategoryId)
                {
                    isMakeup = listData.makeupFlag == 1;
                }
            }

            if (_itsCategoryId != 0)
            {
                _isMakeup = isMakeup;
            }
            else
            {
                _isMakeup = _makeupFlag;
            }

            // This pick is provisional: InitCategorys clears _selectCategoryData and selects by
            // the saved index instead.
            if (_isMakeup)
            {
                if (_makeupCategoryDatas.Count > 0)
                    _selectCategoryData = _makeupCategoryDatas[0];
            }
            else
            {
                if (_pinchCategoryDatas.Count > 0)
                    _selectCategoryData = _pinchCategoryDatas[0];
            }
        }

        if (showRecommend)
        {
            // Users flagged needGenFace skip the recommendation request and fall through to
            // UpdateHeadCategory(null), so no recommend category is added for them.
            if (!BaseModel.Instance.selfInfo.user.needGenFace)
            {
                GetRecommendHeadFigureList(recFigures =>
                {
                    if (recFigures != null)
                    {
                        // Serialising and deserialising yields objects independent of the shown
                        // list, so changes to those objects (UpdateContent overwrites keyType) do
                        // not reach the copy that RevokeRecommendList restores.
                        _originalRecommendList = JsonConvert.DeserializeObject<List<AvatarRecommendHeadFigure>>(
                            JsonConvert.SerializeObject(recFigures));
                    }
                });
                // Returning here avoids a second UpdateHeadCategory call; the recommendation reply
                // builds the strip.
                return;
            }
        }

        UpdateHeadCategory(null);
    }

    private void UpdateHeadCategory(List<AvatarRecommendHeadFigure> list)
    {
        // The recommend category goes into the full and pinch lists but not the makeup list, so it
        // appears only in pinch mode.
        if (this == null) return;
        _recommendList = list;
        if (ShowRecommend && ContainRecommend)
        {
            var recommendItemData = new UI_AvatarCategoryItemData(HeadCategoryData.RecommendCateData);

            _categoryItemDatas.Insert(0, recommendItemData);
            _pinchCategoryDatas.Insert(0, recommendItemData);
        }

        InitCategorys();
    }

    /// <summary>
    /// 默认初始化选择第一个category，之后优先选择与 服务器id相同的category
    /// </summary>
    private void InitCategorys()
    {
        // Rebuilds the strip for the current mode and selects the entry at the saved index.
        // Example: returning to pinch mode with _pinchSelectIndex 2 highlights the third pinch
        // category and loads its items; an index past the end selects nothing and
        // GetFaceListByCategoryModel(null) leaves only placeholders.
        var isMakeup = _isMakeup;
        var index = isMakeup ? _makeupSelectIndex : _pinchSelectIndex;

        if (index < 0)
            index = 0;

        ResetCategory();
        ChangeSwitchUI();
        // Clears the old selection on its data object; ResetCategory has already cleared IsSelect
        // on the data of each destroyed child.
        if (_selectCategoryData != null)
            _selectCategoryData.IsSelect = false;

        UI_AvatarCategoryItemData switchFromItemData = null;
        var categoryItemDatas = isMakeup ? _makeupCategoryDatas : _pinchCategoryDatas;
        _selectCategoryData = null;
        for (int i = 0, iMax = categoryItemDatas.Count; i < iMax; i++)
        {
            var listData = categoryItemDatas[i];
            if (i == index)
            {
                switchFromItemData = listData;
                switchFromItemData.IsSelect = true;
                _selectCategoryData = switchFromItemData;
            }

            AddCategory(categoryItemDatas[i]);
        }

        CategoryScrollview.Show();
        GetFaceListByCategoryModel(switchFromItemData);
    }

    private void GetFaceListByCategoryModel(UI_AvatarCategoryItemData categoryData)
    {
        // Clears the item area and shows placeholders before loading items for categoryData; a
        // cateType of 2 takes AddPlaceHolderData's isSlider path, which adds no placeholder cells.
        if (this == null) return;
        ResetContent();
        AddPlaceHolderData(categoryData != null && categoryData.NetData.cateType == 2);
        if (categoryData == null)
        {
            return;
        }

        // The head-shape category is filled from the stored recommendation list without a request.
        if (categoryData.NetData.keyType == AvatarPart.FaceFigure)
        {
            // 推荐数据
            UpdateRecommendItems(_recommendList);
            return;
        }

        // Item id 0 is sent unless this is the category requested through GetCategorys, in which
        // case the requested item id goes with it.
        var itemId = 0;
        if (_itsCategoryId != 0 && _itsCategoryId == categoryData.NetData.id)
        {
            itemId = _itsItemId;
        }

        AvatarModelService.Instance.GetHeadMaterialByCategory(categoryData.NetData, BaseModel.Instance.gender, itemId,
            UpdateFaceItems);
    }

    private void UpdateFaceItems(HeadMaterialData model, long categoryId, AvatarItemType itemType, string msg)
    {
        // Replies are applied only while their category is still selected. Example: tapping
        // category A and then B before A's reply arrives makes A's reply fail the id check, so B's
        // placeholders stay until B's reply.
        if (!this) return;

        if (!string.IsNullOrEmpty(msg))
        {
            MessageBoxExtension.ShowTip(msg);
        }

        if (_selectCategoryData != null && _selectCategoryData.NetData.id == categoryId)
        {
            UpdateContent(model, itemType);
        }
    }

    private void UpdateRecommendItems(List<AvatarRecommendHeadFigure> list)
    {
        UpdateContent(list, AvatarItemType.Grid, true);
    }

    //化妆捏脸切换
    private void OnSwitchButtonClick()
    {
        // _switching blocks further taps from here until the scroll tween started in DelaySwitch
        // completes.
        if (_switching)
        {
            return;
        }

        _switching = true;
        ResetContent();
        UI_AvatarCategoryItemData switchFromItemData;
        int scrollViewIndex = 0;
        // The placeholder layout follows the category the target mode will show: pinch when
        // leaving makeup, makeup when leaving pinch; a saved index outside the list falls back to
        // 0.
        if (_isMakeup)
        {
            if (_pinchSelectIndex >= 0 && _pinchSelectIndex < _pinchCategoryDatas.Count)
                scrollViewIndex = _pinchSelectIndex;
            switchFromItemData = _pinchCategoryDatas[scrollViewIndex];
        }
        else
        {
            if (_makeupSelectIndex >= 0 && _makeupSelectIndex < _makeupCategoryDatas.Count)
                scrollViewIndex = _makeupSelectIndex;
            switchFromItemData = _makeupCategoryDatas[scrollViewIndex];
        }
        AddPlaceHolderData(switchFromItemData != null && switchFromItemData.NetData.cateType == 2);

        // The actual rebuild runs 0.35 s later in DelaySwitch.
        float delayTime = 0.35f;
        this.Delay(delayTime, () => { DelaySwitch(); });
    }

    private void DelaySwitch()
    {
        // Saves the position of the current category in the mode being left, flips the mode and
        // rebuilds. Example: leaving pinch with its fourth category selected stores
        // _pinchSelectIndex 3, and switching back later reselects index 3.
        bool isMakeup = _isMakeup;
        _isMakeup = !_isMakeup;
        if (isMakeup)
        {
            _makeupSelectIndex = _makeupCategoryDatas.IndexOf(_selectCategoryData);
        }
        else
        {
            _pinchSelectIndex = _pinchCategoryDatas.IndexOf(_selectCategoryData);
        }

        InitCategorys();
        // Runs after the rebuild, so listeners see the new mode's strip and selection.
        switchCallback?.Invoke(_isMakeup ? 1 : 0);
        var sr = CategoryScrollview.GetComponent<ScrollRect>();
        DOTween.To(() => 0, (value) => { sr.horizontalNormalizedPosition = value; },
                _isMakeup ? _makeupScrollPercent : _pinchScrollPercent, .2f)
            .OnComplete(() => { _switching = false; });
    }

    private void ChangeSwitchUI()
    {
        // The button offers the other mode: in makeup mode it reads 去捏脸, in pinch mode 去化妆.
        if (_isMakeup)
        {
            AvatarSwitchButton.image.sprite = _gotoPinchFace;
            AvatarSwitchButton.GetComponentInChildren<Text>().text = "     去捏脸";
        }
        else
        {
            AvatarSwitchButton.image.sprite = _gotoMakeup;
            AvatarSwitchButton.GetComponentInChildren<Text>().text = "     去化妆";
        }
    }

    public void AddCategory(UI_AvatarCategoryItemData data)
    {
        // Category items are built only in Face mode; in Cloth mode the call does nothing. The
        // item whose data is marked selected becomes _selectCategoryItem, which UpdateContent and
        // the click callbacks depend on.
        if (_editType == AvatarEditType.Face)
        {
            var item = UI_AvatarCategoryItem.Create();
            item.selectCallback = CategoryItemClickCallback;
            item.transform.SetParent(CategoryContent, false);
            item.UpdateModel(data);
            if (data.IsSelect)
            {
                _selectCategoryItem = item;
            }
        }
    }

    public void ReSelectItem()
    {
        // Clears the selected flag on every history entry of every category, and for entries of
        // the currently selected category also deselects the matching on-screen grid cell;
        // _selectCategoryData must be set.
        var categoryId = _selectCategoryData.NetData.id;
        foreach (var categoryData in _categoryItemDatas)
        {
            foreach (var itemData in categoryData.useHistorys)
            {
                if (itemData.isSelect)
                {
                    itemData.isSelect = false;
                    if (categoryId == categoryData.NetData.id)
                    {
                        UpdateHeadItemSelectWithData(itemData, false);
                    }
                }
            }
        }
    }

    public void UpdateOrgSelectId(AvatarPinchSetting setting)
    {
        // Records each face category's original item id from setting for ResetCategorySelectData;
        // a category with no entry in setting.Info gets -1, the id that method matches to the
        // cancel cell. Cloth mode ignores the call.
        if (_editType == AvatarEditType.Cloth)
        {
            return;
        }

        foreach (var categoryData in _categoryItemDatas)
        {
            //头型始终恢复到刚进入就记录下来的比较安全，不然会由于变化
            if (categoryData.NetData.keyType == AvatarPart.FaceFigure)
            {
                categoryData.OrgItemId = AvatarModelService.Instance.Setting.UIHeadFigureNum;
            }
            else
            {
                var isSelect = false;
                // The loop does not stop at a match, so if several keys compare equal the last one
                // wins.
                foreach (var kv in setting.Info)
                {
                    if (kv.Key.Equals(categoryData.NetData.key))
                    {
                        categoryData.OrgItemId = kv.Value.i;
                        isSelect = true;
                    }
                }

                if (!isSelect)
                {
                    categoryData.OrgItemId = -1;
                }
            }
        }
    }

    public void UpdateContent(object array, AvatarItemType itemType, bool isRecommend = false, bool hasLocked = false)
    {
        // Rebuilds the item area from array, whose expected type depends on mode and itemType: a
        // List<UI_AvatarClothItemData> in Cloth mode, a List<AvatarRecommendHeadFigure> for face
        // recommendations, a HeadMaterialData for face grids and sliders. In Face mode it then
        // shows the colour row, the opacity slider or neither for the selected category.
        if (this == null) return;
        ResetContent();
        if (array == null)
        {
            // A null reply leaves placeholders, except for slider content, which gets none.
            AddPlaceHolderData(itemType == AvatarItemType.Slider);
            return;
        }

        if (_editType == AvatarEditType.Cloth)
        {
            var list = array as List<UI_AvatarClothItemData>;
            _clothItemDatas.Clear();
            // The outfit group currently worn is marked selected so AddContent records its cell as
            // _selectClothItem.
            var selectCostumeID = AvatarModelService.Instance.SuitGroupId(BaseModel.Instance.figure);

            // Locked or new-user mode lists the real items and then adds two empty rows (rowCount
            // * 2 = 8) under a lock overlay. Each real item is added to _clothItemDatas once,
            // in the second loop.
            if (hasLocked || BaseModel.Instance.selfInfo.user.needGenFace)
            {
                List<UI_AvatarClothItemData> lockList = new List<UI_AvatarClothItemData>();
                int needLvl = 10;
                foreach (UI_AvatarClothItemData clothItem in list)
                {
                    lockList.Add(clothItem);
                }

                var num = rowCount * 2;
                var index = 0;
                foreach (var clothItem in lockList)
                {
                    if (clothItem.materialGroupData.id == selectCostumeID)
                        clothItem.isSelect = true;
                    AddContent(clothItem, itemType, index);
                    index++;
                    _clothItemDatas.Add(clothItem);
                }

                for (int i = 0; i < num; i++)
                {
                    var clothItem = new UI_AvatarClothItemData(null, true);
                    AddContent(clothItem, itemType, index);
                    index++;
                }

                // lockImage设置
                var MaxRow = (lockList.Count - 1) / rowCount + 1;
                int RowNum = 2;
                var gridLayout = ClothScrollContent.GetComponent<GridLayoutGroup>();

                var cellHeight = gridLayout.cellSize.y;
                var paddingLeft = gridLayout.padding.left;
                var paddingTop = gridLayout.padding.top;
                var space = gridLayout.spacing.y;
                var Xoffset = paddingLeft;

                float Yoffset = paddingTop + MaxRow * (cellHeight + space);
                Rect rect = ClothScrollContent.rect;
                float width = rect.size.x - paddingLeft - gridLayout.padding.right;
                float height = cellHeight + (cellHeight + space) * (RowNum - 1);

                // hasLocked takes priority over the new-user guide when both apply; moving the
                // overlay to last sibling draws it above the cells added earlier.
                LockImage.Show();
                if (hasLocked)
                    LockImage.ShowLock(needLvl);
                else if (BaseModel.Instance.selfInfo.user.needGenFace)
                    LockImage.ShowNewUserGuide();
                LockImage.AsLastSibling();

                LockImage.rectTransform().SetLocalPosition(new Vector2(Xoffset, -Yoffset));
                LockImage.rectTransform().SetSizeDelta(new Vector2(width, height));
            }
            else
            {
                foreach (var clothItem in list)
                {
                    if (clothItem.materialGroupData.id == selectCostumeID)
                        clothItem.isSelect = true;
                    AddContent(clothItem, itemType, list.IndexOf(clothItem));
                    _clothItemDatas.Add(clothItem);
                }
            }

            // Reports the rows visible at the current scroll position right after the rebuild.
            ClothReport(Vector2.zero);
        }
        else if (_editType == AvatarEditType.Face)
        {
            // Face content needs a selected category item; without one nothing is built.
            if (_selectCategoryItem == null)
                return;

            var categoryData = _selectCategoryItem.GetData();
            if (categoryData == null)
                return;

            categoryData.ItemType = itemType;
            //拿到该category的 服务器对应的id
            var selectHeadItemId = GetSelectHeadItemId(categoryData);
            if (itemType == AvatarItemType.Grid)
            {
                items.Clear();
                // Clearing items and showIndex restarts the visibility reports for the new grid.
                showIndex = 0;
                ChangeGridLayout(isRecommend);
                if (isRecommend)
                {
                    // Recommendation grids have no cancel cell: the figure matching the current id
                    // is selected and becomes the category's original id, and when none matches
                    // the original id is set to -1.
                    if (!(array is List<AvatarRecommendHeadFigure> list)) return;
                    List<UI_AvatarFaceItemData> itemDatas = new List<UI_AvatarFaceItemData>();
                    bool IsHasOrgItemId = false;
                    foreach (var avatarRecommendHeadFigure in list)
                    {
                        avatarRecommendHeadFigure.keyType = categoryData.NetData.keyType;
                        var itemData = new UI_AvatarFaceItemData(avatarRecommendHeadFigure);
                        itemData.isSelect = false;
                        if (selectHeadItemId == itemData.itemId)
                        {
                            itemData.isSelect = true;
                            IsHasOrgItemId = true;
                            categoryData.OrgItemId = itemData.itemId;
                        }

                        itemDatas.Add(itemData);
                    }

                    if (!IsHasOrgItemId)
                    {
                        //没有找到对应Item，说明服务器推荐的Item也卸载了
                        categoryData.OrgItemId = -1;
                    }

                    categoryData.Datas = itemDatas;
                    for (int i = 0, iMax = itemDatas.Count; i < iMax; i++)
                        AddContent(itemDatas[i], itemType, i);
                }
                else
                {
                    if (!(array is HeadMaterialData data)) return;
                    List<UI_AvatarFaceItemData> itemDatas = new List<UI_AvatarFaceItemData>();

                    //添加null item
                    UI_AvatarFaceItemData cancelItemData = new UI_AvatarFaceItemData(null, true);
                    itemDatas.Add(cancelItemData);
                    var materialDatas = data.list;
                    // A reply without a list returns here after the area was cleared, leaving the
                    // grid empty.
                    if (materialDatas == null) return;
                    bool IsHasHasOrgItemId = false;
                    //循环添加data
                    foreach (var headItemMaterialData in materialDatas)
                    {
                        headItemMaterialData.keyType = categoryData.NetData.keyType;
                        var itemData = new UI_AvatarFaceItemData(headItemMaterialData);
                        itemData.isSelect = false;
                        if (selectHeadItemId == itemData.itemId)
                        {
                            itemData.isSelect = true;
                            IsHasHasOrgItemId = true;
                            categoryData.OrgItemId = itemData.itemId;
                        }

                        itemDatas.Add(itemData);
                    }

                    // The cancel cell is selected only when no real item matched and the stored id
                    // is -1; an unmatched id other than -1 leaves no cell selected and OrgItemId
                    // as it was.
                    if (!IsHasHasOrgItemId && selectHeadItemId == -1)
                    {
                        cancelItemData.isSelect = true;
                        categoryData.OrgItemId = -1;
                    }

                    categoryData.Datas = itemDatas;
                    for (int i = 0, iMax = itemDatas.Count; i < iMax; i++)
                        AddContent(itemDatas[i], itemType, i);
                }

                AvatarReport(Vector2.zero);
            }
            else
            {
                if (itemType == AvatarItemType.Slider)
                {
                    // Slider categories list their sliders from slideList, and AddContent selects
                    // the first one.
                    var cutDatas = (array as HeadMaterialData).slideList;
                    for (int i = 0, iMax = cutDatas.Count; i < iMax; i++)
                        AddContent(cutDatas[i], itemType, i);
                }
            }

            // Colour categories get a row whose first entry is a cancel cell with a fixed icon
            // path, followed by the category's colours; the colour equal to the current setting
            // for this key is selected, and if none matches the cancel cell is.
            if (_selectCategoryItem.ContainColorList())
            {
                if (GameCfg.Instance.IsIphoneXDevice)
                {
                    IphoneXBottom.Show();
                }
                AvatarColorScrollView.Show();
                AvatarBottomSliderContainer.Hide();

                // Extra bottom padding keeps the last grid row clear of the colour row; the alpha
                // branch uses the same value.
                AvatarScrollContent.GetComponent<GridLayoutGroup>().padding.bottom = 190;
                UI_AvatarCategoryItemData categoryItemData = _selectCategoryItem.GetData();
                var part = categoryItemData.NetData.keyType;
                var curColor = AvatarModelService.Instance.Setting.Color(categoryItemData.NetData.key);

                List<string> colorItemDataList = new List<string>(_selectCategoryItem.ColorList());
                colorItemDataList.Insert(0, "UI/Page/UI_AvatarFaceItem/avatar_huanzhuang_list_icon_weixuan");

                var cancelItemData = new UI_AvatarColorItemData(null, part, true);
                UI_AvatarColorItem cancelColorItem = null;
                var attemptInitSelect = true;
                for (int i = 0, iMax = colorItemDataList.Count; i < iMax; i++)
                {
                    var colorItem = UI_AvatarColorItem.Create();
                    UI_AvatarColorItemData colorItemData;
                    if (i == 0)
                    {
                        colorItemData = cancelItemData;
                        cancelColorItem = colorItem;
                    }
                    else
                    {
                        colorItemData = new UI_AvatarColorItemData(colorItemDataList[i], part, false);
                        if (curColor != null && curColor.Equals(colorItemData.color))
                        {
                            colorItemData.isSelect = true;
                            _selectColorItem = colorItem;
                            categoryItemData.CurColorItemData = colorItemData;
                            attemptInitSelect = false;
                        }
                    }


                    colorItem.selectCallback = ColorItemClickCallback;
                    colorItem.transform.SetParent(AvatarColorScrollContent, false);
                    colorItem.UpdateData(colorItemData, Character);
                }

                //无当前item对应颜色, 且“无”按钮存在时，初始化选中
                if (attemptInitSelect && cancelColorItem != null)
                {
                    cancelItemData.isSelect = true;
                    _selectColorItem = cancelColorItem;
                    categoryItemData.CurColorItemData = cancelItemData;
                    cancelColorItem.UpdateData(cancelItemData, Character);
                }
            }
            else if (_selectCategoryItem.ContainAlphaSlider())
            {
                if (GameCfg.Instance.IsIphoneXDevice)
                {
                    IphoneXBottom.Show();
                }
                var data = _selectCategoryItem.GetData();
                float curOpacityValue = AvatarModelService.Instance.Setting.Alpha(data.NetData.key);
                float defaultOpacityValue = data.NetData.defaultTransparency;

                // An alpha equal to AlphaInitValue within EPSINON means no opacity was set yet, so
                // the category's defaultTransparency is shown instead.
                if (Math.Abs(curOpacityValue - AvatarPinchSetting.AlphaInitValue) < AvatarPinchSetting.EPSINON)
                {
                    curOpacityValue = defaultOpacityValue;
                }

                // Both handlers capture this category's data, so slider moves report against it
                // until the next rebuild replaces them.
                AvatarBottomSlider.onSliderValueChanged =
                    (slider, f) => { BottomSliderValueChangedCallback(f, data); };
                AvatarBottomSlider.OnPointerUpAction =
                    (start, current, slider) =>
                    {
                        BottomSliderOnPointerUpCallback(data, start, current, data.NetData.keyType);
                    };
                AvatarBottomSliderContainer.Show();
                // Setup on a 0-100 range returns the value the slider shows, which is applied to
                // the character straight away.
                var value = AvatarBottomSlider.Setup(0, 100, defaultOpacityValue, curOpacityValue, 0, 100);
                AvatarHelper.SetAlpha(Character, categoryData.NetData.keyType, value);
                AvatarColorScrollView.Hide();
                AvatarScrollContent.GetComponent<GridLayoutGroup>().padding.bottom = 190;
            }
            else
            {
                if (GameCfg.Instance.IsIphoneXDevice)
                {
                    IphoneXBottom.Hide();
                }
                AvatarColorScrollView.Hide();
                AvatarBottomSliderContainer.Hide();
                // Without colour or alpha controls the grid needs only normal bottom padding: 68
                // on devices flagged by GameCfg, 40 elsewhere.
                AvatarScrollContent.GetComponent<GridLayoutGroup>().padding.bottom =
                    GameCfg.Instance.IsIphoneXDevice ? 68 : 40;
            }
        }
    }

    public void ResetCategory()
    {
        // Removes all category items and clears IsSelect on their data; Destroy takes effect at
        // the end of the frame, so childCount stays fixed during the loop and every child is
        // visited.
        if (CategoryContent != null)
        {
            for (int i = 0; i < CategoryContent.childCount; i++)
            {
                var child = CategoryContent.GetChild(i);
                child.GetComponent<UI_AvatarCategoryItem>().GetData().IsSelect = false;
                Destroy(child.gameObject);
            }

            _selectCategoryItem = null;
        }
    }

    public void ResetContent()
    {
        // In Cloth mode every child except the lock overlay (matched by name) is destroyed, so the
        // overlay survives across rebuilds and is reused by UpdateContent.
        if (_editType == AvatarEditType.Cloth)
        {
            if (ClothScrollContent != null)
            {
                for (int i = 0; i < ClothScrollContent.childCount; i++)
                {
                    var child = ClothScrollContent.GetChild(i);
                    if (child.name != LockImage.name)
                    {
                        Destroy(child.gameObject);
                    }
                }
            }

            _selectClothItem = null;
        }
        else
        {
            // In Face mode the side controls are hidden, the grid, slider and colour containers
            // emptied, and the selected face, colour and slider items cleared.
            AvatarSliderScrollViewVisible(false);
            AvatarColorScrollView.Hide();
            AvatarBottomSliderContainer.Hide();
            if (AvatarScrollContent != null)
            {
                for (int i = 0; i < AvatarScrollContent.childCount; i++)
                {
                    Destroy(AvatarScrollContent.GetChild(i).gameObject);
                }
            }

            if (AvatarSliderScrollContent != null)
            {
                for (int i = 0; i < AvatarSliderScrollContent.childCount; i++)
                {
                    Destroy(AvatarSliderScrollContent.GetChild(i).gameObject);
                }
            }

            if (AvatarColorScrollContent != null)
            {
                for (int i = 0; i < AvatarColorScrollContent.childCount; i++)
                {
                    Destroy(AvatarColorScrollContent.GetChild(i).gameObject);
                }
            }

            _selectFaceItem = null;
            _selectColorItem = null;
            _selectSliderItem = null;
        }
    }

    public void AddContent(object model, AvatarItemType itemType, int index)
    {
        // Every model, placeholders included, is appended so the report methods can map cells to
        // rows.
        items.Add(model);
        if (_editType == AvatarEditType.Cloth)
        {
            var data = model as UI_AvatarClothItemData;

            var item = UI_AvatarClothItem.Create();
            // Cells are named by their index, which HideItemNotUnderAnimControl parses back to
            // pick cells outside animation control.
            item.name = index + "";
            item.selectCallback = MaterialItemClickCallback;
            item.transform.SetParent(ClothScrollContent, false);
            if (data.isSelect)
            {
                _selectClothItem = item;
            }

            item.UpdateData(data);
        }
        else
        {
            if (itemType == AvatarItemType.Grid)
            {
                // Grid and slider content share the Face area, so each kind switches the other
                // view off before adding its cell.
                if (!AvatarGridScrollView.gameObject.activeSelf)
                    AvatarGridScrollView.gameObject.SetActive(true);
                if (AvatarSliderScrollView.gameObject.activeSelf)
                    AvatarSliderScrollViewVisible(false);
                var data = model as UI_AvatarFaceItemData;
                var item = UI_AvatarFaceItem.Create();
                item.selectCallback = FaceItemClickCallback;
                item.transform.SetParent(AvatarScrollContent, false);
                item.UpdateData(data);
                // A selected grid model also becomes the category's CurFaceData, which
                // ResetCategorySelectData reads; this needs _selectCategoryItem to be set.
                if (data.isSelect)
                {
                    _selectFaceItem = item;
                    _selectCategoryItem.GetData().CurFaceData = data;
                }
            }
            else if (itemType == AvatarItemType.Slider)
            {
                if (AvatarGridScrollView.gameObject.activeSelf)
                    AvatarGridScrollView.gameObject.SetActive(false);
                if (!AvatarSliderScrollView.gameObject.activeSelf)
                    AvatarSliderScrollViewVisible(true);
                var data = new UI_AvatarSliderItemData()
                {
                    NetData = model as HeadSliderMaterialData
                };
                var item = UI_AvatarSliderItem.Create();
                // The first slider starts selected and binds the middle slider's handlers to this
                // cell, so later slider moves report with it.
                if (index == 0)
                {
                    data.isSelect = true;
                    _selectSliderItem = item;
                    UI_AvatarCategoryItemData categoryItemData = _selectCategoryItem.GetData();
                    categoryItemData.CurSliderItemData = data;
                    AvatarMiddleSlider.LSliderValueChanged = (slider, f) =>
                    {
                        MiddleSliderItemValueChangedCallback(f, slider.Data, item);
                    };
                    AvatarMiddleSlider.RSliderValueChanged = (slider, f) =>
                    {
                        MiddleSliderItemValueChangedCallback(f, slider.Data, item);
                    };
                    // Both history entries get this category attached before being passed on, so
                    // undo knows which category they belong to.
                    AvatarMiddleSlider.OnPointerUpAction = (orgOpData, curOpData) =>
                    {
                        orgOpData.CategoryData = categoryItemData;
                        curOpData.CategoryData = categoryItemData;
                        MiddleSliderOnPointerUpAction(orgOpData, curOpData);
                    };
                    AvatarMiddleSlider.UpdateValue(Character, data, true);
                }

                item.selectCallback = SliderItemClickCallback;
                item.transform.SetParent(AvatarSliderScrollContent, false);
                item.UpdateData(data);
            }
        }
    }

    private void CategoryItemClickCallback(UI_AvatarCategoryItemData selectData, UI_AvatarCategoryItem selectItem)
    {
        // Moves the highlight from the previous category to the tapped one, notifies
        // categorySelectCallback and loads the tapped category's items; tapping the selected
        // category again changes nothing.
        var selectedItem = _selectCategoryItem;
        if (selectedItem != null && selectedItem != selectItem)
        {
            var item = selectedItem;
            var itemData = item.GetData();
            itemData.IsSelect = false;

            item.UpdateModel(itemData);
        }

        if (selectItem != selectedItem)
        {
            var item = selectItem;
            var itemData = item.GetData();
            itemData.IsSelect = true;

            item.UpdateModel(itemData);
            _selectCategoryItem = selectItem;
            _selectCategoryData = itemData;
            if (categorySelectCallback != null)
            {
                categorySelectCallback(selectData);
            }

            GetFaceListByCategoryModel(selectData);
        }

        // The character's rotation is reset on every tap, including repeats.
        AvatarSwipeControl.ResetRotation();
    }

    private void MaterialItemClickCallback(UI_AvatarClothItemData selectData, UI_AvatarClothItem selectItem)
    {
        // Same selection pattern for outfit cells; materialSelectCallback receives the tapped
        // cell's data only when the selection actually changes.
        var selectedItem = _selectClothItem;
        if (selectedItem != null && selectedItem != selectItem)
        {
            var item = selectedItem;
            var itemData = item.GetData();
            itemData.isSelect = false;

            item.UpdateData(itemData);
        }

        if (selectItem != selectedItem)
        {
            var item = selectItem;
            var itemData = item.GetData();
            itemData.isSelect = true;

            item.UpdateData(itemData);
            _selectClothItem = selectItem;

            if (materialSelectCallback != null)
            {
                materialSelectCallback(selectItem.GetData());
            }
        }

        AvatarSwipeControl.ResetRotation();
    }

    private void FaceItemClickCallback(UI_AvatarFaceItemData selectData, UI_AvatarFaceItem selectItem)
    {
        // Selects the tapped face cell and reports the category, new data, previous data and
        // avatar part. Cancel cells carry no part, so the part comes from the new cell, else the
        // previous cell, else the category's keyType; switching from a real item to the cancel
        // cell reports the previous item's part.
        var selectedItem = _selectFaceItem;
        if (selectedItem != null && selectedItem != selectItem)
        {
            UpdateHeadItemSelect(selectedItem, false);
        }

        if (selectItem != selectedItem)
        {
            UpdateHeadItemSelect(selectItem, true);
            var part = AvatarPart.Unknown;
            if (selectData != null && !selectData.isCancelItem)
            {
                part = selectData.isRecommend ? selectData.recNetData.keyType : selectData.netData.keyType;
            }
            else if (selectedItem != null && selectedItem.Data != null && !selectedItem.Data.isCancelItem)
            {
                part = selectedItem.Data.isRecommend
                    ? selectedItem.Data.recNetData.keyType
                    : selectedItem.Data.netData.keyType;
            }
            else if (_selectCategoryItem?.GetData()?.NetData != null)
            {
                part = _selectCategoryItem.GetData().NetData.keyType;
            }

            // The previous data is null when no cell was selected before.
            faceItemSelectCallback?.CanInvoke()?.Invoke(_selectCategoryItem.GetData(), selectData, selectedItem?.Data,
                part);
        }

        AvatarSwipeControl.ResetRotation();
    }

    private void SliderItemClickCallback(UI_AvatarSliderItemData selectData, UI_AvatarSliderItem selectItem)
    {
        // Selecting a slider rebinds the middle slider to it through UpdateSliderItemSelect before
        // sliderItemSelectCallback runs.
        var selectedItem = _selectSliderItem;
        if (selectedItem != null && selectedItem != selectItem)
        {
            UpdateSliderItemSelect(selectedItem, false);
        }

        if (selectItem != selectedItem)
        {
            var item = selectItem;
            UpdateSliderItemSelect(item, true);

            if (sliderItemSelectCallback != null)
            {
                sliderItemSelectCallback(_selectCategoryItem.GetData(), selectData);
            }
        }

        AvatarSwipeControl.ResetRotation();
    }

    private void ColorItemClickCallback(UI_AvatarColorItemData selectData, UI_AvatarColorItem selectItem)
    {
        // Colour cells follow the same selection pattern and part lookup order as face cells.
        var selectedItem = _selectColorItem;
        if (selectedItem != null && selectedItem != selectItem)
        {
            UpdateColorItemSelect(selectedItem, false);
        }

        if (selectItem != selectedItem)
        {
            UpdateColorItemSelect(selectItem, true);
            var part = AvatarPart.Unknown;
            if (selectData != null && !selectData.isCancelItem)
            {
                part = selectData.part;
            }
            else if (selectedItem != null && selectedItem.Data != null && !selectedItem.Data.isCancelItem)
            {
                part = selectedItem.Data.part;
            }
            else if (_selectCategoryItem?.GetData()?.NetData != null)
            {
                part = _selectCategoryItem.GetData().NetData.keyType;
            }

            colorItemSelectCallback?.CanInvoke()
                ?.Invoke(_selectCategoryItem.GetData(), selectData, selectedItem.Data, part);
        }

        AvatarSwipeControl.ResetRotation();
    }

    private void UpdateHeadItemSelect(UI_AvatarFaceItem item, bool select)
    {
        // Writes the flag to the cell's data and redraws it; selecting also makes it
        // _selectFaceItem and the category's CurFaceData.
        var data = item.Data;
        data.isSelect = select;
        if (select)
        {
            _selectFaceItem = item;
            _selectCategoryItem.GetData().CurFaceData = data;
        }

        item.UpdateData(data);
    }

    private void UpdateSliderItemSelect(UI_AvatarSliderItem item, bool select)
    {
        // Selecting rebinds both middle slider handlers to this cell and loads its values into the
        // middle slider.
        var data = item.GetData();
        data.isSelect = select;
        if (select)
        {
            _selectSliderItem = item;
            _selectCategoryItem.GetData().CurSliderItemData = data;
            AvatarMiddleSlider.LSliderValueChanged = (slider, f) =>
            {
                MiddleSliderItemValueChangedCallback(f, slider.Data, item);
            };
            AvatarMiddleSlider.RSliderValueChanged = (slider, f) =>
            {
                MiddleSliderItemValueChangedCallback(f, slider.Data, item);
            };
            AvatarMiddleSlider.UpdateValue(Character, data, true);
        }

        item.UpdateData(data);
    }

    private void UpdateColorItemSelect(UI_AvatarColorItem item, bool select, bool changeUI = true)
    {
        // changeUI false updates selection data without redrawing the cell, for changes belonging
        // to a category that is not on screen.
        var data = item.Data;
        data.isSelect = select;
        if (select)
        {
            _selectColorItem = item;
            _selectCategoryItem.GetData().CurColorItemData = data;
        }

        if (changeUI)
        {
            item.UpdateData(data);
        }
    }

    public void ResetCategorySelectData()
    {
        // Returns every face category to the item, slider and colour state recorded as original
        // (OrgItemId from UpdateContent or UpdateOrgSelectId) and empties the undo history; the
        // open category is fixed on screen, the others only in their data until next opened. Cloth
        // mode ignores the call.
        if (_editType == AvatarEditType.Cloth)
        {
            return;
        }

        _historyDatas.Clear();
        foreach (var categoryData in _categoryItemDatas)
        {
            if (categoryData.ItemType == AvatarItemType.Grid)
            {
                var faceItemData = categoryData.CurFaceData;
                if (faceItemData == null)
                {
                    continue;
                }

                faceItemData.isSelect = false;

                var orgItemId = categoryData.OrgItemId;
                // For the open category, the on-screen cell with the original id is selected, or
                // the cancel cell when that id is -1; if neither is present the selection is
                // cleared.
                if (_selectCategoryItem.GetData().NetData.id == categoryData.NetData.id)
                {
                    UpdateHeadItemSelectWithData(faceItemData, false);
                    var faceItems = AvatarScrollContent.GetComponentsInChildren<UI_AvatarFaceItem>();
                    var isFind = false;
                    foreach (UI_AvatarFaceItem faceItem in faceItems)
                    {
                        if ((orgItemId == -1 && faceItem.Data.isCancelItem) ||
                            (!faceItem.Data.isCancelItem && faceItem.Data.itemId == orgItemId)) //取消item
                        {
                            UpdateHeadItemSelect(faceItem, true);
                            isFind = true;
                            break;
                        }
                    }

                    if (!isFind)
                    {
                        _selectFaceItem = null;
                        _selectCategoryItem.GetData().CurFaceData = null;
                    }
                }
                else
                {
                    // Other categories are fixed only in their cached Datas list.
                    foreach (var itemData in categoryData.Datas)
                    {
                        if ((orgItemId == -1 && itemData.isCancelItem) ||
                            (!itemData.isCancelItem && orgItemId == itemData.itemId)) //取消item
                        {
                            itemData.isSelect = true;
                            categoryData.CurFaceData = itemData;
                            break;
                        }
                    }
                }
            }
            else if (categoryData.ItemType == AvatarItemType.Slider)
            {
                var originSliderData = categoryData.CurSliderItemData;
                if (originSliderData == null)
                {
                    continue;
                }

                // Slider categories only deselect their current slider; for the open category the
                // middle slider is reloaded from it.
                originSliderData.isSelect = false;
                if (_selectCategoryItem.GetData().NetData.id == categoryData.NetData.id)
                {
                    AvatarMiddleSlider.UpdateValue(Character, originSliderData, true);
                }
            }

            // For the open colour category the first colour cell, the cancel entry, is reselected
            // and all others deselected.
            if (_selectCategoryItem.GetData().NetData.id == categoryData.NetData.id && _selectCategoryItem.ContainColorList())
            {
                if (AvatarColorScrollContent != null)
                {
                    for (int i = 0; i < AvatarColorScrollContent.childCount; i++)
                    {
                        var item = AvatarColorScrollContent.GetChild(i).GetComponent<UI_AvatarColorItem>();

                        if (i == 0)
                        {
                            _selectColorItem = item;
                            item.Data.isSelect = true;
                        }
                        else
                        {
                            item.Data.isSelect = false;
                        }

                        UpdateColorItemSelect(item, item.Data.isSelect);
                    }
                }
            }
            else if (_selectCategoryItem.GetData().NetData.id == categoryData.NetData.id && _selectCategoryItem.ContainAlphaSlider())
            {
                //透明度
                var data = _selectCategoryItem.GetData();
                // Reapplies the stored alpha to the bottom slider, or the default when the stored
                // value is the unset marker.
                var curOpacityValue = AvatarModelService.Instance.Setting.Alpha(data.NetData.key);
                var defaultOpacityValue = data.NetData.defaultTransparency;
                if (Math.Abs(curOpacityValue - AvatarPinchSetting.AlphaInitValue) < AvatarPinchSetting.EPSINON)
                {
                    curOpacityValue = defaultOpacityValue;
                }

                AvatarBottomSlider.Setup(0, 100, defaultOpacityValue, curOpacityValue, 0, 100);
            }
        }
    }

    //还原item状态  face
    public void UpdateHeadItemSelectWithData(UI_AvatarFaceItemData data, bool select)
    {
        // Finds the on-screen grid cell whose server data is the same object as data's, comparing
        // recNetData for recommendations and netData otherwise, and sets its selection; a null
        // data with select true clears the face selection instead.
        if (!AvatarScrollContent)
        {
            return;
        }

        if (data == null && select)
        {
            _selectFaceItem = null;
            _selectCategoryItem.GetData().CurFaceData = null;
            return;
        }

        for (int i = 0; i < AvatarScrollContent.childCount; i++)
        {
            var item = AvatarScrollContent.GetChild(i).gameObject.GetComponent<UI_AvatarFaceItem>();
            var itemData = item.Data;
            if (data.isRecommend)
            {
                if (itemData.recNetData == data.recNetData)
                {
                    UpdateHeadItemSelect(item, select);
                    break;
                }
            }
            else
            {
                if (itemData.netData == data.netData)
                {
                    UpdateHeadItemSelect(item, select);
                    break;
                }
            }
        }
    }

    public void UpdateColorItemSelectWithData(UI_AvatarCategoryItemData categoryItemData, UI_AvatarColorItemData data, bool select)
    {
        // Finds the colour cell with the same colour value and sets its selection; the cell is
        // redrawn only when categoryItemData is the category on screen.
        if (!AvatarColorScrollContent)
        {
            return;
        }

        if (data == null && select)
        {
            _selectColorItem = null;
            _selectCategoryItem.GetData().CurColorItemData = null;
            return;
        }

        for (int i = 0; i < AvatarColorScrollContent.childCount; i++)
        {
            var item = AvatarColorScrollContent.GetChild(i).gameObject.GetComponent<UI_AvatarColorItem>();

            if (item.Data.color == data.color)
            {
                // Off-screen categories update selection data without a redraw.
                var changeUI = categoryItemData != null && categoryItemData == _selectCategoryData;
                UpdateColorItemSelect(item, select, changeUI);
                break;
            }
        }
    }

    public void UpdateAlphaSliderWithData(UI_AvatarCategoryItemData categoryItemData, float value)
    {
        // Only the open category updates the bottom slider; an unset alpha is shown as the
        // category's default.
        if (!AvatarBottomSlider)
        {
            return;
        }

        if (!(categoryItemData != null && categoryItemData == _selectCategoryData))
        {
            return;
        }

        var defaultOpacityValue = categoryItemData.NetData.defaultTransparency;
        if (Math.Abs(value - AvatarPinchSetting.AlphaInitValue) < AvatarPinchSetting.EPSINON)
        {
            value = defaultOpacityValue;
        }

        AvatarBottomSlider.Setup(0, 100, defaultOpacityValue, value, 0, 100);
    }

    public void UpdateBoneSliderWithData(UI_AvatarCategoryItemData categoryItemData,UI_AvatarSliderItemData sliderItemData, HeadSliderMaterialData sliderMaterialData, float value,bool showFlowView = true)
    {
        // Applies value to the middle slider only when the category is on screen and
        // sliderItemData is already its current slider; other calls are ignored.
        if (!AvatarMiddleSlider)
        {
            return;
        }

        if (!(categoryItemData != null && categoryItemData == _selectCategoryData && categoryItemData.CurSliderItemData == sliderItemData))
        {
            return;
        }

        categoryItemData.CurSliderItemData = sliderItemData;
        AvatarMiddleSlider.UpdateValue(sliderMaterialData, value, showFlowView);
    }

    private void MiddleSliderItemValueChangedCallback(float value, HeadSliderMaterialData selectData,
        UI_AvatarSliderItem selectItem)
    {
        // Records the cell the change came from before passing the value on.
        _selectSliderItem = selectItem;
        middleSliderItemValueChangedCallback?.Invoke(value, selectData);
    }

    private void MiddleSliderOnPointerUpAction(SliderOperateHistoryData orgOpData,
        SliderOperateHistoryData curOpData)
    {
        MiddleSliderPointerUpCallback?.CanInvoke()?.Invoke(orgOpData, curOpData);
    }

    private void BottomSliderValueChangedCallback(float value, UI_AvatarCategoryItemData selectData)
    {
        bottomSliderValueChangedCallback?.Invoke(value, selectData);
    }

    private void BottomSliderOnPointerUpCallback(UI_AvatarCategoryItemData categoryItemData, float orgValue,
        float curValue, AvatarPart part)
    {
        BottomSliderPointerUpCallback?.CanInvoke()?.Invoke(categoryItemData, orgValue, curValue, part);
    }

    /// <summary>
    /// Outward notifications; the owner applies edits to the avatar and records history. Some are
    /// called through CanInvoke, the rest with only a null check.
    /// </summary>
    public System.Action<UI_AvatarClothItemData> materialSelectCallback;

    public System.Action<UI_AvatarCategoryItemData> categorySelectCallback;

    public System.Action<UI_AvatarCategoryItemData, UI_AvatarFaceItemData, UI_AvatarFaceItemData, AvatarPart> faceItemSelectCallback;

    public System.Action<UI_AvatarCategoryItemData, UI_AvatarSliderItemData> sliderItemSelectCallback;

    public System.Action<UI_AvatarCategoryItemData, UI_AvatarColorItemData, UI_AvatarColorItemData, AvatarPart> colorItemSelectCallback;

    public System.Action<float, HeadSliderMaterialData> middleSliderItemValueChangedCallback;

    public System.Action<SliderOperateHistoryData, SliderOperateHistoryData> MiddleSliderPointerUpCallback;

    public System.Action<float, UI_AvatarCategoryItemData> bottomSliderValueChangedCallback;

    public System.Action<UI_AvatarCategoryItemData, float, float, AvatarPart> BottomSliderPointerUpCallback;

    #endregion

    #region hotfix

    /// <summary>
    /// Mode fixed by Init; most methods branch on it.
    /// </summary>
    private AvatarEditType _editType;
    private UI_AvatarClothItem _selectClothItem;
    private UI_AvatarFaceItem _selectFaceItem;
    private UI_AvatarSliderItem _selectSliderItem;
    private UI_AvatarColorItem _selectColorItem;
    /// <summary>
    /// Highlighted category cell; UpdateContent and the click callbacks read its data, and
    /// ResetCategory clears it.
    /// </summary>
    private UI_AvatarCategoryItem _selectCategoryItem;

    private long GetSelectHeadItemId(UI_AvatarCategoryItemData categoryData)
    {
        // Returns the item id currently set for the category: the head-figure number for the
        // head-shape category, otherwise the value stored under its key in the model settings, or
        // -1 when the key is absent.
        if (categoryData.NetData.keyType == AvatarPart.FaceFigure)
            return AvatarModelService.Instance.Setting.UIHeadFigureNum;
        var selectedItemId = -1L;
        foreach (var setting in AvatarModelService.Instance.Setting.Info)
        {
            if (setting.Key.Equals(categoryData.NetData.key))
            {
                selectedItemId = setting.Value.i;
                return selectedItemId;
            }
        }
        return selectedItemId;
    }

    /// <summary>
    /// Recommendations shown by the head-shape category.
    /// </summary>
    private List<AvatarRecommendHeadFigure> _recommendList;
    /// <summary>
    /// Deep copy of the first recommendation reply, restored by RevokeRecommendList when it is
    /// given null.
    /// </summary>
    private List<AvatarRecommendHeadFigure> _originalRecommendList;
    private List<UI_AvatarCategoryItemData> _categoryItemDatas;
    private List<UI_AvatarCategoryItemData> _pinchCategoryDatas;
    private List<UI_AvatarCategoryItemData> _makeupCategoryDatas;
    /// <summary>
    /// Whether the last category reply allowed recommendations; gates RefreshRecommendList and the
    /// recommend category.
    /// </summary>
    private bool ShowRecommend;

    /// <summary>
    /// First grid row not yet reported; it only grows until the Face grid path resets it to 0.
    /// </summary>
    private int showIndex;
    /// <summary>
    /// Set while a mode switch is pending or animating.
    /// </summary>
    private bool _switching;
    private AvatarSwipeControl _avatarSwipeControl;
    private AvatarSwipeOnOffControl _avatarSwipeOnOffControl;
    /// <summary>
    /// Cloth cells named 0 to 16 stay under animation control; HideItemNotUnderAnimControl fades
    /// those from 17 on.
    /// </summary>
    private const int AnimControlItemCount = 17;

    /// <summary>
    /// Found once with FindObjectOfType and cached; a destroyed instance compares equal to null, so
    /// it is searched for again.
    /// </summary>
    public AvatarSwipeControl AvatarSwipeControl
    {
        get
        {
            if (_avatarSwipeControl == null)
            {
                _avatarSwipeControl = FindObjectOfType<AvatarSwipeControl>();
            }

            return _avatarSwipeControl;
        }
    }

    public AvatarSwipeOnOffControl AvatarSwipeOnOffControl
    {
        get
        {
            if (_avatarSwipeOnOffControl == null)
            {
                _avatarSwipeOnOffControl = FindObjectOfType<AvatarSwipeOnOffControl>();
            }

            return _avatarSwipeOnOffControl;
        }
    }

    public void EnableSwipe(bool enable)
    {
        // Both flags receive the same value.
        AvatarSwipeControl.scrollElementCanSwipe = enable;
        AvatarSwipeOnOffControl.ignore = enable;
    }

    public void ClothReport(Vector2 change)
    {
        // Reports each row the first time it comes within viewHeight of the top, one statistics
        // event per outfit group. With defaults at offset 0, rows 0 and 1 pass (0 and 186 below
        // 300) and row 2 at 372 stops the loop with showIndex at 2; once the content's anchored y
        // reaches 100, row 2 passes since 372 - 100 = 272.
        for (int i = showIndex; i < items.Count / rowCount + 1; i++)
        {
            if (rowSize * i - ClothScrollContent.anchoredPosition.y < viewHeight)
            {
                showIndex++;
                for (int j = i * rowCount; j < items.Count && j < ((i * rowCount) + rowCount); j++)
                {
                    // Entries of another type or without an outfit group, such as placeholder and
                    // empty cells, are skipped.
                    if (!(items[j] is UI_AvatarClothItemData data)) continue;
                    if (data.materialGroupData != null)
                    {
                        MonoSingleton<StatisticsManager>.Instance.Report(new StatisticsModel(
                            StatisticsConstant.STATISTICS_ACTION_SHOW,
                            StatisticsConstant.STATISTICS_TYPE_CLOTHGROUP, "materialShow",
                            data.materialGroupData.id.ToString(),
                            BaseModel.Instance.selfInfo.user.needGenFace
                                ? StatisticsConstant.STATISTICS_FROM_NEW_USER
                                : StatisticsConstant.STATISTICS_FROM_USER_CENTER, GetType().ToString()));
                    }
                }
            }
            else
                break;
        }
    }

    public void AvatarReport(Vector2 change)
    {
        // Same row rule for the face grid. Recommended figures report their makeup ids joined by
        // commas, so ids 3 and 7 become "3,7"; other items report their own id, and cancel cells
        // are skipped.
        for (int i = showIndex; i < items.Count / rowCount + 1; i++)
        {
            if (rowSize * i - AvatarScrollContent.anchoredPosition.y < viewHeight)
            {
                showIndex++;
                for (int j = i * rowCount; j < items.Count && j < ((i * rowCount) + rowCount); j++)
                {
                    if (!(items[j] is UI_AvatarFaceItemData data)) continue;
                    if (data?.netData != null && !data.isCancelItem)
                    {
                        var materialId = "";
                        if (data.isRecommend)
                        {
                            foreach (var figureMakeup in data.recNetData.makeup)
                            {
                                if (materialId == "")
                                {
                                    materialId = figureMakeup.id.ToString();
                                    continue;
                                }

                                materialId = materialId + "," + figureMakeup.id.ToString();
                            }
                        }
                        else
                        {
                            materialId = data.netData.id.ToString();
                        }

                        MonoSingleton<StatisticsManager>.Instance.Report(new StatisticsModel(
                            StatisticsConstant.STATISTICS_ACTION_SHOW,
                            StatisticsConstant.STATISTICS_TYPE_MAKEUP, "materialShow", materialId,
                            BaseModel.Instance.selfInfo.user.needGenFace
                                ? StatisticsConstant.STATISTICS_FROM_NEW_USER
                                : StatisticsConstant.STATISTICS_FROM_USER_CENTER, GetType().ToString()));
                    }
                }
            }
            else
                break;
        }
    }

    public void SetupClothGroupData()
    {
        // Passes the selected outfit and the real outfit list, without placeholders or empty lock
        // cells, to the cloth group, only while that group is visible.
        if (ClothGroup.gameObject.activeSelf)
            ClothGroup.GetComponent<UI_AvatarClothGroup>()
                .SetupClothGroupData(_selectClothItem?.GetData(), _clothItemDatas);
    }

    //取消 和 锁定
    private void AddPlaceHolderData(bool isSlider = false)
    {
        // Fills the grid with twelve placeholder cells while data loads; isSlider true adds none.
        // Face mode first resets the grid to the non-recommend layout.
        if (_editType == AvatarEditType.Face)
        {
            ChangeGridLayout(false);
        }

        if (!isSlider)
        {
            for (int i = 0; i < 12; i++)
            {
                if (_editType == AvatarEditType.Face)
                {
                    var faceItemData = new UI_AvatarFaceItemData(true);
                    AddContent(faceItemData, AvatarItemType.Grid, i);
                }
                else
                {
                    var clothItemData = new UI_AvatarClothItemData(true);
                    AddContent(clothItemData, AvatarItemType.Grid, i);
                }
            }
        }

    }

    private void ChangeGridLayout(bool isRecommend)
    {
        // Recommendation grids use 176-unit cells, others 134, with 44 padding on left, right and
        // top, 70 at the bottom and 40 spacing both ways.
        int left = 44;
        int right = 44;
        const int top = 44;
        const int bottom = 70;
        var cell = isRecommend ? 176f : 134f;

        float spaceX = 40f;
        float spaceY = 40f;
        var gridLayoutGroup = AvatarScrollContent.GetComponent<GridLayoutGroup>();
        gridLayoutGroup.padding = new RectOffset(left, right, top, bottom);
        gridLayoutGroup.cellSize = new Vector2(cell, cell);
        gridLayoutGroup.spacing = new Vector2(spaceX, spaceY);
    }


    public void ShowRiseAnim()
    {
        // Pushes the panel down by its own height and tweens both offsets back to 0 with UIUtils'
        // shared duration and ease, so it slides up into place.
        float offset = transform.rectTransform().GetHeight();

        transform.rectTransform().SetTop(offset);
        transform.rectTransform().SetBottom(-offset);

        var rect = transform.rectTransform().rectTransform();
        DOTween.To(() => rect.offsetMax.y, y => rect.offsetMax = new Vector2(rect.offsetMax.x, y), 0,
            UIUtils.duration).SetEase(UIUtils.tweenType);
        DOTween.To(() => rect.offsetMin.y, y => rect.offsetMin = new Vector2(rect.offsetMin.x, y), 0,
            UIUtils.duration).SetEase(UIUtils.tweenType);
    }

    public void ShowDownAnim(Action finishAction = null)
    {
        // With the cloth group open, the slide is skipped and finishAction runs at once.
        if (ClothGroup.gameObject.activeSelf)
        {
            finishAction?.CanInvoke()?.Invoke();
            return;
        }

        // Slides the panel down by its own height; finishAction runs when the lower-edge tween
        // completes.
        float offset = transform.rectTransform().GetHeight();
        var rect = transform.rectTransform().rectTransform();
        DOTween.To(() => rect.offsetMax.y, y => rect.offsetMax = new Vector2(rect.offsetMax.x, y), -offset,
            UIUtils.duration).SetEase(UIUtils.tweenType);
        DOTween.To(() => rect.offsetMin.y, y => rect.offsetMin = new Vector2(rect.offsetMin.x, y), -offset,
            UIUtils.duration).SetEase(UIUtils.tweenType).OnComplete(() => { finishAction?.CanInvoke()?.Invoke(); });
    }

    private void AvatarSliderScrollViewVisible(bool visible)
    {
        // The ignore flags on both middle sliders are raised only while the slider view is shown
        // and lowered right after; hiding resets both sides' start values.
        if (visible)
        {
            AvatarMiddleSlider.LeftSlider.Slider.IgnoreWillChangeCallback = true;
            AvatarMiddleSlider.RightSlider.Slider.IgnoreWillChangeCallback = true;
            AvatarSliderScrollView.Show();
            AvatarMiddleSlider.LeftSlider.Slider.IgnoreWillChangeCallback = false;
            AvatarMiddleSlider.RightSlider.Slider.IgnoreWillChangeCallback = false;
        }
        else
        {
            AvatarSliderScrollView.Hide();
            AvatarMiddleSlider.InitStartValue(UI_AvatarMiddleSliderElement.SliderSide.Left);
            AvatarMiddleSlider.InitStartValue(UI_AvatarMiddleSliderElement.SliderSide.Right);
        }
    }

    public void HideItemNotUnderAnimControl(bool hide = false)
    {
        // Sets alpha 0 when hide is true, otherwise 1, on cloth cells whose name parses above 16,
        // that is from the eighteenth cell on; children without a CanvasGroup are skipped.
        if (_editType != AvatarEditType.Cloth) return;
        if (ClothScrollContent != null)
        {
            for (int i = 0; i < ClothScrollContent.childCount; i++)
            {
                var child = ClothScrollContent.GetChild(i);
                var cg = child.GetComponent<CanvasGroup>();

                if (cg == null) continue;

                if (child.name.ToInt() > AnimControlItemCount - 1)
                {
                    if (hide)
                    {
                        cg.alpha = 0f;
                    }
                    else
                    {
                        cg.alpha = 1f;
                    }
                }
            }
        }
    }

    #region Inject

    /// <summary>
    /// Scene references assigned on the prefab; Init and the rebuild methods use them without null
    /// checks, except where a container is tested explicitly.
    /// </summary>
    public RectTransform CategoryScrollview;
    [SerializeField] public Image ClothScrollBg;
    [SerializeField] public Image AvatarScrollBg;
    [SerializeField] public RectTransform ClothScrollContent;
    [SerializeField] public RectTransform CategoryContent;
    [SerializeField] public RectTransform AvatarScrollContent;
    [SerializeField] public RectTransform AvatarSliderScrollContent;
    [SerializeField] public RectTransform AvatarColorScrollContent;
    [SerializeField] public RectTransform AvatarGridScrollView;
    [SerializeField] public UI_AvatarMiddleSliderElement AvatarMiddleSlider;
    [SerializeField] public UI_AvatarSlider AvatarBottomSlider;
    [SerializeField] public RectTransform AvatarBottomSliderContainer;
    [SerializeField] public RectTransform AvatarSliderScrollView;
    [SerializeField] public RectTransform AvatarColorScrollView;
    [SerializeField] public Button AvatarSwitchButton;
    [SerializeField] public ScrollRect ClothGridScrollRect;
    [SerializeField] public ScrollRect AvatarGridScrollRect;
    [SerializeField] public UI_AvatarLockImage LockImage;
    [SerializeField] public Button CloseButton;
    [SerializeField] public Button OpenButton;
    [SerializeField] public Transform ClothGroup;
    [SerializeField] public Image IphoneXBottom;

    #endregion


    #endregion
}
