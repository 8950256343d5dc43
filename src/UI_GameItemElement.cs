/*
 * A home-list game tile created from a prefab under a parent. Init loads the cover into the image,
 * shows the online count, and wires the button so that a click jumps to the game's schemaUrl.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class UI_GameItemElement : MonoBehaviour
{
    private static string PATH = "Prefab/UIPrefab/Element/UI_GameItemElement";

    private HomeGameData data;
    
    [SerializeField] public Image GameImage;
    [SerializeField] public Image GameLevelIcon;
    [SerializeField] public RectTransform GameStars;
    [SerializeField] public Text OnlineNumText;

    void Init(HomeGameData data)
    {
        // A null data leaves the tile blank and with no click listener added.
        if (data == null)
        {
            return;
        }
        
        this.data = data;

        this.Load(data.coverUrl, x =>
        {
            GameImage.sprite = x.ToSprite();
            OnlineNumText.text = data.onlineCount + "人在线";
        },LRUCacheGCLevel.High);

        GetComponent<Button>().onClick.AddListener(OnItemClick);
    }

    public static UI_GameItemElement Create(Transform parent, HomeGameData data)
    {
        UI_GameItemElement script = ResLoader.LoadAndCreat(PATH,parent).GetComponent<UI_GameItemElement>();
        script.Init(data);
        return script;
    }


    public void OnItemClick()
    {
        UIAdapter.JumpByScheme(data.schemaUrl);
    }
}
