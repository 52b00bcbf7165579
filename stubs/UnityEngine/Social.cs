// Stand-in for Unity's Social, the sign-in and leaderboard service: every call logs through Debug.Log,
// sign-in answers false and ReportScore answers false.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        public static ILocalUser localUser { get; } = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("Social: ReportScore(" + score + ", " + board + ")");
            callback(false);
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Log("Social: ShowLeaderboardUI()");
        }
    }
}
