#if !SERVER

using UnityEngine;
using UnityEngine.UI;

public class UI_TaskLevelElement: MonoBehaviour
{
	private static string PATH = "Prefab/UIPrefab/Element/UI_TaskLevelElement";

	private UserLevelInfoModel _userLevelInfoModel;
	
	[SerializeField]
	public Image Foreground;
	[SerializeField]
	public Text CurrentLevelText;
	[SerializeField]
	public Text NextLevelText;
	[SerializeField]
	public Text TotalCoinText;
	[SerializeField]
	public Text TotalExperienceText;
	
	private void Init(UserLevelInfoModel userLevelInfo)
	{
		_userLevelInfoModel = userLevelInfo;
		if (_userLevelInfoModel != null)
		{
			CurrentLevelText.text = $"Lv{userLevelInfo.currentLevel}";
			NextLevelText.text = $"Lv{userLevelInfo.nextLevel}";
			TotalCoinText.text = userLevelInfo.totalCoin.ToString();
			TotalExperienceText.text = userLevelInfo.totalExperience.ToString();
			var ratio = (float)userLevelInfo.currentExperience / (float)userLevelInfo.nextLevelExperience;
			Foreground.fillAmount = ratio;
		}
	}
	
	public static UI_TaskLevelElement Create(UserLevelInfoModel userLevelInfo)
	{
		var element = ResLoader.LoadAndCreat(PATH).GetComponent<UI_TaskLevelElement>();
		element.Init(userLevelInfo);
		return element;
	}
}
#endif
