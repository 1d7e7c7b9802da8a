/*
 * Counts enemy kills by kind and game losses across sessions through Steam user stats. Awake loads
 * the six stored totals into the public counters and keeps a snapshot of them. Other code raises
 * the counters, and OnGameStateChange writes all six back and stores them, but only when some
 * counter differs from the last snapshot.
 */
using System.Linq;
using Steamworks;
using UnityEngine;

public class StatsAndAchievements : MonoBehaviour
{
    public int m_gameKilledEnemies;
    public int m_gameKilledIceOrcs;
    public int m_gameKilledSavageOrcs;
    public int m_gameKilledFireOrcs;
    public int m_gameKilledStoneOrcs;
    public int m_gameLosses;

    /// <summary>
    /// Order must match Counters(), since stat i is written from counter i.
    /// </summary>
    static readonly string[] StatNames = { "KilledEnemies", "KilledIceOrcs", "KilledSavageOrcs", "KilledFireOrcs", "KilledStoneOrcs", "Losses" };
    int[] storedCounters;

    void Awake()
    {
        //Start from the player's stored totals, so that this game adds to them
        SteamUserStats.GetStat(StatNames[0], out m_gameKilledEnemies);
        SteamUserStats.GetStat(StatNames[1], out m_gameKilledIceOrcs);
        SteamUserStats.GetStat(StatNames[2], out m_gameKilledSavageOrcs);
        SteamUserStats.GetStat(StatNames[3], out m_gameKilledFireOrcs);
        SteamUserStats.GetStat(StatNames[4], out m_gameKilledStoneOrcs);
        SteamUserStats.GetStat(StatNames[5], out m_gameLosses);
        storedCounters = Counters();
    }

    int[] Counters()
    {
        return new[] { m_gameKilledEnemies, m_gameKilledIceOrcs, m_gameKilledSavageOrcs, m_gameKilledFireOrcs, m_gameKilledStoneOrcs, m_gameLosses };
    }

    public void OnGameStateChange()
    {
        int[] counters = Counters();
        // Nothing changed since the last store, so no Steam call is made.
        if (counters.SequenceEqual(storedCounters))
            return;

        for (int i = 0; i < counters.Length; i++)
        {
            SteamUserStats.SetStat(StatNames[i], counters[i]);
        }
        SteamUserStats.StoreStats();
        storedCounters = counters;
    }
}
