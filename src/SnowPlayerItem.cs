/*
 * Shows one player's head image inside a frame chosen by role, plus a tip image toggled by action
 * state. SetData stores the user id so the panel can find this item later and call ChangeRole on
 * it.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

public class SnowPlayerItem : MonoBehaviour {
    public static string PATH = "Prefab/Game/SnowballFight/AB/SnowPlayerItem";
    /// <summary>
    /// Set only by SetData; GetUserId returns it for lookups in the team lists.
    /// </summary>
    private long userId;

    public Image RoleBgImage;

    public Image PlayerHeaderImage;

    public Image SnowTip;

    private void Init() {
    }

    public static SnowPlayerItem Create(Transform parent) {
        var item = ResLoader.LoadAndCreat(PATH, parent, false).GetComponent<SnowPlayerItem>();
        item.Init();
        return item;
    }


    public void SetData(long userId, int role, string headerUrl, int actionCode, int mySelfRole = 1) {
        this.userId = userId;
        ChangeRole(role, mySelfRole);
        // The sprite is assigned inside the callback passed to Load, not when this line returns.
        this.Load(headerUrl, x => { PlayerHeaderImage.sprite = x.ToSprite(); }, LRUCacheGCLevel.High);

        ChangeState(actionCode);
    }

    public void ChangeRole(int role, int mySelfRole = 1) {
        RoleBgImage.sprite = ResLoader.Load<Sprite>("UI/Game/SnowballFight/AB/" +
                                                    (role != mySelfRole
                                                        ? "touxiangkuang_youxizhong_hong"
                                                        : "touxiangkuang_youxizhong_lan"));
    }

    public long GetUserId() {
        return userId;
    }

    /// <summary>
    ///     1:正常状态,2:死亡状态
    /// </summary>
    [UsedImplicitly]
    public void ChangeState(int state) {
        // Any state other than 2 hides the tip.
        if (state == 2)
            SnowTip.Show();
        else
            SnowTip.Hide();
    }
}
