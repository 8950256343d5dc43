/*
 * Loads the leaderboard row prefab under a parent and fills it from one player's data: nickname,
 * coin count, kill count and a small header built from id, role, head URL and status.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_LeaderbordItem : MonoBehaviour 
{
	public static string PATH = "Prefab/Game/Running/AB/UI_LeaderbordItem";
	public UI_GamePlayerSmallHeader Header;
	public Text NickName;
	public Text CoinText;
	public GameObject KillArea;
	public  Text KillNum;
	private void Init(NewGamePlayerBaseData data)
	{
		// The kill area is hidden for every role except Monster, and is never explicitly shown
		// here.
		if (data.extends.role!=(int)RoleType.Monster)
		{
			KillArea.Hide();
		}
		NickName.text = data.nickName;
		KillNum.text = $"{data.extends.killCount}";
		CoinText.text = $"{data.extends.coinCount}";
		Header.SetData(data.userId,data.extends.role,data.headUrl,data.status);
	}
	/// <summary>
	/// Init is private, so Create is the only way to get a populated row.
	/// </summary>
	public static UI_LeaderbordItem Create(Transform parent,NewGamePlayerBaseData data)
	{
		var uiItem =  ResLoader.LoadAndCreat(PATH, parent).GetComponent<UI_LeaderbordItem>();
		uiItem.Init(data);
		return uiItem;
	} 
}
