/*
 * A lock overlay with two modes: a level-unlock message showing the lock icon, and a new-user
 * guide text with the icon hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_AvatarLockImage : MonoBehaviour
{
    [SerializeField] public Image Image;
    [SerializeField] public Text Text;
    [SerializeField] public Image Bg;

    private static string PATH = "Prefab/UIPrefab/Element/UI_AvatarLockImage";

    void Init()
    {
    }

    public static UI_AvatarLockImage Create()
    {
        UI_AvatarLockImage item = ResLoader.LoadAndCreat(PATH, false).GetComponent<UI_AvatarLockImage>();
        item.Init();
        return item;
    }

    public void ShowLock(int level)
    {
        // The level number is inserted directly into the unlock message.
        Text.text = "Lv " + level + " 级解锁全部装扮";
        // Both sprites are loaded from resources on every call rather than cached.
        Bg.sprite = ResLoader.Load<Sprite>("UI/Page/LockImage/im_lockcloth_bg");
        Image.sprite = ResLoader.Load<Sprite>("UI/Page/LockImage/avatar_cloth_lock");
        Image.Show();
    }

    /// <summary>
    /// Only Image receives a sprite here, and it is then hidden; Bg keeps whatever sprite it
    /// already had.
    /// </summary>
    public void ShowNewUserGuide()
    {
        Text.text = "进入2号星球后\n可以体验更多服装";
        Text.lineSpacing = 2f;
        Image.sprite = ResLoader.Load<Sprite>("UI/Page/LockImage/im_lockcloth_bg");
        Image.Hide();
    }
}
