#if !SERVER

using System;
using UnityEngine;
using UnityEngine.UI;

public class UI_TaskItemElement: MonoBehaviour
{
	private static string PATH = "Prefab/UIPrefab/Element/UI_TaskItemElement";

	private DailyTaskModel _dailyTaskModel;
	
	[SerializeField]
	public Button DoButton;
	[SerializeField]
	public Image LeftImage;
	[SerializeField]
	public Text TitleText;
	[SerializeField]
	public Text CoinText;
	[SerializeField]
	public Text ExperienceText;
	[SerializeField]
	public Text ProgressText;
	[SerializeField]
	public Text DoText;
	[SerializeField]
	public RectTransform Coin;
	[SerializeField]
	public RectTransform Exp;
	[SerializeField]
	public Image CommonImage;
	
	private void Init(DailyTaskModel model)
	{
		_dailyTaskModel = model;
		DoButton.onClick.AddListener(OnDoClick);
		UpdateUI();
	}
	
	public static UI_TaskItemElement Create(DailyTaskModel model)
	{
		var element = ResLoader.LoadAndCreat(PATH).GetComponent<UI_TaskItemElement>();
		element.Init(model);
		return element;
	}
	
	private void UpdateUI()
	{
		this.Load(_dailyTaskModel.icon, url =>
		{
			if (url != null)
			{
				LeftImage.sprite = url.ToSprite();
			}
		}, LRUCacheGCLevel.High);
		TitleText.text = _dailyTaskModel.name;

		if (_dailyTaskModel.rewardCoin > 0)
		{
			Coin.gameObject.SetActive(true);
			CoinText.text = _dailyTaskModel.rewardCoin.ToString();
		}
		else
		{
			Coin.gameObject.SetActive(false);
		}
		if (_dailyTaskModel.rewardExperience > 0)
		{
			Exp.gameObject.SetActive(true);
			ExperienceText.text = _dailyTaskModel.rewardExperience.ToString();
		}
		else
		{
			Exp.gameObject.SetActive(false);
		}

		if (_dailyTaskModel.status == DailyTaskModel.TaskStatus.Complete)
		{
			CommonImage.gameObject.SetActive(false);
			DoButton.Disable();
			DoButton.image.color = new Color(0f, 0f, 0f, 0.2f);
			DoText.text = "已完成";
		} else if (_dailyTaskModel.status == DailyTaskModel.TaskStatus.Incomplete) {
			CommonImage.gameObject.SetActive(true);
			DoButton.Enable();
			DoButton.image.color = "5847F5".HexToColor();
			DoText.text = "去完成";
		}
		ProgressText.gameObject.SetActive(_dailyTaskModel.showConditionNum);
		DoButton.gameObject.SetActive(_dailyTaskModel.taskSchema.IsNotNullAndEmpty());

		if (_dailyTaskModel.showConditionNum)
		{
			ProgressText.text = $"<color=#5847F5>{_dailyTaskModel.completedNum}</color> / <color=#000000CC>{_dailyTaskModel.completeConditionNum}</color>";
		}
	}
	
	private void OnDoClick()
	{
		if (_dailyTaskModel.taskSchema == null || _dailyTaskModel.taskSchema.IsNullOrEmpty())
		{
			return;
		}

		if (_dailyTaskModel.taskSchema.Equals("zenraro://task/user/share"))
		{
			var shareInfoModel = new ShareInfoModel();
			shareInfoModel.userId = Singleton<BaseModel>.Instance.userId;
			UI_CommonSharePannelData sharePannelData = new UI_CommonSharePannelData
				{sharePosition = SharePosition.INVITE_TASK, infoModel = shareInfoModel};
			var panel = UIAdapter.GetUI<UI_CommonSharePannel>(sharePannelData);
			AlertExtension.Dialog(panel);
		}
		else
		{
			UIAdapter.JumpByScheme(_dailyTaskModel.taskSchema);
		}
	}
}
#endif
