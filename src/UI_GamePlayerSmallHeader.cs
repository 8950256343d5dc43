/*
 * Small player head icon showing a role frame, an avatar and a gray state. Create instantiates it
 * under a parent at a square size and records whether it is a top-left icon. SetData then sets the
 * role frame, loads the avatar, applies the state, and shows the Self marker for the local player
 * on top-left icons.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_GamePlayerSmallHeader : MonoBehaviour
{
    public static string PATH = "Prefab/Game/Running/AB/UI_GamePlayerSmallHeader";
    public Image RoleBgImage;
    public Image PlayerHeaderImage;
    public Image Self;
    private long userId;
    private bool IsTopLeft;

    private void Init(bool isTopleft = false) {
        IsTopLeft = isTopleft;
    }

    public static UI_GamePlayerSmallHeader Create(Transform parent, bool isTopleft = false, int size = 32) {
        UI_GamePlayerSmallHeader start = ResLoader.LoadAndCreat(PATH, parent).GetComponent<UI_GamePlayerSmallHeader>();
        // Both width and height come from size, so the icon is always square (32 by 32 by
        // default).
        start.rectTransform().sizeDelta = new Vector2(size,size);
        start.Init(isTopleft);
        return start;
    }

    public void SetData(long userId, int role, string headerUrl, int state = (int)RoomApi.PlayerStatus.Encircleing) {
        this.userId = userId;

        ChangeRole(role);

        // The avatar sprite is set inside the load callback, when the image arrives.
        this.Load(headerUrl, (x) =>
        {
            PlayerHeaderImage.sprite = ImageManagerExtension.ToSprite(x);
        }, LRUCacheGCLevel.High);

        ChangeState(state);

        // The Self marker appears only on top-left icons for the local user.
        if (IsTopLeft && userId == Singleton<BaseModel>.Instance.userId) {
            Self.Show();
        }
    }

    public long GetUserId() {
        return userId;
    }

    public void ChangeRole(int role) {
        // Monster gets one frame sprite; every other role gets the other.
        RoleBgImage.sprite = ResLoader.Load<Sprite>("UI/Game/Running/AB/Vampire/" + (role == (int)Player.Types.RoleType.Monster ? "touxiang_youxizhong2_biankuang" : "touxiang_youxizhong1_biankuang"));
    }

    public void ChangeState(int state) {
        if (state == (int)RoomApi.PlayerStatus.Injured || state == (int)RoomApi.PlayerStatus.Schieteling)
        {
            PlayerHeaderImage.material = ResLoader.Load<Material>("Shader/Game/Gray");
        }
        else {
            // Setting the material to null clears the gray material on icons reused for another
            // state.
            PlayerHeaderImage.material = null;
        }
    }
}
