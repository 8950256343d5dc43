/// <summary>
/// Focus (advert) entry data. IsFake marks the placeholder entries in HomeHallModel.FakeHomeModel.
/// </summary>
public class FocusModel
{
    public string iconUrl;
    public long id;
    public string name;
    public string redirectUrl;
    public bool IsFake;
}
