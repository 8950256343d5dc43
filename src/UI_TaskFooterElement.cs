#if !SERVER
using UnityEngine;
using UnityEngine.UI;

public class UI_TaskFooterElement: MonoBehaviour
{
	private static string PATH = "Prefab/UIPrefab/Element/UI_TaskFooterElement";
	
	private void Init()
	{
	}
	
	public static UI_TaskFooterElement Create()
	{
		var element = ResLoader.LoadAndCreat(PATH).GetComponent<UI_TaskFooterElement>();
		element.Init();
		return element;
	}
}
#endif
