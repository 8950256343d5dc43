
/// <summary>
/// Holds the current animation's id, name, text, target user id, image path, action type and tag as
/// settable auto-properties, with no logic of its own.
/// </summary>
public class ModelAnimationInfo : BaseInfo
{
    #region Property

    public int CurAnimationId
    {
        get; set;
    }

    public string CurAnimationName
    {
        get; set;
    }


    public string CurAnimationText
    {
        get; set;
    }

    public long CurTargetUserId
    {
        get; set;
    }

    public string ImgPath { get;  set; }
    public int CurActionType { get;  set; }
    public int CurAnimationTag { get;  set; }

    #endregion Property
}
