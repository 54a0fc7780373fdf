// Stand-in for Unity's Social: a local player signs in; ReportScore keeps the best score per board; ShowLeaderboardUI logs the boards.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        static readonly ILocalUser player = new LocalUser();
        internal static readonly Dictionary<string, long> BestScores = new Dictionary<string, long>();

        public static ILocalUser localUser
        {
            get { return player; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            long best;
            if (!BestScores.TryGetValue(board, out best) || score > best)
            {
                BestScores[board] = score;
            }
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            foreach (KeyValuePair<string, long> entry in BestScores)
            {
                Debug.Log("Leaderboard " + entry.Key + ": " + entry.Value);
            }
        }
    }
}
