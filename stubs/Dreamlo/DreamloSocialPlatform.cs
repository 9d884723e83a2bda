// Stand-in for the dreamlo online leaderboard: keeps each board's best score in memory.
using System;
using System.Collections.Generic;
using UnityEngine;

public class DreamloSocialPlatform
{
    public static DreamloSocialPlatform Instance { get; } = new DreamloSocialPlatform();

    readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();

    public void ReportScore(long score, string boardId, Action<bool> callback)
    {
        if (!bestScores.ContainsKey(boardId) || score > bestScores[boardId])
        {
            bestScores[boardId] = score;
        }
        Debug.Log("Dreamlo: reported " + score + " to " + boardId);
        if (callback != null)
        {
            callback(true);
        }
    }

    public void ShowLeaderboardUI(string boardId)
    {
        long best;
        bestScores.TryGetValue(boardId, out best);
        Debug.Log("Dreamlo: leaderboard " + boardId + ", best score " + best);
    }
}
