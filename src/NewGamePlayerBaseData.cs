/// <summary>
/// Room player record matched by userId; per-match details are in extends.
/// </summary>
public class NewGamePlayerBaseData
{
    public long userId;
    public int status ;
    public string  nickName ;
    public string  headUrl ;
    public int gender;
    public NewGamePlayerData extends;

}
