/*
 * Represents one seat in the waiting list. Calling setData with a player shows the name and
 * avatar, and calling it with null empties the seat.
 */
using UnityEngine;
using UnityEngine.UI;

public class SnowWaitPlayerItem : MonoBehaviour {
    public static string PATH = "Prefab/Game/SnowballFight/AB/SnowWaitPlayerItem";

    [SerializeField] public Image beijing;

    [SerializeField] public SnowPlayerItem SnowPlayerItem;

    [SerializeField] public Text PlayerName;

    private void Init() {
    }


    public void setData(NewGamePlayerBaseData data = null) {
        if (data == null) {
            PlayerName.text = "";
            SnowPlayerItem.Hide();
            return;
        }

        PlayerName.text = Util.SubUnistr(data.nickName, 8);
        SnowPlayerItem.Show();
        // Role 1 together with the default viewer role 1 always picks the matching-role frame, and
        // action code 1 keeps the tip hidden.
        this.SnowPlayerItem.SetData(data.userId, 1, data.headUrl, 1);
    }

    public static SnowWaitPlayerItem Create(Transform parent) {
        var item = ResLoader.LoadAndCreat(PATH, parent).GetComponent<SnowWaitPlayerItem>();
        item.Init();

        return item;
    }
}
