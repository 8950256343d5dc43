/*
 * Wraps one ChatData as a row of the chat list and estimates its pixel height from the message
 * type before any cell exists. The scroller reads CellSize, which adds one bar height for each of
 * the two flags that LoopChatLogic sets while laying out the list. A cell can overwrite the base
 * height once its real content size is known.
 */
using UnityEngine;

/// <summary>
/// 聊天列表（LoopChatLogic）里的一行：一条消息和它在列表里的显示状态。
/// CellSize 是这一行的高度，创建时按消息类型估算，cell 生成内容后可以改写（如动作截图出来后变成 345）；
/// IsShowTime / IsShowNewMsg 由 LoopChatLogic 排列表时决定，各多占一行时间条的高度。
/// </summary>
public class ChatItemInfo
{
    /// <summary>
    /// 时间条 / “以下为新消息”条的高度
    /// </summary>
    public const int TIME_BAR_HEIGHT = 60;

    /// <summary>
    /// A text bubble is assumed to fit 14 characters per 44-pixel line, on top of 100 pixels of
    /// padding.
    /// </summary>
    private const int TEXT_LINE_CHARS = 14;
    private const int TEXT_LINE_HEIGHT = 44;
    private const int BUBBLE_PADDING = 100;

    private int mCellSize;

    public ChatItemInfo(ChatData chatData)
    {
        CurChatData = chatData;
        mCellSize = CalcCellSize(chatData);
    }

    public ChatData CurChatData { get; set; }

    /// <summary>
    /// 行高（含时间条）
    /// </summary>
    public int CellSize
    {
        get
        {
            // Example: a two-line text row has a base height of 188; with both the time bar and
            // the new-message bar it returns 188 + 60 + 60 = 308.
            return mCellSize + (IsShowTime ? TIME_BAR_HEIGHT : 0) + (IsShowNewMsg ? TIME_BAR_HEIGHT : 0);
        }
        set { mCellSize = value; }
    }

    /// <summary>
    /// 语音 / 动作正在播放
    /// </summary>
    public bool IsPlaying { get; set; }

    /// <summary>
    /// 这一条是第一条未读消息，上面显示“以下为新消息”
    /// </summary>
    public bool IsShowNewMsg { get; internal set; }

    /// <summary>
    /// 和上一条隔得久，上面显示时间
    /// </summary>
    public bool IsShowTime { get; internal set; }

    private static int CalcCellSize(ChatData chatData)
    {
        if (chatData == null)
        {
            return BUBBLE_PADDING;
        }
        switch (chatData.CurType)
        {
            case ChatType.Text:
                {
                    var text = chatData.CurBaseInfo as TextInfo;
                    int length = text == null || text.CurContent == null ? 0 : text.CurContent.Length;
                    // This is a ceiling division with at least one line. Thirty characters give
                    // (30 + 13) / 14 = 3 lines, so the height is 100 + 132 = 232; an empty text
                    // still gets 1 line, which is 144.
                    int lines = Mathf.Max(1, (length + TEXT_LINE_CHARS - 1) / TEXT_LINE_CHARS);
                    return BUBBLE_PADDING + lines * TEXT_LINE_HEIGHT;
                }
            case ChatType.Image:
                {
                    var image = chatData.CurBaseInfo as ImageInfo;
                    if (image == null || image.CurMinWidth <= 0 || image.CurMinHeight <= 0)
                    {
                        // When the thumbnail dimensions are unknown or not positive, the minimum
                        // picture size is used so the row is never only padding.
                        return BUBBLE_PADDING + AppUtils.PictureMinSize;
                    }
                    return BUBBLE_PADDING + AppUtils.GetThumbnailSize(image.CurMinWidth, image.CurMinHeight).y;
                }
            case ChatType.Voice:
                return 140;
            case ChatType.ModelAnimation:
                {
                    var anim = chatData.CurBaseInfo as ModelAnimationInfo;
                    // The taller height is used only once the animation already has a captured
                    // image path.
                    return anim != null && !string.IsNullOrEmpty(anim.ImgPath) ? 345 : 200;
                }
            case ChatType.Gift:
            case ChatType.Game:
            case ChatType.PhotoRoom:
            case ChatType.VisitingCard:
                return 260;
            default:
                return BUBBLE_PADDING;
        }
    }
}
