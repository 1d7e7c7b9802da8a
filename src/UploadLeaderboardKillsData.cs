using Steamworks;
using UnityEngine;

public class UploadLeaderboardKillsData : MonoBehaviour
{
    public void UpdateScores(int kills, GameObject data)
    {
        //The leaderboard keeps the player's best, data is the new record notice
        if (SteamUserStats.UploadLeaderboardScore("Kills", kills))
        {
            data.SetActive(true);
        }
    }
}
