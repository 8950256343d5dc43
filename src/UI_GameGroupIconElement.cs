/*
 * Shows a player avatar with a nickname. Create instantiates the prefab under a parent, and Init
 * starts the avatar download and sets the name text, which can be hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_GameGroupIconElement : MonoBehaviour
{
    private static string PATH = "Prefab/Game/PublicOldGame/AB/UI_GameGroupIconElement";
    [SerializeField] public Image Avatar;
    [SerializeField] public Text NameText;

    private void Init(UsersData player, bool HideName = false)
    {
        // The avatar is requested with a cropped header URL and filled in asynchronously when the
        // download returns.
        this.Load(player.headUrl.CropQiNiuImageUrl(ImageUtils.CropImagePage.Header), (str) =>
        {
            this.Avatar.sprite = str.ToSprite();
        });
        NameText.gameObject.SetActive(!HideName);
        // The text is set even when the name is hidden, so showing it later needs no reload.
        NameText.text = player.nickName.SubUnistr(8);
    }

    public void DeleteIconElement()
    {
        // DestroyImmediate removes the object at once, not at the end of the frame.
        GameObject.DestroyImmediate(gameObject);
    }

    public static UI_GameGroupIconElement Create(UsersData player, Transform partent, bool HideName = false)
    {
        UI_GameGroupIconElement instance = ResLoader.LoadAndCreat(PATH, partent).GetComponent<UI_GameGroupIconElement>();
        instance.Init(player, HideName);
        return instance;
    }
}
