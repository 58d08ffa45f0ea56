/*
 * Opens Google Play Games leaderboards. Start activates the Play Games platform as Social.Active.
 * Each of the three public Show methods starts sign-in when the player is not authenticated and
 * raises a request flag. Update polls every frame: once the player is authenticated, it reports
 * the current mode's best to the matching board, opens that board and clears the flag. The results
 * of sign-in and score reports are not inspected, so a request stays pending until IsAuthenticated
 * turns true.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class PlayGames : MonoBehaviour
{
    /// <summary>
    /// Each flag is raised by a Show method and cleared by Update once its board has been shown.
    /// </summary>
    private bool highBoardOpening;
    private bool moneyBoardOpening;
    private bool boardOpening;

    void Start()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();
    }

    private void Update()
    {
        // The money board is served first; the height board waits while its request is pending.
        if (moneyBoardOpening)
        {
            if (PlayGamesPlatform.Instance.IsAuthenticated())
            {
                switch (GameData.gameMode)
                {
                    case GameData.GameMode.ten:
                        // The cast truncates the stored float value to a whole score.
                        AddScoreToLeaderboard("LEADERBOARD_ID_MONEY_10", (long)(GameData.playerData.highest10_Val));
                        ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI("LEADERBOARD_ID_MONEY_10");
                        break;
                    case GameData.GameMode.hundred:
                        AddScoreToLeaderboard("LEADERBOARD_ID_MONEY_100", (long)(GameData.playerData.highest100_Val));
                        ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI("LEADERBOARD_ID_MONEY_100");
                        break;
                    case GameData.GameMode.thousand:
                        AddScoreToLeaderboard("LEADERBOARD_ID_MONEY_1000", (long)(GameData.playerData.highest1000_Val));
                        ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI("LEADERBOARD_ID_MONEY_1000");
                        break;
                }
                moneyBoardOpening = false;
            }
        }

        if (highBoardOpening && !moneyBoardOpening)
        {
            if (PlayGamesPlatform.Instance.IsAuthenticated())
            {
                switch (GameData.gameMode)
                {
                    case GameData.GameMode.ten:
                        // The score is HighToCm of the stored height times 100, truncated. For
                        // example, a stored 10 in ten mode gives 13.44, which becomes 1344.
                        AddScoreToLeaderboard("LEADERBOARD_ID_HIGH_10", (long)(GameData.HighToCm(GameData.playerData.highest10_High) * 100));
                        ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI("LEADERBOARD_ID_HIGH_10");
                        break;
                    case GameData.GameMode.hundred:
                        AddScoreToLeaderboard("LEADERBOARD_ID_HIGH_100", (long)(GameData.HighToCm(GameData.playerData.highest100_High) * 100));
                        ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI("LEADERBOARD_ID_HIGH_100");
                        break;
                    case GameData.GameMode.thousand:
                        AddScoreToLeaderboard("LEADERBOARD_ID_HIGH_1000", (long)(GameData.HighToCm(GameData.playerData.highest1000_High) * 100));
                        ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI("LEADERBOARD_ID_HIGH_1000");
                        break;
                }
                highBoardOpening = false;
            }
        }

        if (boardOpening)
        {
            if (PlayGamesPlatform.Instance.IsAuthenticated())
            {
                // Called with no ID, this shows the list of all leaderboards.
                PlayGamesPlatform.Instance.ShowLeaderboardUI();
                boardOpening = false;
            }
        }
    }

    public void ShowAllLeaderboardUI()
    {
        // Sign-in runs asynchronously. The flag is raised regardless, so the board opens in a
        // later Update once sign-in succeeds.
        if (!PlayGamesPlatform.Instance.IsAuthenticated())
            SignIn();

        boardOpening = true;
    }

    public void ShowHighLeaderboardUI()
    {
        if (!PlayGamesPlatform.Instance.IsAuthenticated())
            SignIn();

        highBoardOpening = true;
    }

    public void ShowMoneyLeaderboardUI()
    {
        if (!PlayGamesPlatform.Instance.IsAuthenticated())
            SignIn();

        moneyBoardOpening = true;
    }

    private void SignIn()
    {
        // Once the platform is active, Social.localUser goes through Play Games; the success
        // result is not used.
        Social.localUser.Authenticate((bool success) =>
        {

        });
    }

    private void AddScoreToLeaderboard(string leaderboardId, long score)
    {
        // Reports through the active platform, and the success result is not used.
        Social.ReportScore(score, leaderboardId, (bool success) =>
        {

        });
    }
}
