/// <summary>
/// Lottery prize data whose prize type enum has explicit values from 1 to 5.
/// </summary>
public class LotteryModel
{
    public string title;
    public string desc;
    public long nextCollarTime;
    public int prizeCount;
    public string prizeId;
    public LotteryPrizeType prizeType;
    
    public enum LotteryPrizeType
    {
        GoldCoin = 1, 
        Tools = 2, 
        Clothing = 3, 
        Gift = 4, 
        Coupon = 5
    }
}
