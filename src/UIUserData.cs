/// <summary>
/// Wraps one seat's UserData together with a flag for whether the crown icon is shown.
/// </summary>
public class UIUserData
{
    private UserData userData;
    public UserData UserData
    {
        get { return userData; }
        set { userData = value; }
    }
    private bool isShowCrown = false;
    public bool IsShowCrown
    {
        get { return isShowCrown; }
        set
        {
            isShowCrown = value;
        }
    }

}
