/// <summary>
/// Holds one user id, optionally set at construction through the property.
/// </summary>
public class BaseData
{
    private int _userId;

    public BaseData()
    {
    }

    public BaseData(int openId)
    {
        userId = openId;
    }

    public int userId
    {
        get => _userId;
        set => _userId = value;
    }
}
