#if !SERVER

using UnityEngine;
using UnityEngine.UI;

public class UI_TaskHeaderElement: MonoBehaviour
{
	private static string PATH = "Prefab/UIPrefab/Element/UI_TaskHeaderElement";
	
	private TaskHeaderModel _taskHeaderModel;
	
	[SerializeField]
	public Image LeftImage;
	[SerializeField]
	public Text LeftText;
	[SerializeField]
	public Text RightText;
	
	private void Init(TaskHeaderModel model)
	{
		_taskHeaderModel = model;
		if (_taskHeaderModel == null)
		{
			return;
		}
		LeftImage.color = _taskHeaderModel.imageColor;
		LeftText.text = _taskHeaderModel.title;
		RightText.text = _taskHeaderModel.tip;
	}
	
	public static UI_TaskHeaderElement Create(TaskHeaderModel model)
	{
		var element = ResLoader.LoadAndCreat(PATH).GetComponent<UI_TaskHeaderElement>();
		element.Init(model);
		return element;
	}
}
#endif
