// Stand-in for Google Play Games, a sign-in service (not rebuilt): the platform that the menu
// activates as Social.Active. Nobody is ever signed in; the leaderboard it opens is printed.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }
}

namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;

    public class PlayGamesPlatform : ISocialPlatform
    {
        public static bool DebugLogEnabled;
        static PlayGamesClientConfiguration configuration;
        static PlayGamesPlatform instance;

        class SignedOutUser : ILocalUser
        {
            public void Authenticate(Action<bool> callback)
            {
                if (DebugLogEnabled) Console.WriteLine("[play games] sign-in: nobody is signed in");
                callback(false);
            }
        }

        public ILocalUser localUser { get; } = new SignedOutUser();

        /// <summary>
        /// The configuration is only stored and never read in this stub; the real plugin builds its
        /// client from it.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration config) { configuration = config; }

        public static PlayGamesPlatform Activate()
        {
            instance = instance ?? new PlayGamesPlatform();
            Social.Active = instance;
            return instance;
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            Console.WriteLine("[play games] opens leaderboard " + leaderboardId);
        }
    }
}
