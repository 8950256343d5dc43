/// <summary>
/// Data holder for a user's level, experience and coin totals.
/// </summary>
public class UserLevelInfoModel
{
    public long currentExperience;
    public long totalExperience;
    public long totalCoin;
    public int currentLevel;
    public int nextLevel;
    public int nextLevelExperience;
}
