/*
 * Seeded random helpers, plus a routine that rounds a number up to tens and drops trailing digits.
 */
using System.Collections.Generic;
using System;
using System.Linq;

public class RandomDataUtil {
    //当前金币索引
    static int currentCoinIndex = 0;

    // 指定随机数种子根据随机区间随机生成 0 到 maxValue-1 的整数
    public static int ProduceNextRandomBySeed(int seed, int maxValue)
    {
        // A new Random is created from the seed on every call, so the same seed and maxValue
        // always give the same result.
        return new System.Random(seed).Next(maxValue);
    }

    /// <summary> 返回根据值和概率的Map生成的对应的随机K
    /// 比如: 生成 100 以内的随机数， 1%生成 K 为 1， 12%生成 K 为 2， 53 %生成 K 为 3， 33 %生成 K 为 4
    /// 返回 1-4中的随机值
    /// </summary>
    /// <param name="seed">随机种子</param>
    /// <param name="percentNumMap">Map<key, value></param>
    /// key 为要返回的值，如果概率命中时则返回， value 为概率占比， map 中 value的和必须为 100！
    /// <returns></returns>
    public static int GetValueByPercent(int seed, Dictionary<int, int> percentNumMap)
    {
        // Walks the map adding each weight to a running total and returns the first key whose
        // total exceeds the roll; with {1:1, 2:12, 3:53, 4:34} and a roll of 20, the totals are 1,
        // 13, 66, so it returns 3.
        int random = RandomDataUtil.ProduceNextRandomBySeed(seed, 100);
        int index = 0;
        foreach (KeyValuePair<int, int> kv in percentNumMap)
        {
            index += kv.Value;
            if (random < index)
            {
                return kv.Key;
            }
        }
        return percentNumMap[0];
    }

    /// <summary> 数额调整
    /// 需要丢弃的尾数中，从大到小依次置0，如果最后一位不为0那么+10-数字，如果最后一位为0则加0
    /// </summary>
    /// <param name="data">数额</param>
    /// <param name="deleteCount">要丢弃的尾数</param>
    /// <returns></returns>
    public static long DealNum(long data, int deleteCount)
    {
        // Each pass rounds up to the next multiple of ten and drops the last digit. For example,
        // 1234 with deleteCount 2 becomes 1240 → 124, then 130 → 13.
        var dataStr = data.ToString();
        long balance = 0;
        if (!dataStr.Last().ToString().Equals("0"))
        {
            balance = 10 - int.Parse(dataStr.Last().ToString());
        }
        long bigNum = long.Parse(dataStr) + balance;
        var bigStr = bigNum.ToString();
        long bigData = long.Parse(bigStr.Substring(0, bigStr.Length - 1));
        if (deleteCount <= 1)
        {
            return bigData;
        }
        else
        {
            return DealNum(bigData, deleteCount - 1);
        }
    }
}
