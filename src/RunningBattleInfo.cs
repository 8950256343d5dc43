/*
 * Shows a battle popup loaded from a prefab through Create. Init stores the model, hides Close and
 * makes both Close and Mask clicks destroy the popup. ChangeBattleInfo rebuilds the player list
 * from ModelHandle's UI player data each time it is called.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class RunningBattleInfo : MonoBehaviour
{
    private static string PATH = "Prefab/Game/Running/AB/RunningBattleInfo";

    PlayBaseGameMsgModel gameModel;

    [SerializeField]
    public Image Mask;

    [SerializeField]
    public Image Image;

    [SerializeField]
    public Image Value2;

    [SerializeField]
    public Image Self;

    [SerializeField]
    public Button Close;

    [SerializeField]
    public RectTransform List;

    private void Init(PlayBaseGameMsgModel m)
    {
        gameModel = m;

        Close.Hide();
        Close.onClick.AddListener(OnCloseClick);
        Close.ScaleByScreenOrientation();
        Image.ScaleByScreenOrientation();
        // Clicking the mask closes the popup as well as the button.
        EventTriggerListener.Get(Mask.gameObject).onClick = OnCloseClick;
    }

    private void OnCloseClick()
    {
        Destroy(gameObject);
    }

    private void OnDestroy()
    {
    }

    /// <summary>
    /// 变更战斗信息
    /// </summary>
    public void ChangeBattleInfo()
    {
        var model = ModelHandle.GetInstance().GetAllUIPlayersData();
        // Old rows are removed first so that repeated calls don't stack duplicates.
        this.List.DestroyAllChild();
        int index = 0;
        foreach (var pv in model)
        {
            // The index is raised before use, so rows are numbered from 1.
            index++;
            var item = RunningBattleListPlayerItem.Create(List);
            item.SetData(pv,index);
        }
    }

    /// <summary>
    /// 创建战斗信息面板
    /// </summary>
    /// <param name="p"></param>
    /// <returns></returns>
    public static RunningBattleInfo Create(Transform p,PlayBaseGameMsgModel m = null)
    {
        var item = ResLoader.LoadAndCreat(PATH, p).GetComponent<RunningBattleInfo>();
        item.Init(m);
        return item;
    }

}
