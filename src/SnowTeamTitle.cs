/*
 * Builds one team section of the result screen. AddPlayer appends a SnowPlayerInfoItem to
 * ListPanel, ClearItem removes all of them, and ShowWin reveals the win marker with the bonus
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

public class SnowTeamTitle : MonoBehaviour {
    public static string PATH = "Prefab/Game/SnowballFight/AB/SnowTeamTitle";

    [SerializeField] public RectTransform ListPanel;
    [SerializeField] public RectTransform Win;
    [SerializeField] public RectTransform Coin;
    [SerializeField] public Text Text;


    [SerializeField] public Text addcoinText;

    private void Init() {
        // Hidden in both Awake and Init, so a new title never starts out marked as the winner.
        Win.Hide();
    }

    private void Awake() {
        Win.Hide();
    }

    public void SetData() {
    }

    public void AddPlayer(LGameOverPlayer p, int MyselfRole) {
        SnowPlayerInfoItem.Create(ListPanel).SetData(p, MyselfRole);
    }

    public void AddPlayer(NewGamePlayerBaseData p, int MyselfRole) {
        // Coin is optional; when it is assigned, rows built from live data hide it.
        if (Coin != null)
            Coin.Hide();
        SnowPlayerInfoItem.Create(ListPanel).SetData(p, MyselfRole);
    }

    public void ClearItem() {
        ListPanel.DestroyAllChild();
    }

    public void ShowWin(int winCoin) {
        Win.Show();
        addcoinText.Show();
        // For example, winCoin 50 shows 50 followed by the fixed label.
        addcoinText.text = winCoin + " 胜方奖励额外加成";
    }

    public static SnowTeamTitle Create() {
        var item = ResLoader.LoadAndCreat(PATH).GetComponent<SnowTeamTitle>();
        item.Init();
        return item;
    }
}
