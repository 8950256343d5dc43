//好友请求
public class NewFriendVO
{
    /// <summary>
    /// Every property below is a plain get/set over its backing field, with no validation or change
    /// event, so null or any value is stored exactly as given.
    /// </summary>
    private string _nickName;

    private string _imId;

    /// <summary>
    /// The numeric uid and the string imId are kept as two separate identifiers, and nothing here
    /// keeps them in step.
    /// </summary>
    private long _uid;

    private string _headUrl;

    private string _desc;

    private string _validMessage;

    /// <summary>
    /// The setter accepts any int, not only 0 and 1.
    /// </summary>
    private int _state;//0未通过1已通过

    /// <summary>
    /// Stored as a raw long, and no unit or conversion is applied in this class.
    /// </summary>
    private long _timetag;

    /// <summary>
    /// False on a new instance until a caller sets it.
    /// </summary>
    private bool _IsReaded;

    public string nickName
    {
        get
        {
            return _nickName;
        }
        set
        {
            _nickName = value;
        }
    }

    public string imId
    {
        get
        {
            return _imId;
        }
        set
        {
            _imId = value;
        }
    }

    public long uid
    {
        get
        {
            return _uid;
        }
        set
        {
            _uid = value;
        }
    }

    public string headUrl
    {
        get
        {
            return _headUrl;
        }
        set
        {
            _headUrl = value;
        }
    }

    public string desc
    {
        get
        {
            return _desc;
        }
        set
        {
            _desc = value;
        }
    }

    public string validMessage
    {
        get
        {
            return _validMessage;
        }
        set
        {
            _validMessage = value;
        }
    }

    public int state
    {
        get
        {
            return _state;
        }
        set
        {
            _state = value;
        }
    }

    public long Timetag
    {
        get
        {
            return _timetag;
        }
        set
        {
            _timetag = value;
        }
    }

    public bool IsReaded
    {
        get
        {
            return _IsReaded;
        }
        set
        {
            _IsReaded = value;
        }
    }
}
