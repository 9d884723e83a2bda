/*
 * Static facade over the saved player data. Money, best score, best combo, total score and round
 * count are integers stored in PlayerAssetsCenter under fixed keys. Unlocked skins are kept in
 * PlayerSettingRW as a single joined string, read once and cached; each unlock updates the cache
 * and rewrites the whole string.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏仓库的数据存档管理类， 隔离整个游戏数据的持久化
/// </summary>
public class PlayerWarehouse
{
    /// <summary>
    /// 游戏中币, 把金币数量存储到本地
    /// </summary>
    public static int PlayerMoney {
        get
        {
            return PlayerAssetsCenter.GetPlayerItem("PlayerMoney");
        }
        set
        {
            PlayerAssetsCenter.SetPlayerItem("PlayerMoney", value);
        }
    }

    /// <summary>
    ///  最高的分数
    /// </summary>
    public static int BestScoreRecord
    {
        get
        {
            return PlayerAssetsCenter.GetPlayerItem("BestScoreRecord");
        }
        set
        {
            // Only raises the record, so setting 80 over a stored 100 does nothing.
            if (value > BestScoreRecord)
            {
                PlayerAssetsCenter.SetPlayerItem("BestScoreRecord", value);
            }

        }
    }

    /// <summary>
    /// 最高的连击数
    /// </summary>
    public static int BestComboRecord
    {
        get
        {
            return PlayerAssetsCenter.GetPlayerItem("BestComboRecord");
        }
        set
        {
            // Uses the same upward-only rule as BestScoreRecord.
            if(value > BestComboRecord)
            {
                PlayerAssetsCenter.SetPlayerItem("BestComboRecord", value);
            }

        }
    }


    /// <summary>
    /// 累计得分
    /// </summary>
    public static int PlayerTotalScore
    {
        get
        {
            return PlayerAssetsCenter.GetPlayerItem("PlayerTotalScore");
        }
        set
        {
            PlayerAssetsCenter.SetPlayerItem("PlayerTotalScore", value);
        }
    }

    /// <summary>
    /// 累计游戏局数
    /// </summary>
    public static int TotalGamePlayRounds
    {
        get
        {
            return PlayerAssetsCenter.GetPlayerItem("TotalGamePlayRounds");
        }
        set
        {
            PlayerAssetsCenter.SetPlayerItem("TotalGamePlayRounds", value);
        }
    }

    /// <summary>
    /// Filled from storage on first access, then shared for the rest of the session and never
    /// reloaded.
    /// </summary>
    static HashSet<string> _unlockedSkinItems;
    /// <summary>
    /// 玩家解锁的装备
    /// </summary>
    public static HashSet<string> UnlockedSkinItems
    {
        get
        {
            if(_unlockedSkinItems == null)
            {
                var unlockedString = PlayerSettingRW.GetPlayerString("UnlockedSkinItems");
                if(!string.IsNullOrEmpty(unlockedString))
                {
                    // Accepts both ';' and ',' as separators, so "a;b" gives {a, b}. A doubled
                    // separator adds an empty string to the set.
                    string[] split = unlockedString.Split(";,".ToCharArray());
                    _unlockedSkinItems = new HashSet<string>(split);
                }else{
                    _unlockedSkinItems = new HashSet<string>();
                }

            }
            return _unlockedSkinItems;
        }
    }

    /// <summary>
    /// 检查某个皮肤是不是被解锁
    /// </summary>
    /// <param name="skinName"></param>
    /// <returns></returns>
    public static bool IsSkinUnlocked(string skinName)
    {
        return UnlockedSkinItems.Contains(skinName);
    }

    /// <summary>
    /// 解锁某个皮肤，并存储
    /// </summary>
    /// <param name="skinName"></param>
    public static void UnlockItemSkin(string skinName)
    {
        // HashSet.Add ignores a duplicate, but the whole set is still saved again.
        UnlockedSkinItems.Add(skinName);
        var list = new List<string>();
        foreach(var item in UnlockedSkinItems)
        {
            list.Add(item);
        }

        // The saved order follows HashSet enumeration, not the order of unlocking.
        PlayerSettingRW.SetPlayerValue("UnlockedSkinItems", string.Join(";", list.ToArray()));
    }
}
