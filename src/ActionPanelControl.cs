/*
 * Connects the in-game button bar to a room presenter for a Unity UI panel. It sends quit
 * messages, and role and queue requests, and it shows the room count and a viewer list. The viewer
 * panel is found and wired the first time it is opened. Its list arrives through a presenter
 * callback, and later updates go to the panel only once it exists. RoomPanelPresenter and
 * _gameButtonBarElement must be set before any eye-icon click.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ActionPanelControl : MineBaseControl, IActionPanelAction
{
    private Text _mineCount;
    public Transform _mineCountTf;

    [HideInInspector]
    public Image _eyeIcon;

    private ViewerPanelControl _viewerPanelControl;
    private RoomPanelPresenter mRoomPanelPresenter;
    public RoomPanelPresenter RoomPanelPresenter
    {
        get
        {
            return mRoomPanelPresenter;
        }

        set
        {
            mRoomPanelPresenter = value;
        }
    }

    [HideInInspector]
    public UI_GameButtonBarElement _gameButtonBarElement;
    private bool activeFlag = false;
    // 场景加载事件
    internal void Awake()
    {
    }

    // 帮助按钮
    void OnHelpClick()
    {
    }

    // 分享按钮
    void OnShareClick()
    {
    }

    /// <summary>
    /// The child "ViewerPanel" is looked up and given the bar's content and buttons only once. The
    /// three delegates are assigned again on every call, so each one always calls the current
    /// RoomPanelPresenter.
    /// </summary>
    void InstantiateViewerPanel()
    {
        if (_viewerPanelControl == null)
        {
            _viewerPanelControl = transform.Find("ViewerPanel").GetComponent<ViewerPanelControl>();

            _viewerPanelControl._content = _gameButtonBarElement.Content;
            _viewerPanelControl._queueUpGo = _gameButtonBarElement.QueueBtn.gameObject;
            _viewerPanelControl._cancelQueueUpGo = _gameButtonBarElement.CancelBtn.gameObject;
            _viewerPanelControl._lookAtGo = _gameButtonBarElement.LookAtBtn.gameObject;
        }
        _viewerPanelControl.lookDelegate = delegate
            {

                RoomPanelPresenter.SendSwitchRoleMessage(MineData.Role.Viewer);
            };
        _viewerPanelControl.queueDelegate = delegate
            {
                RoomPanelPresenter.SendLineUpMessage(true);
            };
        _viewerPanelControl.cancelQueueDelegate = delegate
            {
                RoomPanelPresenter.SendLineUpMessage(false);
            };
    }

    // 观战列表按钮
    public void OnClickEyeIconButton()
    {
        // Opening is asynchronous: the presenter calls back with the users and the queue and
        // viewer flags, and only then is the panel built and filled. Closing hides it at once,
        // with no presenter call.
        if (_viewerPanelControl == null || !_viewerPanelControl.IsActiveSelf)
        {
            RoomPanelPresenter.OnActiveViewerPanel(delegate(List<UserData> users, bool isQueue, bool isViewer)
                {
                    InstantiateViewerPanel();
                    _viewerPanelControl.ActiveSelf(true);
                    _gameButtonBarElement.ScrollView.SetActive(true);
                    _viewerPanelControl.UpdateViewerList(users);
                    _viewerPanelControl.UpdateSwitchRect(isQueue, isViewer);
                });
        }
        else
        {
            _viewerPanelControl.ActiveSelf(false);
            _gameButtonBarElement.ScrollView.SetActive(false);
        }

        // This flips on every click, whether or not the presenter callback has run yet.
        activeFlag = !activeFlag;
    }

    public void UpdateActionItems(bool existViewer, bool isLooking)
    {
        // Only existViewer picks the eye icon: true selects lookedPath and false selects lookPath.
        SetImageFromRes(_eyeIcon, existViewer ? UI_GameButtonBarElement.lookedPath : UI_GameButtonBarElement.lookPath);
    }

    public void UpdateSwitchRect(bool queued, bool isViewer)
    {
        // This stays null until the eye icon has opened the panel once, so earlier updates are
        // dropped.
        if (_viewerPanelControl != null)
        {
            _viewerPanelControl.UpdateSwitchRect(queued, isViewer);
        }
    }

    // 游戏返回按钮
    public void OnClickBackButton()
    {
        MsgMgr.SendMessage(UIEventID.QuitGame);
    }

    void Update()
    {
    }

    // 更新房间人数
    public void UpdateMineCount(int count)
    {
        // The "Count" Text is looked up under _mineCountTf on the first call and cached.
        if (_mineCount == null)
        {
            _mineCount = GetChildComponent<Text>(_mineCountTf.gameObject, "Count");
        }
        _mineCount.text = count + "";
        // The text is written even when hidden. For example, a count of 0 sets "0" and then hides
        // the counter, while 3 shows "3".
        if (count <= 0)
        {
            _mineCountTf.Hide();
        }
        else
        {
            _mineCountTf.Show();
        }
    }

    public void UpdateItemsWithDatas(List<UserData> visitor)
    {
        if(_viewerPanelControl != null)
        {
            _viewerPanelControl.UpdateViewerList(visitor);
        }
    }
}
