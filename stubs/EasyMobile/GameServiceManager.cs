// Stand-in for EasyMobile's game services (GameServiceManager): signs in the user named by SIGNED_IN_USER,
// and prints the scores, achievements and screens that it is given.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace EasyMobile
{
    public static class GameServiceManager
    {
        private static bool initialized;

        public static event Action UserLoginSucceeded;
        public static event Action UserLoginFailed;

        public static ILocalUser LocalUser
        {
            get { return Social.localUser; }
        }

        public static bool IsInitialized()
        {
            return initialized;
        }

        /// <summary>Signs in on the next frame: the user named by SIGNED_IN_USER, with a blank avatar, else fails.</summary>
        public static void Init()
        {
            initialized = true;
            Engine.Later(() =>
            {
                string user = Environment.GetEnvironmentVariable("SIGNED_IN_USER");
                if (string.IsNullOrEmpty(user))
                {
                    UserLoginFailed?.Invoke();
                    return;
                }
                Social.localUser = new LocalUser { userName = user, authenticated = true, image = new Texture2D(96, 96) };
                UserLoginSucceeded?.Invoke();
            });
        }

        public static void ReportScore(long score, string leaderboardName)
        {
            Debug.Log("Score reported to " + leaderboardName + ": " + score);
        }

        public static void UnlockAchievement(string achievementName, Action<bool> callback)
        {
            Debug.Log("Achievement unlocked: " + achievementName);
        }

        public static void ShowLeaderboardUI(string leaderboardName)
        {
            Debug.Log("Leaderboard shown: " + leaderboardName);
        }

        public static void ShowAchievementsUI()
        {
            Debug.Log("Achievements shown");
        }

        internal static void Reset()
        {
            initialized = false;
            Social.localUser = new LocalUser();
        }
    }
}
