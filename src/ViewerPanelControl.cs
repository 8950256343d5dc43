/*
 * Manages the viewer list and the queue, cancel-queue and look-at buttons. Awake wires each button
 * to a delegate that the owner sets. UpdateSwitchRect picks the single button that fits the user's
 * role and queue state. UpdateViewerList reuses pooled rows, creating more when needed and hiding
 * extras instead of destroying them.
 */
using XLua;
using System.Collections.Generic;
using System;

public class ViewerPanelControl : MineBaseControl {
	[UnityEngine.HideInInspector]
	public UnityEngine.GameObject _queueUpGo = default(UnityEngine.GameObject);
	[UnityEngine.HideInInspector]
	public UnityEngine.GameObject _cancelQueueUpGo = default(UnityEngine.GameObject);
	[UnityEngine.HideInInspector]
	public UnityEngine.GameObject _lookAtGo = default(UnityEngine.GameObject);
	[UnityEngine.HideInInspector]
	public UnityEngine.Transform _content = default(UnityEngine.Transform);
    public OnGoLookDelegate lookDelegate;
    public OnQueueClickDelegate queueDelegate;
    public OnCancelQueueClickDelegate cancelQueueDelegate;

    /// <summary>
    /// Pool of rows, which only grows, so its size is the largest list seen so far.
    /// </summary>
    private readonly List<ViewerItemControl> _itemControls =
		new List<ViewerItemControl>();

	private void Awake()
	{
		_queueUpGo.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(OnClickQueueUpButton);
		_cancelQueueUpGo.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(OnClickCancelQueueUpButton);
		_lookAtGo.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(OnClickLookAtButton);
	}

	public void UpdateViewerList(List<UserData> users)
	{
		if (users == null)
		{
			return;
		}

		// Pool size minus user count. A negative value means rows must be created, and a positive
		// value means the extra rows get hidden.
		int diff = _itemControls.Count - users.Count;

		// An empty list hides every row but keeps them all for reuse.
		if (users.Count <= 0)
		{
			for (int i = 0; i < _itemControls.Count; i++)
			{
				_itemControls[i].ActiveSelf(false);
			}
		}
		else if (diff < 0)//增
		{
			for (int i = 0; i < _itemControls.Count; i++)
			{
				var go = _itemControls[i];
				go.ActiveSelf(true);
				go.Replace(users[i]);
			}

			// For example, with 2 rows and 4 users, rows 0 and 1 are reused and rows 2 and 3 are
			// loaded from the prefab.
			for (int i = _itemControls.Count; i < users.Count; i++)
			{
				var go =
						LoadPrefab(_content, "Prefab/Game/Mine/AB/ViewerItem")
						.GetComponent<ViewerItemControl>();
				_itemControls.Add(go);
				go.Replace(users[i]);
			}
		}
		else if (diff > 0)//减
		{
			for (int i = 0; i < users.Count; i++)
			{
				var go = _itemControls[i];
				go.Replace(users[i]);
				go.ActiveSelf(true);
			}
			// For example, with 5 rows and 3 users, rows 0 to 2 are refilled and rows 3 and 4 are
			// hidden.
			for (int i = users.Count; i < _itemControls.Count; i++)
			{
				_itemControls[i].ActiveSelf(false);
			}
		}
		else
		{
			for (int i = 0; i < _itemControls.Count && i < users.Count; i++)
			{
				var go = _itemControls[i];
				go.Replace(users[i]);
				go.ActiveSelf(true);
			}
		}
	}

	public bool IsActiveSelf
	{  
		get { return transform.gameObject.activeSelf; }
	}

	public void ActiveSelf(bool active)
	{
		transform.gameObject.SetActive(active);
	}

	
	public bool IsActive()
	{
		return transform.gameObject.activeSelf;
	}

	public void OnClickHandleButton()
	{
		ActiveSelf(false);
	}

    public void OnClickQueueUpButton()
	{
		queueDelegate();
    }

    public void OnClickCancelQueueUpButton()
	{
		cancelQueueDelegate();
	}

    public void OnClickLookAtButton()
	{
		lookDelegate();
    }

    public void UpdateSwitchRect(bool Queued, bool isViewer) {
		// Exactly one button is active in each case. Viewers see queue or cancel depending on
		// Queued, and everyone else sees look-at.
		if (isViewer)
		{
			if (Queued)
			{
				_queueUpGo.SetActive(false);
				_cancelQueueUpGo.SetActive(true);
				_lookAtGo.SetActive(false);
			}
			else
			{
				_queueUpGo.SetActive(true);
				_cancelQueueUpGo.SetActive(false);
				_lookAtGo.SetActive(false);
			}
		}
		else
		{
			_queueUpGo.SetActive(false);
			_cancelQueueUpGo.SetActive(false);
			_lookAtGo.SetActive(true);
		}
	}


    public ViewerPanelControl() {
    }
}
