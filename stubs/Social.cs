// Stand-in for Unity's Social API as Google Play Games backs it (UnityEngine.Social): the local user
// signs in at once; achievements and scores are kept in memory and answered true, and the
// achievements and leaderboard screens print them.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        // Achievement id to progress; leaderboard id to the last score reported.
        static readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
        static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        public static ILocalUser localUser { get; } = new LocalUser();

        class LocalUser : ILocalUser
        {
            public void Authenticate(Action<bool> callback)
            {
                Console.WriteLine("[Social] Authenticate");
                callback(true);
            }
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            achievements[achievementID] = progress;
            Console.WriteLine("[Social] ReportProgress " + achievementID + " " + progress);
            callback(true);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = score;
            Console.WriteLine("[Social] ReportScore " + board + " " + score);
            callback(true);
        }

        public static void ShowAchievementsUI() => Console.WriteLine("[Social] Achievements " + string.Join(" ", achievements));
        public static void ShowLeaderboardUI() => Console.WriteLine("[Social] Leaderboard " + string.Join(" ", scores));
    }
}
