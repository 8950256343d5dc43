/// <summary>
/// Coin pickup result; the local picker is credited with coinAmount.
/// </summary>
public class NewGamePickupCoinRes {
	public long userId;
	public int coinId;
	public int coinAmount;
}
