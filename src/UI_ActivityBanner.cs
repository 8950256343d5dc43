/*
 * Builds a clickable activity banner from a prefab. Init loads the model's banner image into
 * BgImage in the background, and a click sends the model's schema to UIAdapter.JumpByScheme.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using XLua;

[Hotfix]
public class UI_ActivityBanner : MonoBehaviour, IPointerClickHandler
{
    private static string PATH = "Prefab/UIPrefab/Element/UI_ActivityBanner";

    [SerializeField] public Image BgImage;

    private ActivityTaskModel _model;

    private void Init(ActivityTaskModel model)
    {
        _model = model;
        this.Load(model.banner, x=>
        {
            if (x != null)
            {
                BgImage.sprite = x.ToSprite();
            }
        }, LRUCacheGCLevel.High);
    }

    public static UI_ActivityBanner Create(ActivityTaskModel model)
    {
        var comp = ResLoader.LoadAndCreat(PATH).GetComponent<UI_ActivityBanner>();
        comp.Init(model);
        return comp;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // _model is set only in Init, which only Create calls, so a banner placed any other way
        // ignores clicks.
        if (_model == null)
        {
            return;
        }

        UIAdapter.JumpByScheme(_model.schema);
    }
}
