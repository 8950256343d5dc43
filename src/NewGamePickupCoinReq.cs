/// <summary>
/// Coin pickup request naming the picking user and the coin.
/// </summary>
public class NewGamePickupCoinReq {
	public long userId;
	public int coinId;
}
