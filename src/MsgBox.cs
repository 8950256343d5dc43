/*
 * Implements IMsgBox over a fixed child hierarchy that Awake finds by name, after it registers
 * this instance with MessageBoxExtension. ShowTipsContent positions the tooltip and caps its
 * width, ShowTip adds a DOTween fade-in and a timed fade-out on the CanvasGroup, and HideTip fades
 * it out. The other methods toggle the waiting and avatar-loading objects, place the AdditionalTip
 * next to a target RectTransform, and forward socket tips.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

public class MsgBox : MonoBehaviour, IMsgBox
{
    private const int TIP_MAX_Width = 558; //tips最大宽度
    public const float Show_Time = 1.5f;
    private Text tipText, avatarLoadingText;

    private CanvasGroup canvasGroup;

    private GameObject waiting;
    private GameObject AvatarLoadingTip;//换装时屏幕中央的提示
    private GameObject WaitingTips;//loading时立即关闭的提示
    private AdditionalTip additionalTip;
    private SocketTips SocketTips;

    private RectTransform Tooltip;
    private LayoutElement ToolTipLayoutElement;

    void Awake()
    {
        MessageBoxExtension.Register(this);

        waiting = transform.Find("Waiting").gameObject;
        AvatarLoadingTip = transform.Find("AvatarLoading").gameObject;
        avatarLoadingText = transform.Find("AvatarLoading/AvatarLoadingTip/Text").GetComponent<Text>();
        WaitingTips = transform.Find("WaitingTips").gameObject;

        // The CanvasGroup here and the RectTransform at the end of Awake belong to the same
        // Tooltip object.
        canvasGroup = transform.Find("Tooltip").GetComponent<CanvasGroup>();
        tipText = transform.Find("Tooltip/Text").GetComponent<Text>();
        ToolTipLayoutElement = tipText.GetComponent<LayoutElement>();

        additionalTip = transform.Find("AddtionalTip").GetComponent<AdditionalTip>();

        SocketTips = transform.Find("SocketTips").GetComponent<SocketTips>();

        Tooltip = transform.Find("Tooltip").GetComponent<RectTransform>();
    }
#region Tooltip

    /// <summary>
    /// 显示提示文字
    /// </summary>
    /// <param name="content">内容</param>
    /// <param name="fontSize">字体大小</param>
    public void ShowTipsContent(string content, int fontSize)
    {
        canvasGroup?.gameObject.SetActive(true);

        //根据是否在游戏内，或者横竖屏 来决定Tip出现位置
        if (Singleton<BaseModel>.Instance.HasInGame && Screen.height > Screen.width)
        {
            //竖屏在游戏内出现的位置
            Tooltip.anchorMin = new Vector2(0.5f, 1f);
            Tooltip.anchorMax = new Vector2(0.5f, 1f);
            // In game with a portrait screen, the tip is anchored at top centre and placed 400
            // units below the top edge; otherwise it is centred.
            Tooltip.AnchorPosY(-400);
        }
        else
        {
            Tooltip.anchorMin = new Vector2(0.5f, 0.5f);
            Tooltip.anchorMax = new Vector2(0.5f, 0.5f);
            Tooltip.AnchorPosY(0);
        }
        // -1 clears any width cap left by the previous tip, so the text is measured at its natural
        // width before the cap is applied again.
        ToolTipLayoutElement.preferredWidth = -1f;

        tipText.fontSize = fontSize;
        var gen = tipText.cachedTextGeneratorForLayout;
        var settings = tipText.GetGenerationSettings(Vector2.zero);

        // Kills fades still running from an earlier ShowTip or HideTip so that they cannot
        // override the alpha reset that follows.
        canvasGroup?.DOKill();

        if (canvasGroup != null)
            canvasGroup.alpha = 1f;

        tipText.text = content;

        Canvas.ForceUpdateCanvases();
        // The measured width is in pixels, so dividing by pixelsPerUnit gives layout units;
        // content measuring 700 is held at 558, while 400 stays at its natural width.
        if ((gen.GetPreferredWidth(content, settings) / tipText.pixelsPerUnit) >= TIP_MAX_Width)
        {
            ToolTipLayoutElement.preferredWidth = TIP_MAX_Width;
        }
        // ShowTip hides this again right away, so it stays visible only when the text is shown
        // through ShowWaitTip.
        WaitingTips.Show();
    }

    public void ShowTip(string content, int fontSize, float showTime = 1.5f)
    {
        if (string.IsNullOrEmpty(content)) return;

        ShowTipsContent(content, fontSize);

        // Overrides the alpha of 1 set by ShowTipsContent so that the fade-in starts from
        // transparent.
        canvasGroup.alpha = 0f;
        WaitingTips.Hide();

        canvasGroup.DOFade(1f, 0.2f).SetEase(Ease.Linear).OnComplete(delegate ()
        {
            // A showTime of -1 keeps the tip visible until HideTip is called; with the default the
            // timeline is 0.2s fade-in, 1.5s hold and 0.2s fade-out.
            if (showTime != -1)
            {
                canvasGroup.DOFade(0f, 0.2f).SetEase(Ease.Linear).SetDelay(showTime);
            }
            return;
        });
        return;
    }

    public void HideTip()
    {
        WaitingTips.Hide();
        canvasGroup.DOFade(0f, 0.2f).SetEase(Ease.Linear);
    }

#endregion

    public void ShowWaiting()
    {
        waiting.SetActive(true);
    }

    public void HideWaiting()
    {
        waiting.SetActive(false);
    }


    public void ShowAvatarLoading(string content)
    {
        AvatarLoadingTip.SetActive(true);
        if (avatarLoadingText)
        {
            avatarLoadingText.text = content;
        }
    }

    public void HideAvatarLoading()
    {
        AvatarLoadingTip.SetActive(false);
        if (avatarLoadingText)
        {
            avatarLoadingText.text = "";
        }
    }

    #region additionalTip

    /// <summary>
    /// 显示复选项tip
    /// </summary>
    /// <param name="additionalData"></param>
    public void ShowAdditionTip(IAdditionalData additionalData)
    {
        // If the target is not a RectTransform, the as-cast yields null and nothing is shown.
        RectTransform rectTransform = additionalData.target as RectTransform;

        if (rectTransform != null)
        {
            Vector3[] corners = new Vector3[4];
            //ui的四个角的坐标的顺序是：（世界坐标）
            //      1  2
            //      0  3
            rectTransform.GetWorldCorners(corners);

            //目标右上角坐标
            Vector3 rightBottom = new Vector3(corners[3].x, corners[1].y, rectTransform.transform.position.z);
            // The anchor point takes its x from the right corner and its y from the top corner.
            // InitTip runs before positioning so the options already exist.
            additionalTip.InitTip(additionalData.AdditionClickHandle, additionalData.IsLeft, additionalData.AdditionContent());

            //转化为和挂载父节点相同的坐标系下面
            Vector2 pos = AppUtils.InverseRectTransformPoint(rightBottom, additionalTip.transform.parent as RectTransform);

            Vector2 frameBottom;
            // Converts the top-left screen corner into the parent's local space; only its y is
            // used, as the top edge.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(additionalTip.transform.parent as RectTransform, new Vector2(0, Screen.height), UIAdapter.Camera, out frameBottom);
            // Clamps the tip below the top edge by the container height plus 30: with the top at
            // 667 and a height of 200, maxY is 437 and a pos.y of 500 becomes 437.
            var maxY = frameBottom.y - additionalTip.LeftContainer.rectTransform().GetHeight() - 30;
            if (pos.y > maxY)
                pos.y = maxY;
            //设置提示框位置
            additionalTip.rectTransform().anchoredPosition = pos;
        }

    }

    private bool IsInCamera(Vector3 worldPosition)
    {
        // The point counts as visible only when both viewport coordinates lie within 0 to 1, edges
        // included.
        Vector3 screenpoint = UIAdapter.Camera.WorldToViewportPoint(worldPosition);
        if (screenpoint.x < 0 || screenpoint.x > 1 || screenpoint.y < 0 || screenpoint.y > 1)
        {
            return false;
        }
        return true;
    }

    public Rect GetScreenCoordinates(RectTransform uiElement)
    {
        var worldCorners = new Vector3[4];
        uiElement.GetWorldCorners(worldCorners);
        // Built from the bottom-left corner (0) and top-right corner (2) in world coordinates, so
        // width and height are the extent between them.
        var result = new Rect(
                      worldCorners[0].x,
                      worldCorners[0].y,
                      worldCorners[2].x - worldCorners[0].x,
                      worldCorners[2].y - worldCorners[0].y);
        return result;
    }

    public void HideAdditionTip()
    {
        additionalTip.HideTip();
    }

    #endregion

    public void ShowSocketTips(SocketTipType type, SocketTipsData data)
    {
        SocketTips.ShowSocketTips(type, data);
    }

}
