/*
 * Splits an integer into its decimal digits, units first.
 */
using System.Collections.Generic;

/// <summary>
/// 分数工具类
/// </summary>
public static class ScoreTool
{
    /// <summary>
    /// 把数字拆成一位一位的数字，个位在前（下标0是个位，1是十位……）
    /// 0 拆成 {0}，负数按绝对值拆
    /// </summary>
    /// <param name="number"></param>
    /// <returns></returns>
    public static List<int> SplitNumber(int number)
    {
        List<int> nums = new List<int>();
        // Widening to long lets int.MinValue be negated without overflow.
        long value = number;
        if (value < 0)
        {
            value = -value;
        }
        // The do loop makes 0 produce a single digit.
        do
        {
            nums.Add((int)(value % 10));
            value /= 10;
        }
        while (value > 0);
        return nums;
    }
}
