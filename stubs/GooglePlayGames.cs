// Stand-in for Google Play Games: it signs the local user in when asked, keeps each board's best
// reported score in memory and "shows" a board by logging it. No sign-in service is reached.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
}

namespace GooglePlayGames
{
    /// <summary>
    /// The platform and its local user in one.
    /// </summary>
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static PlayGamesPlatform Instance { get; private set; }

        public readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        public readonly List<string> shown = new List<string>();
        private bool authenticated;

        public ILocalUser localUser => this;

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            Instance = new PlayGamesPlatform();
        }

        public static void Activate()
        {
            Social.Active = Instance;
        }

        public bool IsAuthenticated()
        {
            return authenticated;
        }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Debug.Log("Play Games: signed in");
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (authenticated && (!scores.TryGetValue(board, out long best) || score > best))
                scores[board] = score;

            callback(authenticated);
        }

        public void ShowLeaderboardUI()
        {
            foreach (string board in scores.Keys)
                ShowLeaderboardUI(board);
        }

        public void ShowLeaderboardUI(string board)
        {
            shown.Add(board);
            Debug.Log("Play Games leaderboard " + board + ": " + scores.GetValueOrDefault(board));
        }
    }
}
