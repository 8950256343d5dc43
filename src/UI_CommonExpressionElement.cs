/*
 * Shows an expression button whose sprite is picked by a numeric id. A click plays a matching
 * animation effect and destroys the panel named "UI_CommonExpressionPanel". Create loads the
 * prefab and calls Init, which wires the click listener and stores ID and Target, so clicks only
 * work after Create has run. The effect object spawns just in front of this button and moves to
 * Target with DOTween. Its Animator starts only when the move ends.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UI_CommonExpressionElement : MonoBehaviour
{
    [SerializeField] public Button ExpressionBtn;
    static string PATH = "Prefab/Game/PublicOldGame/AB/UI_CommonExpressionElement";

    
    private Transform Target = null;
    
    private int ID;

    void Init(int id, Transform target)
    {
        ExpressionBtn.onClick.AddListener(OnExpressionBtnClick);
        ID = id;
        Target = target;
        // The sprite path is built from the id, so id 3 loads "UI/daoju_3".
        ExpressionBtn.gameObject.GetComponent<Image>().sprite = ResLoader.Load<Sprite>("UI/daoju_" + id);
    }

    /// <summary>
    /// 创建
    /// </summary>
    public static UI_CommonExpressionElement Create(Transform parent, Transform target, int id = 0)
    {
        var go = ResLoader.LoadAndCreat(PATH, parent);
        var view = go.GetComponent<UI_CommonExpressionElement>();
        view.Init(id, target);
        return view;
    }

    void OnExpressionBtnClick()
    {
        PlayAnimation();
        UIMgr.DestoryUI("UI_CommonExpressionPanel");
    }

    void PlayAnimation()
    {
        // Ids 0 to 8 each map to one effect; any other id plays nothing.
        switch (ID)
        {
            case 0:
                ShowEffect("BaoDengAnimation");
                break;
            case 1:
                ShowEffect("GuZhangAnimation");
                break;
            case 2:
                ShowEffect("HuaChiAnimation");
                break;
            case 3:
                ShowEffect("JuShouAnimation");
                break;
            case 4:
                ShowEffect("LaoHuJiAnimation");
                break;
            case 5:
                ShowEffect("MengAnimation");
                break;
            case 6:
                ShowEffect("QiuGouDaAnimation");
                break;
            case 7:
                ShowEffect("QiuZhiChiAnimation");
                break;
            case 8:
                ShowEffect("XinDongAnimation");
                break;
        }
    }

    void ShowEffect(string effectName)
    {
        var tempObj = ResLoader.LoadAndCreat("Animation/" + effectName);
        MonoSingleton<UIManager>.Instance.ShowElement(tempObj.transform, UILevel.AnimationOnPage);
        // Subtracting 1 from z puts the effect slightly in front of the button, and the move to
        // the target keeps the same offset.
        tempObj.transform.position = new Vector3(transform.position.x, transform.position.y,
            transform.position.z - 1f);
        tempObj.transform.localScale = Vector3.one * 100f;
        var anim = tempObj.GetComponent<Animator>();
        // The Animator stays off during the 0.3-second flight, so the effect does not animate in
        // mid-air; the onComplete callback turns it back on at the target.
        anim.enabled = false;
        tempObj.transform.DOMove(new Vector3(Target.position.x, Target.position.y, Target.position.z - 1f), 0.3f)
            .onComplete = () => { anim.enabled = true; };
    }
}
