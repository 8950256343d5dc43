/// <summary>
/// Values 1 to 256 are single bits and can combine, for example EyeOcclusion | PictureBlurred = 5.
/// Zero means no problem was found.
/// </summary>
public enum FaceDetectResultState
{
    IncorrectParameters = -1, //  incorrect parameters
    Normal = 0,
    EyeOcclusion = 0b1, // 眼睛被遮挡
    BadResolution = 0b10, //分辨率不佳
    PictureBlurred = 0b100, // 图片模糊
    PoorLighting = 0b1000, // 光线不佳
    PoorYawAngle = 0b10000, // 横向角度不正
    LookUp = 0b100000, // 抬头
    Bow = 0b1000000,
    OpenMouth = 0b10000000, // 张嘴
    OccluseFACE = 0b100000000, // 脸部遮挡

    /// <summary>
    /// Codes from 1002 up are plain numbers, not flags. 1002 shares bits with the flags above, such
    /// as 256, so testing them with &amp; gives false matches.
    /// </summary>
    FileParseError = 1002, //文件为非图片位数据或文件不存在
    MissingKeywords = 1003, //缺少关键字段

    TooFarFromCamera = 1004, //距离摄像头过远
    TooCloseToCamera = 1005, //距离摄像头过近
    IncompleteFace = 1006, //人脸不完整
    MultipleFace = 1020, //人脸数目不等于1
}
