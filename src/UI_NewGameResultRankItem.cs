/*
 * Builds one row of the game-over rank list from an LGameOverPlayer. The background sprite is
 * chosen on two axes: whether the row belongs to the local player and whether the role is Monster.
 * The row then fills the header, nickname, coins, kills and MVP badge.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_NewGameResultRankItem : MonoBehaviour 
{
	public static string PATH = "Prefab/Game/Running/AB/UI_NewGameResultRankItem";
	[SerializeField] public Image BgImage;
	[SerializeField] public UI_GamePlayerSmallHeader Header;
	[SerializeField] public Image MvpImage;
	[SerializeField] public Image KillImage;
	[SerializeField] public Text NickName;
	[SerializeField] public Text KillNum;
	[SerializeField] public Text CoinNum;
	[SerializeField] public GameObject KillArea;
	private void Init(LGameOverPlayer data)
	{
		// The local player's id comes from the BaseModel singleton, so the player's own row gets a
		// different sprite pair.
		if (data.userId == Singleton<BaseModel>.Instance.userId)
		{
			var url  = data.role==(int)RoleType.Monster? "jieguo_bj_ziji_hong":"jieguo_bj_ziji_lan";
			BgImage.sprite = ResLoader.Load<Sprite>("UI/Game/Running/AB/" + url);
		}else{
			var url  = data.role==(int)RoleType.Monster? "jieguo_bj_hong":"jieguo_bj_lan";
			BgImage.sprite = ResLoader.Load<Sprite>("UI/Game/Running/AB/" + url);
		}
		// The header status is always passed as Inside rather than taken from the player data.
		Header.SetData(data.userId,data.role,data.headUrl,(int)BaseNewGamePanel.Status.Inside);
		NickName.text = data.nickName;
		// Both branches set the kill area's visibility explicitly, and the kill count is only
		// written for Monster rows.
		if (data.role!=(int)RoleType.Monster)
		{
			KillArea.Hide();
		}else{
			KillArea.Show();
			KillNum.text = $"{data.killCount}";
		}
		CoinNum.text = $"{data.coinCount}";
		if (data.isMvp)
		{
			MvpImage.Show();
		}else{
			MvpImage.Hide();
		}
	}
	public static UI_NewGameResultRankItem Create(Transform parent,LGameOverPlayer player)
	{
		var uiItem =  ResLoader.LoadAndCreat(PATH, parent).GetComponent<UI_NewGameResultRankItem>();
		uiItem.Init(player);
		return uiItem;
	}
}
