/// <summary>
/// Plain data record for an activity task: banner, id and schema string.
/// </summary>
public class ActivityTaskModel
{
    public string banner;
    public long id;
    public string schema;
}
