/*
 * Shows one action in a Unity list, tracks whether its animation resource is remote, downloading
 * or local, and reacts to taps to match. Create instantiates the prefab and calls Init, which
 * binds the data, hooks the long-press/click trigger and queries the download state. OnEnable
 * repeats that query once data is set. UpdateDownloadUI records the state that both click handlers
 * test, and only a local item forwards taps to OnClickHandle or OnLongPressHandle.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Avatar.DownloadPlugin;
using UnityEngine.Events;

public class ActionListItem: MonoBehaviour{

	/// <summary>
	/// Resource path of the prefab that Create instantiates; the prefab must also carry a
	/// LongPressOrClickEventTrigger, which Init fetches.
	/// </summary>
	static string PATH = "Prefab/IM/ActionList/ActionListItem";
	public Action<ActionListItem> OnClickHandle;
	public Action<ActionListItem> OnLongPressHandle;
	LongPressOrClickEventTrigger longTrigger;

	#region UI Variables

	[UnityEngine.SerializeField]
	public GameObject LockState;

	[UnityEngine.SerializeField]
	public UnityEngine.UI.Image DownloadPercentImg;

	[UnityEngine.SerializeField]
	public UnityEngine.UI.Image DownloadSign;

	[UnityEngine.SerializeField]
	public UnityEngine.UI.Text LabelText;

	[UnityEngine.SerializeField]
	public UnityEngine.UI.Image SelectedImg;
	#endregion
	private ActionInfoVO _data;

	[HideInInspector]
	public int tagId;
	public ActionInfoVO data {
		get{ return _data; }
		private set{ _data = value; }
	}

	void Init(ActionInfoVO _data,int _tag){

		this.data = _data;
		tagId = _tag;
		LabelText.text = data.showName;

		//长按和短按手势检测
		longTrigger= GetComponent<LongPressOrClickEventTrigger>();
		// Listeners are added on each Init call, so a second Init on the same instance would
		// register each handler twice.
		longTrigger.onLongPress.AddListener(OnLongClick);
		longTrigger.onClick.AddListener(OnShortClick);

		unLock = true;
		LockState.SetActive(!unLock);
		if (unLock) {
			CheckAndDownGoOn ();
		} else {
			DownloadPercentImg.gameObject.SetActive (false);
			DownloadSign.gameObject.SetActive (false);
		}

	}

	//列表后面的对象  设置状态
	private void OnEnable(){
		// data stays null until Init has run, so an enable that comes before Init skips the state
		// check.
		if(data!=null){
			unLock = true;
			LockState.SetActive(!unLock);
			if (unLock) {
				CheckAndDownGoOn ();
			} else {
				DownloadPercentImg.gameObject.SetActive (false);
				DownloadSign.gameObject.SetActive (false);
			}
		}
		SelectedImg.Hide ();
	}

	private void CheckAndDownGoOn(){
		// Only a Downloading state resumes the transfer here; any other state goes straight to
		// UpdateDownloadUI.
		data.CheckAnim ((state) => {
			if (state == ResLocalState.Downloading) {
				data.CheckAndDownAnim (string.Empty, (path, extra) => {
					// An empty path means the download failed: a tip is shown and the state drops
					// back to Remote, so the next short click retries.
					if (string.IsNullOrEmpty (path)) {
						MessageBoxExtension.ShowTip("动作下载失败",30,1.5f);
						Debug.LogWarning ("动作下载失败");
						UpdateDownloadUI (ResLocalState.Remote);
						return;
					}
					data.localPath = path;
				}, (state1) => {
					UpdateDownloadUI (state1);
				}, (x, y) => {
					// The overlay shrinks as x approaches y: with x=25 and y=100 the fill is 0.75,
					// and at x=y it is 0.
					DownloadPercentImg.fillAmount = 1f - (1f * (x) / y);
				});
			} else {
				UpdateDownloadUI (state);
			}
		});
	}

	void OnShortClick(){
		if (!unLock) {
			return;
		}

        // The tap is reported before the state check, so it is counted even when it only starts a
        // download.
        MonoSingleton<StatisticsManager>.Instance.Report(new StatisticsModel(StatisticsConstant.STATISTICS_ACTION_CLICK,
            StatisticsConstant.STATISTICS_TYPE_ACTION, "sendAction", data.id.ToString(), tagId.ToString(), GetType().ToString(), "",
            new System.Collections.Generic.Dictionary<string, string>()
            {
                { "modifyText", false.ToString()}
                
            }), false);
		// A Remote item starts its download on tap instead of being selected, and a Downloading
		// item ignores the tap.
		if (downloadState == ResLocalState.Remote) {
			data.CheckAndDownAnim (string.Empty, (path, extra) => {
				if (string.IsNullOrEmpty (path)) {
					MessageBoxExtension.ShowTip("动作下载失败",30,1.5f);
					Debug.LogWarning ("动作下载失败");
					UpdateDownloadUI (ResLocalState.Remote);
					return;
				}
				data.localPath = path;
			}, (state) => {
				UpdateDownloadUI (state);
			}, (x, y) => {
				DownloadPercentImg.fillAmount = 1f - (1f * (x) / y);
			});
		} else if (downloadState == ResLocalState.Local) {
			//在本地
			if(OnClickHandle!=null){
				OnClickHandle(this);
			}
		}


	}

	void OnLongClick(){
		if (!unLock) {
			return;
		}
		// Long press never starts a download; it acts only on an already local resource.
		if (downloadState == ResLocalState.Local) {
			if(OnLongPressHandle!=null){
				OnLongPressHandle(this);
			}
		}
	}

	ResLocalState downloadState;
	bool unLock;

	/// <summary>
	/// Stores the state the click handlers test, then shows the fill overlay for Downloading and
	/// Remote, and the sign only for Remote with the fill reset to full.
	/// </summary>
	void UpdateDownloadUI(ResLocalState state){
		downloadState = state;
		switch (downloadState) {
		case ResLocalState.Local:
			DownloadPercentImg.gameObject.SetActive (false);
			DownloadSign.gameObject.SetActive (false);
			break;
		case ResLocalState.Downloading:
			DownloadPercentImg.gameObject.SetActive (true);
			DownloadSign.gameObject.SetActive (false);
			break;
		case ResLocalState.Remote:
			DownloadPercentImg.gameObject.SetActive (true);
			DownloadPercentImg.fillAmount = 1;
			DownloadSign.gameObject.SetActive (true);
			break;
		default:
			break;
		}
	}

	public static ActionListItem Create(ActionInfoVO _data,int _tag){
		var gameObject = ResLoader.LoadAndCreat (PATH);
		var view = gameObject.GetComponent<ActionListItem> ();
		view.Init (_data,_tag);
		return view;
	}
}
