/*
 * Builds a player marker from a prefab. It loads the avatar from the player's cropped head URL and
 * sets a shortened nickname. The name label can be hidden.
 */
using UnityEngine;
using UnityEngine.UI;
public class MineMapPlayerIconElement : MonoBehaviour
{
    static string PATH = "Prefab/Game/Mine/AB/MineMapPlayerIconElement";

    [SerializeField]
    public Image Avatar;
    [SerializeField]
    public Text NameText;
    public void Init(UserData player,bool HideName =false)
    {
        // The avatar fills in later, when the loader callback turns the returned string into a
        // sprite.
        this.Load(ImageUtils.CropQiNiuImageUrl(player.headUrl, ImageUtils.CropImagePage.Header, DeviceLevel.Middle), (string str) =>
        {
            Avatar.sprite = str.ToSprite();
        },LRUCacheGCLevel.High);
        NameText.transform.gameObject.SetActive(!HideName);
        // SubUnistr shortens the nickname with a limit of 8.
        NameText.text = Util.SubUnistr(player.nickName, 8);
    }
    public void DeleteIconElement()
    {
        GameObject.Destroy(gameObject);
    }
    /// <summary>
    /// Create hides the name by default, while a direct Init call shows it by default.
    /// </summary>
    public static MineMapPlayerIconElement Create(UserData player, Transform partent, bool HideName = true)
    {
        var element = ResLoader.LoadAndCreat(PATH, partent).GetComponent<MineMapPlayerIconElement>();
        element.Init(player, HideName);
        return element;
    }
}
