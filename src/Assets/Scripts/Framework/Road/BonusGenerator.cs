/*
 * Rolls the prize for its BonusDoor on each OnReset. GetPrizesList weights every prize key,
 * Prize.Roulette picks one, and the key text is parsed into the door's bonus type and amount.
 * Weights start at 6 and rise with launch count, best score, how often top prizes were already
 * drawn, the current score, and whether it beats the best. prizesCount is static, so draws are
 * counted across all generators.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(BonusDoor))]
public class BonusGenerator : MonoBehaviour
{
    BonusDoor bonusDoor;
    CurvyMainGameController mainGame;
    int bestTopScore;
    int launchTime;

    /// <summary>
    /// Keys read Type_Min:Max; Type must match a BonusDoor.BonusType name for Enum.Parse, and
    /// GameOver carries no range.
    /// </summary>
    static Prize[] prizes = new Prize[]
    {
        new Prize(){ Key = "GameOver", Poll = 1 },
        new Prize(){ Key = "Score_1:10", Poll = 1 },
        new Prize(){ Key = "Score_10:20", Poll = 1 },
        new Prize(){ Key = "Score_20:40", Poll = 1 },
        new Prize(){ Key = "Score_40:60", Poll = 1 },
        new Prize(){ Key = "Score_60:80", Poll = 1 },
        new Prize(){ Key = "Score_80:100", Poll = 1 },
        new Prize(){ Key = "Money_1:10", Poll = 1 },
        new Prize(){ Key = "Money_10:30", Poll = 1 },
        new Prize(){ Key = "Money_30:60", Poll = 1 },
        new Prize(){ Key = "Money_60:100", Poll = 1 },
    };

    static Dictionary<string, int> prizesCount = new Dictionary<string, int>();
    void Awake()
    {
        bonusDoor = this.GetComponentInChildren<BonusDoor>();
        foreach (var prize in prizes)
        {
            // Every generator's Awake zeroes all counts, so they cover draws since the latest
            // Awake.
            prizesCount[prize.Key] = 0;
        }
    }

    void Start()
    {
        // Best score and launch count are read once at Start, so a record set mid-scene does not
        // change the odds.
        bestTopScore = PlayerWarehouse.BestScoreRecord;
        launchTime = GameInfo.LaunchTimes;
    }

    void OnReset(){
        var prizesList = GetPrizesList();
        var key = Prize.Roulette(prizesList);
        prizesCount[key]++;

        var prize = prizesList.Find(x => x.Key == key);
        // Splitting on '_' and ':' turns Score_10:20 into [Score, 10, 20]; GameOver yields only
        // [GameOver] and a bonus of 0.
        var strings = prize.Key.Split("_:".ToCharArray());
        var bonusType = (BonusDoor.BonusType)Enum.Parse(typeof(BonusDoor.BonusType), strings[0]);
        bonusDoor.bonusType = bonusType;
        switch (bonusType)
        {
            case (BonusDoor.BonusType.Score):
            case (BonusDoor.BonusType.Money):
                var oMin = int.Parse(strings[1]);
                var oMax = int.Parse(strings[2]);
                bonusDoor.bonus = this.RandomRange(oMin, oMax);
                break;
            default:
                bonusDoor.bonus = 0;
                break;
        }
    }

    private List<Prize> GetPrizesList()
    {
        // Copies references only: the list holds the same Prize objects as the static array, so
        // polls written here persist.
        var listPrizes = new List<Prize>(prizes);
        // Reset to 6 first so the previous roll's additions do not pile up. With launchTime 12,
        // startedGames 3, best 50 and score 0, the polls are Score_20:40 26, Score_10:20 36,
        // Score_1:10 106, Money_1:10 106, and the rest 6.
        ResetPrizeList(listPrizes);
        AddRollWithLaunchTimes(listPrizes);
        AddRollWithTopScore(listPrizes);
        AddTopPrizeRoll(listPrizes);
        AddGameOverRoll(listPrizes);
        AddMoneyRoll(listPrizes);
        return listPrizes;
    }

    void AddMoneyRoll(List<Prize> listPrizes)
    {
        var moitorScore = MainGameController.Instance.gameHUD.Score;
        AddPrizePoll(listPrizes, "Money_1:10", 100);
        // Integer division: a score of 250 adds 25, 5 and 2 to the three upper money ranges.
        AddPrizePoll(listPrizes, "Money_10:30", moitorScore / 10);
        AddPrizePoll(listPrizes, "Money_30:60", moitorScore / 50);
        AddPrizePoll(listPrizes, "Money_60:100", moitorScore / 100);
    }

    void AddGameOverRoll(List<Prize> listPrizes)
    {
        var moitorScore = MainGameController.Instance.gameHUD.Score;
        if (bestTopScore > 100 && moitorScore > bestTopScore)
        {
            // Applies only once the best is above 100 and beaten; the ratio is capped at 4, so the
            // addition runs from 20 to 50. Best 150 and score 400 give 400/150 = 2, adding 30.
            AddPrizePoll(listPrizes, "GameOver", 10 + 10 * Mathf.Min(moitorScore / bestTopScore, 4));
        }
    }

    void AddTopPrizeRoll(List<Prize> listPrizes)
    {
        AddPrizePoll(listPrizes, "Score_1:10", 100);
        // Each top range is boosted only while its static draw count is under its cap: 80:100
        // until drawn once, 60:80 until drawn twice, 40:60 until drawn three times.
        if (launchTime > 30 && HomePanel.startedGames > 30 && prizesCount["Score_80:100"] == 0)
        {
            AddPrizePoll(listPrizes, "Score_80:100", 30);
        }
        if (launchTime > 20 && HomePanel.startedGames > 20 && prizesCount["Score_60:80"] < 2)
        {
            AddPrizePoll(listPrizes, "Score_60:80", 30);
        }
        if (launchTime > 10 && HomePanel.startedGames > 5 && prizesCount["Score_40:60"] < 3)
        {
            AddPrizePoll(listPrizes, "Score_40:60", 30);
        }
    }

    void AddRollWithTopScore(List<Prize> listPrizes)
    {
        // A best under 10 boosts Score_20:40, a best from 10 to 99 boosts Score_10:20, and 100 or
        // more gets nothing here.
        if (bestTopScore < 10)
        {
            AddPrizePoll(listPrizes, "Score_20:40", 30);
        }
        else if (bestTopScore < 100)
        {
            AddPrizePoll(listPrizes, "Score_10:20", 30);
        }
    }

    void AddRollWithLaunchTimes(List<Prize> listPrizes)
    {
        if (launchTime > 60)
        {
            // Cycles in blocks of 20 launches: 75 gives 3 % 3 = 0 and adds 10, 85 adds 20, 100
            // adds 30.
            AddPrizePoll(listPrizes, "Score_20:40", (launchTime / 20) % 3 * 10 + 10);
        }
        else if (launchTime > 50)
        {
            AddPrizePoll(listPrizes, "Score_20:40", 10);
        }
        else if (launchTime > 40)
        {
            AddPrizePoll(listPrizes, "Score_20:40", 20);
        }
        else if (launchTime > 30)
        {
            AddPrizePoll(listPrizes, "Score_20:40", 5);
        }
        else if (launchTime > 15)
        {
            AddPrizePoll(listPrizes, "Score_20:40", 10);
        }
        else if (launchTime > 10)
        {
            AddPrizePoll(listPrizes, "Score_20:40", 20);
        }
        else if (launchTime > 5)
        {
            AddPrizePoll(listPrizes, "Score_20:40", 5);
        }
        else
        {
            AddPrizePoll(listPrizes, "Score_20:40", 10);
        }
    }

    void ResetPrizeList(List<Prize> listPrizes)
    {
        foreach (var prize in listPrizes)
        {
            prize.Poll = 6;
        }
    }

    void AddPrizePoll(List<Prize> listPrizes, string key, int pollAddition)
    {
        foreach (var prize in listPrizes)
        {
            // Adds to every entry with this key; an unknown key changes nothing.
            if (prize.Key == key)
            {
                prize.Poll += pollAddition;
            }
        }
    }
}
