/*
 * Builds and drives one avatar category tab. Create loads the prefab and wires its button.
 * UpdateModel binds a UI_AvatarCategoryItemData and shows either the selected or the unselected
 * look. A click hands the bound data and this view back through selectCallback. The query methods
 * read the color list and the transparency flag from the bound NetData, so they rely on
 * UpdateModel having run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_AvatarCategoryItemData
{
    public long OrgItemId;           // id
    public UI_AvatarFaceItemData CurFaceData;           // 当前选中的样式
    public UI_AvatarSliderItemData CurSliderItemData;   // 当前滑动级数
    public UI_AvatarColorItemData CurColorItemData;     // 当前颜色
    public System.Collections.Generic.List<UI_AvatarFaceItemData> Datas;  // 样式数据数组
    public AvatarItemType ItemType;  // 数据类型
    public HeadCategoryData NetData;    
    public bool IsSelect;              
    public System.Collections.Generic.Stack<UI_AvatarFaceItemData> useHistorys;
    /// <summary>
    /// Starts with an empty use history; the current face, slider and color selections stay null
    /// until they are set elsewhere.
    /// </summary>
    public UI_AvatarCategoryItemData(HeadCategoryData data)
    {
        NetData = data;

        useHistorys = new System.Collections.Generic.Stack<UI_AvatarFaceItemData>();
    }
}

public class UI_AvatarCategoryItem : MonoBehaviour
{
    [SerializeField] public Button AvatarCategoryItem;       // 按钮
    [SerializeField] public Image SelectBgImage;  
    [SerializeField] public Text Name;                  // 名字
    [SerializeField] public Image SelectImage;          // 选中图标
    private static string PATH = "Prefab/UIPrefab/Element/UI_AvatarCategoryItem";
    private UI_AvatarCategoryItemData _data; // 数据

    private void Init()
    {
        AvatarCategoryItem.onClick.AddListener(OnItemClick);
    }

    public UI_AvatarCategoryItemData GetData()
    {
        return _data;
    }

    public bool ContainColorList()
    {
        // True only when NetData exists and its color list has at least one entry; a null NetData,
        // a null list or an empty list all give false.
        if (_data.NetData?.colorList != null && _data.NetData.colorList.Count != 0)
        {
            return true;
        }
        return false;
    }

    // 包含透明度滑块
    public bool ContainAlphaSlider()
    {
        // A null NetData gives false, and so does any flag value other than 1.
        return _data.NetData?.transparencyFlag == 1;
    }

    public System.Collections.Generic.List<string> ColorList()
    {
        return _data.NetData?.colorList;
    }
    
    // 切换模型数据
    public void UpdateModel(UI_AvatarCategoryItemData data)
    {
        // A null argument is ignored, so the previous data and look stay in place.
        if (data != null)
        {
            _data = data;
            Name.text = data.NetData.name;
            if (_data.IsSelect)
            {
                // Selected text is opaque RGB (89, 71, 245); unselected text below is black at 55%
                // alpha.
                Name.color = new Color(89.0f / 255, 71.0f / 255, 245f / 255, 1);
                SelectImage.Show();  // 选中
            } else
            {
                Name.color = new Color(0, 0, 0, 0.55f);
                SelectImage.Hide();          // 未选中
            }
        }
    }

    public static UI_AvatarCategoryItem Create()
    {
        var view = ResLoader.LoadAndCreat(PATH, false).GetComponent<UI_AvatarCategoryItem>();

        // Init runs once here; running it a second time would register OnItemClick as a second
        // click listener.
        view.Init();

        return view;
    }
    
    public System.Action<UI_AvatarCategoryItemData, UI_AvatarCategoryItem> selectCallback;
    public void OnItemClick()
    {
        if (selectCallback != null)
        {
            selectCallback(_data, this);
        }
    }
}
