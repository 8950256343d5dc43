/// <summary>
/// Every value is explicit and they run without gaps from 0 to 58 across all regions. Keep the
/// numbers fixed when adding names.
/// </summary>
public enum AvatarPart
{
    #region 身体部位

    Unknown = 0, //未知
    FaceFigure = 1, //脸型（头型）
    Face = 2, //脸
    Eye = 3, //眼睛(整体）
    Nose = 4, //鼻子（整体）
    Mouth = 5, //嘴巴（整体）
    Skin = 6, //颜色
    EyeBrowShape = 7, //眉型

    #endregion

    #region 脸部细节

    FaceTexture = 8, //脸部贴图
    FaceLength = 9, //脸部长度(额头和下巴）
    FaceWidth = 10, //脸部横向长度
    JawLength = 11, //下颌骨长度
    JawWidth = 12, //下颌骨宽度
    EyeSize = 13, //眼睛大小（双眼一起）
    LEyeSize = 14, //左眼大小
    REyeSize = 15, //右眼大小
    EyeSpacing = 16, //眼间距（双眼一起）
    EyeOpen = 17, //眼睛张合度（双眼一起）        
    LEyeOpen = 18, //左眼张合度
    REyeOpen = 19, //右眼张合度
    EyeScale = 20, //眼睛长宽（双眼一起）
    LEyeScale = 21, //左眼长宽
    REyeScale = 22, //右眼长宽
    LEyeAngle = 23, //左眼姿态
    REyeAngle = 24, //右眼姿态
    EyeAngle = 25, //眼角（双眼一起）

    EyeBrow = 26, //眉毛（整体）

    EyeBrowSpacing = 27, //眉毛间距
    EyeBrowHeight = 28, //眉毛高度（双眉一起）
    LEyeBrowHeight = 29, //左眉毛高度
    REyeBrowHeight = 30, //右眉毛高度 
    Eyelash = 31, //睫毛
    NosewingWidth = 32, //鼻翼宽度
    NoseHeight = 33, //鼻子高度 
    NoseSize = 34, //鼻孔大小
    MouthSize = 35, //口型大小 
    MouthHeight = 36, //嘴巴高度
    MouthThick = 37, //嘴巴厚薄
    MouthMask = 38, //口罩

    Bronze = 39, //古铜色
    Blusher = 40, //腮红
    EyeShadow = 41, //眼影
    Lipstick = 42, //唇彩

    Pupil = 43, //瞳孔
    EyeLine = 44, //眼线

    #endregion

    #region 服饰

    Hair = 45, //头发 
    Dress = 46, //连衣裙（整体）
    Shoes = 47, //鞋
    Bottoms = 48, //衣裤（整体）
    Coat = 49, //外套（整体）
    Sock = 50, //袜子
    Glove = 51, //手套

    #endregion

    #region 饰品

    Necklace = 52, //项链
    Cap = 53, //帽饰
    Earring = 54, //耳饰
    /// <summary>
    /// Gloves (55) is a separate value from Glove (51).
    /// </summary>
    Gloves = 55, //手套
    Weapon = 56, //武器
    Mask = 57, //面具
    Wings = 58, //翅膀

    #endregion
}
