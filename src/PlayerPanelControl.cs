/*
 * Manages the in-room player seat list: it builds a fixed set of seat items on wake-up, then
 * fills, scores, crowns and counts down those items by each user's seat position. The static
 * _itemCaches list is indexed by UserData.position, so per-user updates work only for positions
 * below PlayerCount. The panel also drives a repeating poll through RoomPanelPresenter, reports
 * through the role callback whether the local user is a player or a viewer, and plays a staged
 * score animation that reuses one cached image object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

// 玩家相关界面控制组件
public class PlayerPanelControl : MineBaseControl, IPlayerPanelAction
{
    public Image WatchStateBtn;

    /// <summary>
    /// 玩家数量
    /// </summary>
    public int PlayerCount = 6;

    /// <summary>
    /// Seat items in position order, so the index equals UserData.position; InstantiateItemParts
    /// replaces the list with a new one.
    /// </summary>
    public static List<PlayerItemControl> _itemCaches = new List<PlayerItemControl>();
    private GameObject _animClip;
    private Action<MineData.Role> OnRoleChangAction;
    private TimeControler CurTimer;

    public RoomPanelPresenter RoomPanelPresenter { get; set; }

    private void OnDisable()
    {
        // Stops the polling loop so it does not keep firing while the panel is disabled.
        CancelLoopMessage();
    }

    private void Awake()
    {
        // 实例化球员头像UI
        InstantiateItemParts();
    }

    private void Start()
    {
        
    }

    /// <summary>
    /// 实例化球员头像UI
    /// </summary>
    private void InstantiateItemParts()
    {
        var contentTransf = GetChildComponent<Transform>(transform.gameObject, "PlayerScrollView/Viewport/Content");
        _itemCaches = new List<PlayerItemControl>();
        // Creates PlayerCount items up front; with the default 6, positions 0 to 5 are usable and
        // later updates never add items.
        for (int i = 0; i < PlayerCount; i++)
        {
            var item = LoadPrefab(contentTransf, "Prefab/Game/Mine/AB/PlayerItem");
            _itemCaches.Add(new PlayerItemControl(item.transform));
        }
    }

    /// <summary>
    /// 更新球员列表
    /// </summary>
    /// <param name="roomUsers"></param>
    /// <param name="showScore">是否显示积分</param>
    public void UpdatePlayerList(List<UserData> roomUsers, bool showScore = false)
    {
        // Stays false unless some user in the list has the local userId, so a null or empty list
        // marks the local user as a viewer.
        bool isPlayer = false;
        if (roomUsers != null)
        {
            foreach (var user in roomUsers)
            {
                if (user.userId == Singleton<BaseModel>.Instance.userId)
                {
                    isPlayer = true;
                }
                UpdatePlayer(user, showScore);
            }
        }

        // The flag is written before the callback fires, so a handler can read
        // MineData.MyselfIsPlayer; the callback is skipped if SetOnRoleChang was never called.
        MineData.MyselfIsPlayer = isPlayer;
        if (isPlayer)
        {
            WatchStateBtn.Hide();
            OnRoleChangAction?.Invoke(MineData.Role.Player);
        }
        else
        {
            WatchStateBtn.Show();
            OnRoleChangAction?.Invoke(MineData.Role.Viewer);
        }
    }

    public void UpdatePlayer(UserData user, bool showScore = false)
    {
        // Positions at or beyond the item count are ignored, e.g. position 7 with 6 items updates
        // nothing.
        if (user.position < _itemCaches.Count)
        {
            _itemCaches[user.position].OnDataChanged(user, showScore);
        }
    }

    public void UpdatePlayerListScore(List<UserData> roomUsers)
    {
        if (roomUsers != null)
        {
            foreach (var user in roomUsers)
            {
                UpdatePlayerScore(user);
            }
        }
    }

    public void UpdatePlayerScore(UserData user)
    {
        if (user.position < _itemCaches.Count)
        {
            _itemCaches[user.position].UpdateItemScoreWitchData(user.score);
        }
    }

    /// <summary>
    /// 清空所有球员的霸王标志
    /// </summary>
    public void ClearPlayerOfKing()
    {
        for (int i = 0; i < _itemCaches.Count; i++)
        {
            _itemCaches[i].userData.IsShowCrown = false;
        }

        foreach (var item in _itemCaches)
        {
            item.UpdateItemOfKing();
        }
    }

    /// <summary>
    /// 更新球员的霸王标志
    /// </summary>
    /// <param name="user"></param>
    public void UpdatePlayerOfKing(UserData user)
    {
        // An out-of-range position leaves every crown flag as it was, but the loop below still
        // redraws all items.
        if (user.position < _itemCaches.Count)
        {
            for (int i = 0; i < _itemCaches.Count; i++)
            {
                // Only the item at the user's position gets the crown; every other item is
                // cleared.
                _itemCaches[i].userData.IsShowCrown = i == user.position;
            }
        }

        foreach (var item in _itemCaches)
        {
            item.UpdateItemOfKing();
        }
    }

    /// <summary>
    /// 开始消息刷新
    /// </summary>
    /// <param name="sec"></param>
    public void LaunchMessageLoop(int sec)
    {
        // Cancelling first keeps a second launch from stacking two repeating calls; the first poll
        // runs at once, then every sec seconds.
        CancelLoopMessage();
        // 开始轮询服务器获取消息
        InvokeRepeating("RepeatMessage", 0, sec);
    }

    private void RepeatMessage()
    {
        RoomPanelPresenter?.MessageLoop();
    }

    /// <summary>
    /// 取消消息刷新
    /// </summary>
    public void CancelLoopMessage()
    {
        CancelInvoke("RepeatMessage");
    }

    /// <summary>
    /// 游戏开始倒计时
    /// </summary>
    /// <param name="roundStartData"></param>
    public void StartPlayerCountdown(RoundStartData roundStartData)
    {
        // Dividing by 1000 and taking the absolute value gives a positive count whatever the sign,
        // e.g. 5000 or -5000 both give 5.
        var sec = Mathf.Abs(roundStartData.countdown / 1000);
        // The timer component is added once and reused by later rounds; stopping it before
        // re-initialising restarts any countdown already running.
        if (CurTimer == null)
        {
            CurTimer = gameObject.AddComponent<TimeControler>();
        }

        CurTimer.StopCountDown();
        CurTimer.InitTotalSecond(sec, UpdateCountDown, CountDownFinish, 1);
        foreach (var item in _itemCaches)
        {
            if (item.CanEnableCountDown())
            {
                item.StartCountDown();
            }
        }
    }

    private void UpdateCountDown(string str)
    {
        foreach (var item in _itemCaches)
        {
            if (item.CanEnableCountDown())
            {
                // The timer passes its value as text, which is parsed to an int and shown only on
                // items that allow a countdown.
                item.ShowCountDownUI(int.Parse(str));
            }
        }
    }

    private void CountDownFinish()
    {

    }

    public void StopPlayersCountDown()
    {
        foreach (var item in _itemCaches)
        {
            item.StopCountdown();
        }
    }

    public void StopPlayerCountDown(int id)
    {
        // Only the first item whose id matches is stopped; with no match nothing happens.
        var itemControl = _itemCaches.Find(control => id.Equals(control.GetId()));
        itemControl?.StopCountdown();
    }


    public void UpdatePlayerListScoreWithData(List<ResultUserData> resultUsers, List<UserData> users)
    {
        StartCoroutine(PlayScoreAnimClip(resultUsers, users));
    }

    IEnumerator PlayScoreAnimClip(List<ResultUserData> resultUsers, List<UserData> users)
    {
        int i = 0;
        // Result and user lists are paired by index and the loop stops at the shorter one; each
        // result goes to the item at its own position, one second apart.
        for (; i < resultUsers.Count && i < users.Count; i++)
        {
            var resultUser = resultUsers[i];
            _itemCaches[resultUser.position].UpdateScoreAndAnimclipParent(GetAnimClipCache(), resultUser.value, users[i]);
            yield return new WaitForSeconds(1f);
        }

        if (_animClip != null) 
            _animClip.SetActive(false);
    }

    private GameObject GetAnimClipCache()
    {
        // The score image is instantiated on first use, and the same object is handed to every
        // item in turn.
        if (_animClip == null)
        {
            _animClip = Instantiate(ResLoader.Load<GameObject>("Prefab/Game/Mine/AB/ScoreImage", false));
        }

        return _animClip;
    }

    public void SetOnRoleChang(Action<MineData.Role> action)
    {
        OnRoleChangAction = action;
    }
}
