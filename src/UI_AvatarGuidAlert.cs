/*
 * A two-button alert. Create instantiates the prefab and wires both buttons. Each button hides the
 * alert first and then invokes its caller-assigned callback, and a null callback is skipped.
 */
using Avatar.DownloadPlugin;
using UnityEngine;
using UnityEngine.UI;

public class UI_AvatarGuidAlert : MonoBehaviour
{
    [SerializeField] public Button LeftButton;
    [SerializeField] public Button RightButton;
    [SerializeField] public RectTransform ButtonGroup;
    [SerializeField] public Text Title;
    [SerializeField] public Text Desc;
    [SerializeField] public Text LeftButtonText;
    [SerializeField] public Text RightButtonText;

    private static string PATH = "Prefab/UIPrefab/Element/UI_AvatarGuidAlert";
    public System.Action leftClickCallback;
    public System.Action rightClickCallback;

    /// <summary>
    /// Must run once per instance, which Create does; calling it again would register each listener
    /// twice.
    /// </summary>
    public void Init()
    {
        LeftButton.onClick.AddListener(OnLeftButtonClick);
        RightButton.onClick.AddListener(OnRightButtonClick);
    }

    public static UI_AvatarGuidAlert Create()
    {
        UI_AvatarGuidAlert item = ResLoader.LoadAndCreat(PATH, false).GetComponent<UI_AvatarGuidAlert>();
        item.Init();
        return item;
    }

    public void HideAlert()
    {
        this.Hide();
    }

    private void OnLeftButtonClick()
    {
        HideAlert();
        leftClickCallback?.Invoke();
    }

    private void OnRightButtonClick()
    {
        HideAlert();
        rightClickCallback?.Invoke();
    }
}
