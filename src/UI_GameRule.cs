/*
 * Shows a rule popup that closes on click. Create loads the prefab under the given parent, then
 * Init fills in the text and background sprite and registers the click handler.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UI_GameRule : MonoBehaviour
{
	[SerializeField]
	public Image Image;

	[SerializeField]
	public Text Text;

	private static string PATH = "Prefab/Game/PublicNewGame/AB/UI_GameRule";

	private void Init(string Desc)
	{
		GameObjectExtension.ScaleByScreenOrientation(Image);
		EventTriggerListener.Get(base.transform.gameObject).onClick = OnClick;
		// A null description shows as empty text.
		Text.text = ((Desc != null) ? Desc : "");
		Image.sprite = ResLoader.Load<Sprite>("UI/Game/Running/AB/Vampire/bj_tanchu", false);
	}

	private void OnClick()
	{
		// Destroying the root object removes the whole popup.
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public static UI_GameRule Create(Transform p, string Desc)
	{
		UI_GameRule component = ResLoader.LoadAndCreat(PATH, p, false, false).GetComponent<UI_GameRule>();
		component.Init(Desc);
		return component;
	}
}
