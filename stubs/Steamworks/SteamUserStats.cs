// Stand-in for Steam's user stats and leaderboards (Steamworks), kept in memory for the process. Not Steam.
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamUserStats
    {
        static readonly Dictionary<string, int> stored = new Dictionary<string, int>(), pending = new Dictionary<string, int>();
        static readonly Dictionary<string, int> best = new Dictionary<string, int>();

        /// <summary>Reads the player's stored value of an int stat (0 for one never stored).</summary>
        public static bool GetStat(string name, out int value)
        {
            stored.TryGetValue(name, out value);
            return true;
        }

        public static bool SetStat(string name, int value)
        {
            pending[name] = value;
            return true;
        }

        public static bool StoreStats()
        {
            foreach (var stat in pending) stored[stat.Key] = stat.Value;
            pending.Clear();
            return true;
        }

        /// <summary>Uploads the player's score to a leaderboard, keeping the best; true when the upload raised it.</summary>
        public static bool UploadLeaderboardScore(string leaderboardName, int score)
        {
            if (best.TryGetValue(leaderboardName, out int previous) && previous >= score) return false;
            best[leaderboardName] = score;
            return true;
        }
    }
}
