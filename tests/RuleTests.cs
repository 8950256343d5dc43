/*
 * Checks DealNum's digit rounding and GetRandomIndex's weighted pick.
 */
using Xunit;

public class RuleTests
{
    [Fact]
    public void DealNumRoundsUpTheLastDigitAndDropsTheTail()
    {
        Assert.Equal(124, RandomDataUtil.DealNum(1234, 1));
        // A zero tail is dropped without rounding up: 1230 gives 123.
        Assert.Equal(123, RandomDataUtil.DealNum(1230, 1));
        Assert.Equal(13, RandomDataUtil.DealNum(1234, 2));
    }

    [Fact]
    public void GetRandomIndexGivesEachSlotByItsWeight()
    {
        var counts = new int[2];
        for (int i = 0; i < 500; i++)
        {
            counts[Util.GetRandomIndex(1, 1)]++;
        }
        // Equal weights over 500 draws give about 250 in slot 0; the wide range allows for chance.
        Assert.InRange(counts[0], 150, 350);
    }
}
