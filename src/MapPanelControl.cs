/*
 * Builds and drives a square minesweeper board of cell GameObjects, with the matching and result
 * overlays shown around it. Awake creates gridRowCount × gridRowCount cells from a prefab.
 * UpdateMapWithDatas rebuilds the cells when the incoming row count differs, then sets each cell's
 * look and clickability from its CellData. A click on a clickable cell shows a shared pressed
 * background and a pop image with two buttons. Those buttons turn the cell's name index back into
 * a row and column, send a MarkData through MapPanelPresenter and turn clicking off. Cached helper
 * objects are destroyed in OnDestroy, which also turns multi-touch back on after Awake turned it
 * off.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapPanelControl : MineBaseControl, IMapPanelAction
{
    // 对应要显示出来几个雷区
    public int gridRowCount = 8;

    // 对应最初开发的屏幕大小
    public int screenWidth = 750;
    public int screenHeight = 1334;

    /// <summary>
    /// Indexed [row][column]; the cell at [r][c] is named "MsCell_" + (r * gridRowCount + c).
    /// </summary>
    private List<List<GameObject>> _cellGameObjects;
    private Transform _mapLayout;
    private RectTransform _mapMask;
    /// <summary>
    /// One shared ScoreImage instance, moved under whichever cell is animating when that cell has
    /// no ScoreImage of its own.
    /// </summary>
    private GameObject _animClipCache;
    /// <summary>
    /// One shared pressed background, reparented under each clicked cell in turn.
    /// </summary>
    private GameObject _pressedBgCache;

    private GridLayoutGroup _gridLayoutGroup;

    private Transform _matchingLayout;
    private Transform _resultLayout;

    private CountdownControl _countdown;

    private ResultRankControl _resultRankControl;

    /// <summary>
    /// Pop images keyed by prefab path, so each direction is loaded once and then reused.
    /// </summary>
    private Dictionary<string, RectTransform> _popTransforms = new Dictionary<string, RectTransform>();

    /// <summary>
    /// 不知道为什么LUA那边回调类属性 读取 报空引用
    /// 这里我在CS中帮他设置好引用
    /// </summary>
    private MapPanelPresenter _mapPanelPresenter;
    /// <summary>
    /// Must be set before a cell is clicked or a MarkUser cell is updated, since both dereference
    /// it.
    /// </summary>
    public MapPanelPresenter MapPanelPresenter
    {
        get { return _mapPanelPresenter; }
        set
        {
            _mapPanelPresenter = value;
        }
    }

    private RoomPanelPresenter _roomPanelPresenter;
    /// <summary>
    /// Handed to the ResultRankControl when the result layout is created, so it must be set before
    /// that happens.
    /// </summary>
    public RoomPanelPresenter RoomPanelPresenter
    {
        get
        {
            return _roomPanelPresenter;
        }
        set
        {
            _roomPanelPresenter = value;
        }
    }

    /// <summary>
    /// The column constraint is set before InstantiateMap so the new cells wrap into rows of
    /// gridRowCount. An Inspector value for gridRowCount is already applied by the time Awake runs.
    /// </summary>
    private void Awake()
    {
        //禁用多点触控
        Input.multiTouchEnabled = false;

        _mapLayout = GetChildComponent<Transform>(gameObject, "MapLayout");
        _mapMask = GetChildComponent<RectTransform>(gameObject, "MapMask");
        _gridLayoutGroup = _mapLayout.GetComponent<GridLayoutGroup>();
        //Layout列数锁死为gridRowCount
        _gridLayoutGroup.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
        _gridLayoutGroup.constraintCount = gridRowCount;

        InstantiateMap();
    }

    #region Start
    void Start()
    {

    }
    #endregion

    #region InstantiateMap 初始化地图层级
    /// <summary>
    /// Fills _cellGameObjects row by row, starting a new row list every gridRowCount cells. For
    /// example, with 8 the loop makes 64 cells and cell 9 lands at [1][1].
    /// </summary>
    private void InstantiateMap()
    {
        List<List<GameObject>> cells = new List<List<GameObject>>();

        var rowElements = new List<GameObject>();
        cells.Add(rowElements);

        var asset = ResLoader.Load<GameObject>("Prefab/Game/Mine/AB/MsCell");

        // The product is compared against a uint counter. A zero or negative gridRowCount yields
        // no cells.
        for (uint i = 0; i < gridRowCount * gridRowCount; i++)
        {
            // worldPositionStays is true here, so the scale is reset to one on the next line to
            // undo any parent scaling.
            var eachCell = Instantiate(asset, _mapLayout, true);
            eachCell.transform.localScale = Vector3.one;

            // OnClickCellButton parses the number after '_' as the cell's position, so this name
            // format must not change.
            eachCell.name = "MsCell_" + i;

            // Skipping i == 0 keeps the first row on the list that was added before the loop.
            if (i > 0 && i % gridRowCount == 0)
            {
                rowElements = new List<GameObject>();
                cells.Add(rowElements);
            }

            rowElements.Add(eachCell);

            // Every new cell starts clickable. UpdateCellWithData removes the button for revealed
            // states.
            AddButtonComponentToCell(eachCell);
        }

        _cellGameObjects = cells;
    }
    #endregion

    /// <summary>
    /// Starts the score animation, one cell per second in list order.
    /// </summary>
    public void UpdateResultScoreWitchData(List<ResultUserData> users)
    {
        StartCoroutine(PlayScoreAnimClip(users));
    }


    #region PlayScoreAnimClip 播放Score动画
    /// <summary>
    /// Iterates over a copy from ToList, so changes to the caller's list during the one-second
    /// waits do not affect this loop.
    /// </summary>
    private IEnumerator PlayScoreAnimClip(List<ResultUserData> users)
    {
        foreach (var user in users.ToList())
        {
            //加载动画预制件
            var childGo = GetChildViewByHierarchy(user.location);

            GameObject scoreGo;
            // A ScoreImage already under the cell is used as is. Otherwise the single cached
            // instance is created once and then moved here.
            if (childGo.transform.Find("ScoreImage") == null)
            {
                if (_animClipCache == null)
                {
                    scoreGo = Instantiate(ResLoader.Load<GameObject>("Prefab/Game/Mine/AB/ScoreImage"));
                    scoreGo.transform.localScale = Vector3.one;
                    _animClipCache = scoreGo;
                }
                else
                {
                    scoreGo = _animClipCache;
                }
                // worldPositionStays is false, so the image keeps its local layout relative to the
                // new cell.
                scoreGo.transform.SetParent(childGo.transform, false);
            }
            else
            {
                // When the cell already has a ScoreImage child, that child is used, so its
                // Animator is the one played.
                scoreGo = childGo.transform.Find("ScoreImage").gameObject;
            }

            scoreGo.SetActive(true);
            var imageAnimator = scoreGo.GetComponent<Animator>();

            // The Animator is reset to NormalState before the "value" parameter is set, so each
            // user's score animation starts from the same state.
            imageAnimator.Play("NormalState");
            imageAnimator.SetInteger("value", user.value);

            yield return new WaitForSeconds(1);
        }

        // Only the shared cached image is hidden at the end. ScoreImage children found on cells
        // stay active.
        if (_animClipCache != null)
        {
            _animClipCache.SetActive(false);
        }
    }

    /// <summary>
    /// location.x is the row and location.y the column, the same order AddPopButtonListener uses
    /// when building MarkLocation.
    /// </summary>
    private GameObject GetChildViewByHierarchy(MarkLocation location)
    {
        return _cellGameObjects[location.x][location.y];
    }
    #endregion

    /// <summary>
    /// Only changes the count and the layout constraint. The caller has to rebuild the cells
    /// itself.
    /// </summary>
    void SetGridLayoutRowCount(int row)
    {
        gridRowCount = row;
        if (_gridLayoutGroup != null)
        {
            _gridLayoutGroup.constraintCount = gridRowCount;
        }
    }

    //加载每关的地图（开局、结算界面都用到）
    public void UpdateMapWithDatas(List<List<CellData>> mapDatas, bool roundClickable = false)
    {
        // A null or empty map leaves the board untouched.
        if (mapDatas != null && mapDatas.Count > 0)
        {
            var currentMapRow = mapDatas.Count;
            // A different row count destroys every existing cell and builds a new square grid of
            // the new size.
            if (currentMapRow != gridRowCount)
            {
                SetGridLayoutRowCount(currentMapRow);
                // The old cells under _mapLayout are destroyed before the new ones are built.
                foreach (var oldRow in _cellGameObjects)
                {
                    foreach (var oldCell in oldRow)
                    {
                        Destroy(oldCell);
                    }
                }
                InstantiateMap();
            }

            // The grid is square, so no inner list may be longer than the number of rows, or the
            // cell lookup goes out of range.
            for (int i = 0; i < mapDatas.Count; i++)
            {
                var rows = mapDatas[i];
                for (int j = 0; j < rows.Count; j++)
                {
                    UpdateCellWithData(rows[j], i, j);
                }
            }
        }
    }

    /// <summary>
    /// Picks the cell's visuals and clickability from cellData.type. A type not listed in the
    /// switch leaves the cell as it is.
    /// </summary>
    public void UpdateCellWithData(CellData cellData, int row, int column)
    {
        GameObject gameObject = _cellGameObjects[row][column];

        switch (cellData.type)
        {
            // Nil hides every child under bottomBg and removes the button.
            case MineData.RoundMarkType.Nil:
                RemoveButtonComponentFromCell(gameObject);
                UnActiveCellChildren(gameObject);
                break;
            // Hide shows only bottomBg/topBg and makes the cell clickable again.
            case MineData.RoundMarkType.Hide:
                AddButtonComponentToCell(gameObject);
                ActiveCellWithPath(gameObject, "bottomBg/topBg");
                break;
            // Number shows the simple cell with the image chosen by GetSourceImgWitchValue.
            case MineData.RoundMarkType.Number:
                RemoveButtonComponentFromCell(gameObject);
                AddCellToParent(gameObject, GetSourceImgWitchValue(cellData.value));
                break;
            case MineData.RoundMarkType.MarkmineFalse:
                RemoveButtonComponentFromCell(gameObject);
                AddCellToParent(gameObject, "sl_qipan_zhasi");
                break;
            case MineData.RoundMarkType.MarkmineTrue:
                RemoveButtonComponentFromCell(gameObject);
                AddCellToParent(gameObject, "sl_tubiao_qizi");
                break;
            // MarkUser picks a multi-user prefab by user count and then fills in its arrows and
            // avatars.
            case MineData.RoundMarkType.MarkUser:
                RemoveButtonComponentFromCell(gameObject);
                AddMultiCellToParent(gameObject, GetCellNameByNum(cellData.GetUserCount()), cellData);
                break;
        }
    }

    #region CellButton
    /// <summary>
    /// Reuses an existing Button, so a cell never gets a second one.
    /// </summary>
    private void AddButtonComponentToCell(GameObject go)
    {
        var button = go.GetComponent<Button>();
        if (button == null)
        {
            button = go.AddComponent<Button>();
        }
        // Clearing first keeps repeated Hide updates from stacking duplicate click handlers.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() =>
        {
            OnClickCellButton(go);
        });
    }

    /// <summary>
    /// Ignored while the presenter reports the round as not clickable, and for a user who is not a
    /// player.
    /// </summary>
    private void OnClickCellButton(GameObject gameObject)
    {
        if (!MapPanelPresenter.RoundClickable())
        {
            return;
        }

        //观局禁止点击
        if (!MineData.MyselfIsPlayer)
        {
            return;
        }

        // The pressed background is loaded once, then moved to each clicked cell.
        if (_pressedBgCache == null)
        {
            _pressedBgCache = LoadPrefabAndSetPos(gameObject.transform, "Prefab/Game/Mine/AB/MsCellPressedBg", Vector3.zero);
        }
        _pressedBgCache.SetActive(transform);
        _pressedBgCache.transform.SetParent(gameObject.transform);

        _pressedBgCache.transform.position = gameObject.transform.position;
        // 排列到序列最前
        _pressedBgCache.transform.SetAsFirstSibling();

        // Recovers the flat index written by InstantiateMap, for example "MsCell_10" gives 10.
        var pos = Int32.Parse(gameObject.name.Split('_')[1]);

        // Despite its name, this holds the clicked cell's RectTransform.
        var sizeDelta = gameObject.transform as RectTransform;

        // Hides any pop image left open by an earlier click, so only one shows at a time.
        HideRotationPopImages();

        // 该方格位置为0， 或者 算法定位是8的倍数（行倍数） 去向左arrow
        RectTransform rotationPopImageTransform;
        // The first column, where pos % gridRowCount is 0, gets the left pop. With 8 that is 0, 8,
        // 16 and so on; pos == 0 is already covered by the modulo.
        if (pos == 0 || pos % gridRowCount == 0)
        {
            rotationPopImageTransform = CalculateLeftPopAnchoredPos(sizeDelta);
        }
        // 如果是算法定位是7，15，末尾那个
        else if ((pos + 1) % gridRowCount == 0)
        {
            // The last column gets the right pop. With 8 that is 7, 15, …, 63.
            rotationPopImageTransform = CalculateRightPopAnchoredPos(sizeDelta);
        }
        // 如果算法定位属于最后一排
        else if ((pos + 1 > (gridRowCount - 2) * gridRowCount && pos + 1 < (gridRowCount - 1) * gridRowCount) || (pos + 1 > (gridRowCount - 1) * gridRowCount && pos + 1 < gridRowCount * gridRowCount))
        {
            // The bounds are exclusive and cover the last two rows, not just the last one. With 8,
            // pos + 1 in 49–55 or 57–63 gives pos 49–54 and 57–62 here, because the edge columns
            // were taken by the earlier branches.
            rotationPopImageTransform = CalculateDownPopAnchoredPos(sizeDelta);
        }
        else
        {
            // All remaining cells get the up pop.
            rotationPopImageTransform = CalculateUpPopAnchoredPos(sizeDelta);
        }

        // LeftButton marks a mine and RightButton sends MarkNil, both for the same clicked cell.
        AddPopButtonListener(pos, rotationPopImageTransform, MineData.RoundMarkAction.MarkMine, buttonName: "LeftButton");
        AddPopButtonListener(pos, rotationPopImageTransform, MineData.RoundMarkAction.MarkNil, buttonName: "RightButton");
    }

    /// <summary>
    /// Converts the flat index into a column dx and row dy. For example, with 8 and pos 10: (10 +
    /// 1) % 8 = 3 gives dx 2, and ceil(11 / 8) = 2 gives dy 1, so row 1, column 2. With pos 15 the
    /// remainder is 0, so dx is 7 and dy is 1.
    /// </summary>
    private void AddPopButtonListener(int pos, Transform transform, MineData.RoundMarkAction action, string buttonName = "LeftButton")
    {
        var newXIndex = (pos + 1) % gridRowCount;
        var dx = newXIndex == 0 ? gridRowCount - 1 : newXIndex - 1;
        var newYIndex = Mathf.CeilToInt((float)(pos + 1) / gridRowCount);
        var dy = newYIndex - 1;

        var buttonTransform = transform.Find(buttonName);
        var button = buttonTransform.GetComponent<Button>();
        if (button == null)
        {
            button = buttonTransform.gameObject.AddComponent<Button>();
        }
        button.onClick.RemoveAllListeners();
        // Listeners are reset on every click, so only the latest cell's position is sent.
        button.onClick.AddListener(() =>
        {
            HideRotationPopImages();
            _pressedBgCache.SetActive(false);
            // MarkLocation takes the row first, matching GetChildViewByHierarchy. After sending,
            // clicking stays off until the presenter turns it back on.
            MapPanelPresenter.SendMarkMessage(new MarkData(action, new MarkLocation(dy, dx)));
            //设置为不可点击
            MapPanelPresenter.SetRoundClickable(false);
        });
    }

    /// <summary>
    /// Deactivates every cached pop image. Nothing is destroyed.
    /// </summary>
    private void HideRotationPopImages()
    {
        if (_popTransforms != null)
        {
            foreach (var eachRectTransfrom in _popTransforms.Values)
            {
                eachRectTransfrom.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The first request for a path loads the prefab under _mapMask and caches it. Later requests
    /// reactivate the cached instance.
    /// </summary>
    private RectTransform GetRotationPopImage(string path)
    {
        RectTransform rotationPopImage;
        if (_popTransforms.ContainsKey(path))
        {
            rotationPopImage = _popTransforms[path];
            rotationPopImage.gameObject.SetActive(true);
        }
        else
        {
            rotationPopImage = LoadUiPrefabAndSibling(_mapMask, path); ;
            _popTransforms.Add(path, rotationPopImage);
        }
        return rotationPopImage;
    }

    /// <summary>
    /// Placed at the cell's x and lowered by half the pop's width.
    /// </summary>
    private RectTransform CalculateUpPopAnchoredPos(RectTransform cellTransform)
    {
        var rotationPopImageTransform = GetRotationPopImage("Prefab/Game/Mine/AB/UpPopImage");
        var x = cellTransform.anchoredPosition.x;
        var y = cellTransform.anchoredPosition.y - rotationPopImageTransform.rect.width / 2;
        rotationPopImageTransform.anchoredPosition = new Vector2(x, y);
        return rotationPopImageTransform;
    }

    /// <summary>
    /// Placed at the cell's x and raised by half the pop's width, so bottom-row cells open upward.
    /// </summary>
    private RectTransform CalculateDownPopAnchoredPos(RectTransform cellTransform)
    {
        var rotationPopImageTransform = GetRotationPopImage("Prefab/Game/Mine/AB/DownPopImage");
        var x = cellTransform.anchoredPosition.x;
        var y = cellTransform.anchoredPosition.y + rotationPopImageTransform.rect.width / 2;
        rotationPopImageTransform.anchoredPosition = new Vector2(x, y);
        return rotationPopImageTransform;
    }

    /// <summary>
    /// For example, with a mask width of 700, pop width 200 and cell width 80: x = 350 − (140 + 40)
    /// − 8 = 162. y is half the mask width plus the cell's anchored y, so a cell at −120 gives 230.
    /// </summary>
    private RectTransform CalculateRightPopAnchoredPos(RectTransform cellTransform)
    {
        var rotationPopImageTransform = GetRotationPopImage("Prefab/Game/Mine/AB/RightPopImage");
        var maskWidth = _mapMask.rect.width;
        var popWidth = rotationPopImageTransform.rect.width;
        var cellWidth = cellTransform.rect.width;
        var x = maskWidth / 2 - ((popWidth + cellWidth) / 2 + cellWidth / 2) - 8;
        var y = maskWidth / 2 + cellTransform.anchoredPosition.y;
        rotationPopImageTransform.anchoredPosition = new Vector2(x, y);
        return rotationPopImageTransform;
    }

    /// <summary>
    /// Mirror of the right pop: the same numbers give x = −162, with the same y.
    /// </summary>
    private RectTransform CalculateLeftPopAnchoredPos(RectTransform cellTransform)
    {
        var rotationPopImageTransform = GetRotationPopImage("Prefab/Game/Mine/AB/LeftPopImage");
        var maskWidth = _mapMask.rect.width;
        var popWidth = rotationPopImageTransform.rect.width;
        var cellWidth = cellTransform.rect.width;
        var x = -(maskWidth / 2 - ((popWidth + cellWidth) / 2 + cellWidth / 2)) + 8;
        var y = maskWidth / 2 + cellTransform.anchoredPosition.y;
        rotationPopImageTransform.anchoredPosition = new Vector2(x, y);
        return rotationPopImageTransform;
    }

    /// <summary>
    /// Without a Button, the cell no longer reacts to clicks.
    /// </summary>
    private void RemoveButtonComponentFromCell(GameObject go)
    {
        var button = go.GetComponent<Button>();
        if (button != null)
        {
            Destroy(button);
        }
    }
    #endregion

    #region CellOperation
    /// <summary>
    /// Shows the single simple cell under bottomBg with the given image and hides every other
    /// bottomBg child, including topBg.
    /// </summary>
    private void AddCellToParent(GameObject parent, string imageName)
    {
        var bottomCell = parent.transform.Find("bottomBg");
        Transform simpleCell = null;
        foreach (Transform eachChild in bottomCell)
        {
            // Matching is by substring, so a clone created below, whose name still contains
            // "SimpleCell", is found again on later calls.
            if (eachChild.name.Contains("SimpleCell"))
            {
                eachChild.gameObject.SetActive(true);
                simpleCell = eachChild;
            }
            else
            {
                eachChild.gameObject.SetActive(false);
            }
        }

        // The prefab is created only once per cell. World position is copied before reparenting,
        // and the scale is reset afterwards.
        if (simpleCell == null)
        {
            var cellObject = Instantiate(ResLoader.Load("Prefab/Game/Mine/AB/MsSimpleCell")) as GameObject;
            if (cellObject != null)
            {
                cellObject.transform.position = bottomCell.transform.position;
                cellObject.transform.SetParent(bottomCell.transform);
                cellObject.transform.localScale = Vector3.one;
                simpleCell = cellObject.transform;
            }
        }

        // imageName is resolved under UI/Game/Mine/AB/.
        SetImageFromRes(simpleCell.gameObject, "UI/Game/Mine/AB/" + imageName);
    }

    /// <summary>
    /// Same show-one-hide-the-rest pattern as AddCellToParent, keyed by the multi-user prefab name.
    /// The prefab is created on first use.
    /// </summary>
    private void AddMultiCellToParent(GameObject parent, String cellName, CellData cellData)
    {
        var bottomCell = parent.transform.Find("bottomBg");
        Transform sameCell = null;
        foreach (Transform eachChild in bottomCell)
        {
            if (eachChild.name.Contains(cellName))
            {
                eachChild.gameObject.SetActive(true);
                sameCell = eachChild;
            }
            else
            {
                eachChild.gameObject.SetActive(false);
            }
        }

        if (sameCell == null)
        {
            var cellObject = Instantiate(ResLoader.Load("Prefab/Game/Mine/AB/" + cellName)) as GameObject;
            cellObject.transform.SetParent(bottomCell.transform);
            cellObject.transform.position = bottomCell.position;
            cellObject.transform.localScale = Vector3.one;
            sameCell = cellObject.transform;
        }

        // The same CellData drives the arrows and avatars inside the chosen prefab.
        UpdateUserSubCell(sameCell.gameObject, cellData);
    }

    /// <summary>
    /// topBg sits under bottomBg, so it is hidden with its siblings first and then switched back on
    /// alone.
    /// </summary>
    private void ActiveCellWithPath(GameObject go, string gameObjectPath)
    {
        UnActiveCellChildren(go);
        go.transform.Find(gameObjectPath).gameObject.SetActive(true);
    }

    /// <summary>
    /// Only direct children of bottomBg are hidden. Deeper children keep their own active state.
    /// </summary>
    private void UnActiveCellChildren(GameObject parent)
    {
        //检索所有子Transform，决定是否隐藏
        foreach (Transform eachChild in parent.transform.Find("bottomBg"))
        {
            eachChild.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Pairs arrows, headers and users by their order. Arrows are matched by "arrow"
    /// (case-sensitive) and headers by "header" in any case.
    /// </summary>
    private void UpdateUserSubCell(GameObject go, CellData cellData)
    {
        if (cellData != null && cellData.GetUserCount() > 0)
        {
            //获取多用户Cell的arrow和头像框
            var allChildTransforms = go.GetComponentsInChildren<Transform>();
            var arrowTransform = allChildTransforms.Where(t => t.name.Contains("arrow")).ToList();
            var headerTransform = allChildTransforms.Where(t => t.name.ToLower().Contains("header")).ToList();

            // Nothing is updated unless the arrow, header and user counts are all equal.
            if (arrowTransform.Count == headerTransform.Count && arrowTransform.Count == cellData.users.Count)
            {
                var sumOfUser = arrowTransform.Count;
                for (int i = 0; i < sumOfUser; i++)
                {
                    var eachArrowTransform = arrowTransform[i];
                    var eachHeaderTransform = headerTransform[i];
                    var eachUser = cellData.users[i];
                    // The arrow shows only for users whose IsMarked is true.
                    eachArrowTransform.gameObject.SetActive(eachUser.IsMarked());

                    // When the presenter has no user for this id, the header is left as it was.
                    var lastUser = MapPanelPresenter.GetUserWithId(eachUser.userId);
                    if (lastUser != null)
                    {
                        //存储下来所有玩家眼中的地图状态  用户刚加入时候会latest 会为null
                        var mapPanelPlayer = eachHeaderTransform.GetComponentInChildren<MineMapPlayerIconElement>();
                        if (mapPanelPlayer == null)
                        {
                            // The new icon goes first among the header's children and takes the
                            // header's size.
                            var mapHeadCell = MineMapPlayerIconElement.Create(lastUser, eachHeaderTransform, true);
                            mapHeadCell.rectTransform().SetSiblingIndex(0);
                            mapHeadCell.rectTransform().sizeDelta = eachHeaderTransform.rectTransform().sizeDelta;
                        }
                        else
                        {
                            mapPanelPlayer.Init(lastUser, true);
                        }
                    }
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// -5, 0–3 and 6 map to sl_score_&lt;value&gt;. Anything else, for example 4, falls back to
    /// sl_score_1.
    /// </summary>
    private string GetImageSourceWithScore(int value)
    {
        if (value != -5 && value != 6 && (value < 0 || value > 3))
        {
            return "sl_score_1";
        }

        return "sl_score_" + value;
    }

    /// <summary>
    /// Values 0–8 give sl_shuzi_&lt;value&gt;. Out-of-range values such as 9 or −1 give sl_shuzi_1.
    /// </summary>
    private string GetSourceImgWitchValue(int value)
    {
        if (value > 8 || value < 0)
        {
            return "sl_shuzi_1";
        }

        return "sl_shuzi_" + value;
    }

    /// <summary>
    /// Counts 1–6 map to the matching prefab name.
    /// </summary>
    private String GetCellNameByNum(int num)
    {
        switch (num)
        {
            case 1:
                return "MsOneCell";
            case 2:
                return "MsTwoCell";
            case 3:
                return "MsThreeCell";
            case 4:
                return "MsFourCell";
            case 5:
                return "MsFiveCell";
            case 6:
                return "MsSixCell";
        }

        // Any other count, including 0 or 7, uses MsThreeCell. UpdateUserSubCell then leaves the
        // avatars alone unless the counts happen to line up.
        return "MsThreeCell";
    }

    #region CommonMatching 公共匹配组件显示状态
    /// <summary>
    /// Finds the match layout.
    /// </summary>
    /// <returns>The match layout.</returns>
    /// <param name="isCreate">If set to <c>true</c> is create.</param>
    private Transform FindMatchLayout(bool isCreate = false)
    {
        // The lookup result is cached. The layout is created from the prefab only when it is not
        // found and isCreate is true.
        if (_matchingLayout == null)
        {
            _matchingLayout = transform.Find("MatchingLayout");
            if (_matchingLayout == null && isCreate)
            {
                _matchingLayout = LoadPrefabAndSetPos(transform, "Prefab/Game/Mine/AB/MatchingLayout", Vector3.zero).transform;
                // Zero offsets stretch the layout to fill its parent.
                _matchingLayout.GetComponent<RectTransform>().offsetMin = new Vector3(0, 0);
                _matchingLayout.GetComponent<RectTransform>().offsetMax = new Vector3(0, 0);
                // The fixed name lets the Find above locate this instance later.
                _matchingLayout.name = "MatchingLayout";
            }
        }
        return _matchingLayout;
    }
    #endregion

    #region CommonMatching 结果匹配组件显示状态

    /// <summary>
    /// Finding an existing result layout also stops its countdown and destroys its items, even when
    /// the caller only wants to hide it.
    /// </summary>
    Transform FindResultLayout(bool isCreate = false)
    {
        if (_resultLayout == null)
        {
            _resultLayout = transform.Find("ResultLayout");
        }

        if (_resultLayout != null)
        {
            var resultR = _resultLayout.GetComponent<ResultRankControl>();
            resultR.StopCountdown();
            resultR.DestoryItems();
            return _resultLayout;
        }
        // 结算界面 只有住页面动态生成
        if (isCreate)
        {
            // Created only when asked to, and handed RoomPanelPresenter right away.
            _resultLayout = LoadPrefabAndSetPos(transform, "Prefab/Game/Mine/AB/ResultLayout", Vector3.zero).transform;
            _resultLayout.name = "ResultLayout";
            _resultLayout.GetComponent<ResultRankControl>().RoomPanelPresenter = RoomPanelPresenter;
        }
        return _resultLayout;
    }

    /// <summary>
    /// Switches which of the board, match layout and result layout are visible. States not handled
    /// here change nothing.
    /// </summary>
    public void SwitchMapView(MapPanelState gameState, bool ready = false)
    {
        // Matching hides the result layout and the board, then creates a common match element with
        // the ready flag.
        if (gameState == MapPanelState.Matching)
        {
            SetChildActive(FindResultLayout(), false);
            _mapLayout.gameObject.SetActive(false);

            //匹配中
            UI_GameCommonMatchElement.Create(transform, ready);
        }
        else if (gameState == MapPanelState.Playing)
        {
            // Playing hides both overlays and shows the board.
            SetChildActive(FindMatchLayout(), false);
            SetChildActive(FindResultLayout(), false);

            _mapLayout.gameObject.SetActive(true);
        }
        else if (gameState == MapPanelState.GameOver)
        {
            // GameOver hides only the match layout. The board stays in whatever state it had.
            SetChildActive(FindMatchLayout(), false);
        }
    }

    #endregion

    #region 资源释放
    /// <summary>
    /// Destroys the cached score image, pressed background and pop images, and clears the pop
    /// cache.
    /// </summary>
    private void Release()
    {
        if (_animClipCache != null)
        {
            Destroy(_animClipCache);
            _animClipCache = null;
        }
        if (_pressedBgCache != null)
        {
            Destroy(_pressedBgCache);
            _pressedBgCache = null;
        }
        if (_popTransforms != null)
        {
            foreach (var rectTransfrom in _popTransforms.Values)
            {
                Destroy(rectTransfrom.gameObject);
            }
            _popTransforms.Clear();
        }
    }

    /// <summary>
    /// Turns multi-touch back on, since Awake turned it off globally.
    /// </summary>
    private void OnDestroy()
    {
        Input.multiTouchEnabled = true;

        Release();
    }
    #endregion
}
