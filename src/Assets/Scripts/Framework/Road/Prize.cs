/*
 * Picks a prize key at random, with each prize weighted by Poll.
 */
using System.Collections.Generic;
using UnityEngine;

public class Prize
{
    public string Key { get; set; }
    public int Poll { get; set; }

    /// <summary>
    /// 按权重随机抽取一个奖项
    /// </summary>
    public static string Roulette(List<Prize> prizes)
    {
        int total = 0;
        foreach (var prize in prizes)
        {
            total += prize.Poll;
        }
        // The roll falls in [0, total) and each prize claims Poll values of it. With weights 1 and
        // 3, roll 0 picks the first and rolls 1 to 3 pick the second. An empty list returns null.
        int roll = Random.Range(0, total);
        foreach (var prize in prizes)
        {
            if (roll < prize.Poll)
            {
                return prize.Key;
            }
            roll -= prize.Poll;
        }
        return null;
    }
}
