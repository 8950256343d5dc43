/// <summary>
/// Game and room IDs carried in a message's extend field.
/// </summary>
public class ExtendData
{
    public int gId { get; set; }
    public int roomId { get; set; }

    public ExtendData(int gId, int roomId)
    {
        this.gId = gId;
        this.roomId = roomId;
    }
}
