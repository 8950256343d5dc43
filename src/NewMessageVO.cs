/// <summary>
/// Defines message payload holders: a base type with three string identifiers and one subclass per
/// content kind, each adding its own fields. Every property only reads or writes its private
/// backing field, with no validation, conversion or defaults beyond the type's zero value.
/// </summary>
public class BaseInfo
{
    private string _uuid;

    public string Uuid
    {
        get { return _uuid; }
        set { _uuid = value; }
    }

    private string _imId;

    public string imId
    {
        get { return _imId; }
        set { _imId = value; }
    }

    private string _otherId;

    public string otherId
    {
        get { return _otherId; }
        set { _otherId = value; }
    }
}

/// <summary>
/// Subclasses inherit Uuid, imId and otherId, so every payload carries the same identifiers.
/// </summary>
public class TextInfo : BaseInfo
{
    private string _content;

    public string CurContent
    {
        get { return _content; }
        set { _content = value; }
    }
}

/// <summary>
/// Keeps two URLs, but only the smaller one has stored dimensions; nothing here checks that width
/// or height is positive.
/// </summary>
public class ImageInfo : BaseInfo
{
    private string _maxUrl; 

    public string CurMaxUrl
    {
        get { return _maxUrl;}
        set { _maxUrl = value;}
    }

    private string _minUrl; 

    public string CurMinUrl
    {
        get { return _minUrl;}
        set { _minUrl = value;}
    }

    private int _minWidth; 

    public int CurMinWidth
    {
        get { return _minWidth;}
        set { _minWidth = value;}
    }

    private int _minHeight;

    public int CurMinHeight
    {
        get { return _minHeight;}
        set { _minHeight = value;}
    }
    /// <summary>
    /// Unlike the other properties, this one has no Cur prefix and starts with a lowercase letter,
    /// so serialized or referenced names differ in style.
    /// </summary>
    private string _sourceUrl;

    public string sourceUrl {
        get { return _sourceUrl;}
        set { _sourceUrl = value;}
    }

}

public class VisitingCardInfo : BaseInfo
{
    private string _friendImId;

    public string CurFriendIMId
    {
        get { return _friendImId;}
        set { _friendImId = value;}
    }
}

public class VoiceInfo : BaseInfo
{
    private string _path;
    public string CurPath
    {
        get { return _path;}
        set { _path = value;}
    }

    private int _length;

    public int CurLength
    {
        get { return _length;}
        set { _length = value;}
    }
    
    /// <summary>
    /// The size is held in an int, so values above int.MaxValue cannot be stored.
    /// </summary>
    private int _fileSize;

    public int FileSize {
        get { return _fileSize;}
        set { _fileSize = value;}
    }

}

/// <summary>
/// Has the same fields as VoiceInfo except FileSize.
/// </summary>
public class VideoInfo : BaseInfo
{
    private string _path; 

    public string CurPath
    {
        get { return _path;}
        set { _path = value;}
    }

    private int _length;

    public int CurLength
    {
        get { return _length;}
        set { _length = value;}
    }

}

public class GiftInfo : BaseInfo
{
    private int _giftId;

    public int CurGiftId
    {
        get { return _giftId;}
        set { _giftId = value;}
    }

    private int _giftNum; 

    public int CurGiftNum
    {
        get { return _giftNum;}
        set { _giftNum = value;}
    }

    /// <summary>
    /// The target user id is a long, while the gift id and count are ints.
    /// </summary>
    private long _targetUserId;

    public long CurTargetUserId
    {
        get { return _targetUserId;}
        set { _targetUserId = value;}
    }

}
