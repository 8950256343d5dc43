/*
 * Holds one focus slot's button, image and caption for the parent panel to fill; Create
 * instantiates it from a resource path.
 */
using UnityEngine;
using UnityEngine.UI;
using XLua;

[Hotfix]
public class UI_HomeFocusItemElement : MonoBehaviour
{
    private static string PATH = "Prefab/Home/UI_HomeFocusItemElement";
    
    /// <summary>
    /// Set per slot; a click picks the focus model at this index.
    /// </summary>
    [SerializeField] public int index;
    [SerializeField] public Button FocusButton;
    [SerializeField] public Image FocusImage;
    [SerializeField] public Text FocusText;

    
    private void Init()
    {
        
    }
    
    public static UI_HomeFocusItemElement Create()
    {
        var element = ResLoader.LoadAndCreat(PATH).GetComponent<UI_HomeFocusItemElement>();
        element.Init();
        return element;
    }
}
