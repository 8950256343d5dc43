/// <summary>
/// Banner notice data. IsFake marks placeholders from HomeHallModel.BannerNoticeFakeModels.
/// </summary>
public class BannerNoticeModel
{
    public string coverUrl;
    public long id;
    public string name;
    public string schema;
    public bool IsFake;
}
