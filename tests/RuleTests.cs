/*
 * Checks that DealNum drops the given number of trailing digits and adds one whenever any dropped
 * digit is nonzero.
 */
using Xunit;

public class RuleTests
{
    [Fact]
    public void DealNumRoundsUpTheLastDigitAndDropsTheTail()
    {
        Assert.Equal(124, RandomDataUtil.DealNum(1234, 1));
        Assert.Equal(123, RandomDataUtil.DealNum(1230, 1));
        Assert.Equal(13, RandomDataUtil.DealNum(1234, 2));
    }
}
