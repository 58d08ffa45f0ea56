/*
 * Drives the game through GameScene's helpers: each test selects a mode, touches, drags, releases
 * and lands pieces, advances time with GameScene.Frames, then checks scores, camera, sorting,
 * sounds, saved data and platform calls. The asserted positions fit 192 pixels per world unit
 * centred on (540, 960), so touching y 1152 gives 1152/192 − 5 = 1. Shares, leaderboards and the
 * banner are read back from AndroidJavaObject.started, PlayGamesPlatform.Instance and
 * AdMob.bannerView. These, GameData and PlayerPrefs are static and shared across tests, so tests
 * run one at a time and each starts from the constructor's reset.
 */
using System.Globalization;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test per task of the game, each on a fresh scene built by the example's GameScene.
/// </summary>
public class GameTests
{
    private GameScene scene;

    /// <summary>
    /// Deleting PlayerPrefs must come before building the scene, because a new scene loads saved
    /// PlayerData at start, as the first test shows.
    /// </summary>
    public GameTests()
    {
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        PlayerPrefs.DeleteAll();
        scene = new GameScene();
    }

    /// <summary>
    /// Child index 2 exists only while a mode is selected; after Restart mainTrans has two
    /// children.
    /// </summary>
    private GameObject Floor => scene.gc.mainTrans.GetChild(2).gameObject;

    /// <summary>
    /// Touch, release, and land at height y on the other object.
    /// </summary>
    private Money Place(float y, GameObject other)
    {
        Money piece = scene.Touch(540, 1500);
        scene.Release();
        scene.Land(piece, y, other);
        return piece;
    }

    /// <summary>
    /// In the 100 mode, one note whose record is 5: the camera ends 1 up.
    /// </summary>
    private void BuildTowerFiveHigh()
    {
        scene.ui.SelectMode(1);
        Place(1.513f, Floor);
        GameScene.Frames(40);
    }

    [Fact]
    public void StartPicksPanelByLanguageAndLoadsSavedDataOverDefaults()
    {
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal("Panel_en", scene.ui.name);
        Assert.Equal(0, GameData.playerData.playTimes);

        // The saved JSON holds only playTimes and moneyValue is dirtied before a second start
        // under zh-TW, separating loaded values from reset ones.
        PlayerPrefs.SetString("PlayerData", "{\"playTimes\":4}");
        GameData.moneyValue = 5;
        CultureInfo.CurrentUICulture = new CultureInfo("zh-TW");
        scene = new GameScene();

        Assert.Equal("Panel", scene.ui.name);
        Assert.Equal(4, GameData.playerData.playTimes);
        // isSoundOn is absent from the saved JSON and stays true, while moneyValue is reset rather
        // than kept at 5.
        Assert.True(GameData.playerData.isSoundOn);
        Assert.Equal(0f, GameData.moneyValue);
    }

    [Theory]
    [InlineData(1080, 2400, 6.25f, 0f)]
    [InlineData(1080, 1920, 5f, 1f)]
    [InlineData(1440, 1920, 5f, 1f)]
    public void ScreenFitsCameraAndCanvas(int width, int height, float size, float match)
    {
        // A taller screen keeps the width: 2400 high gives 5 × (2400/1080) ÷ (1920/1080) = 6.25
        // with match 0, while 1440 by 1920 keeps 5 and matches height.
        scene = new GameScene(width, height);

        Assert.Equal(size, scene.camera.orthographicSize, 3);
        Assert.Equal(match, scene.canvas.matchWidthOrHeight);
    }

    [Fact]
    public void SelectModeSetsModeFloorHighAndFloor()
    {
        scene.ui.SelectMode(1);

        Assert.Equal(GameData.GameMode.hundred, GameData.gameMode);
        Assert.Equal(3.487f, GameData.floorHigh);
        Assert.Equal("floor_100", Floor.name);
    }

    [Fact]
    public void PlacedPieceFollowsTouchAndCountsOnlyAfterRelease()
    {
        scene.ui.SelectMode(1);
        // The first piece's landing already adds 10000, so 10000 at the first Land below means the
        // held piece's landing added nothing.
        Place(-2f, Floor);
        Money piece = scene.Touch(540, 1152);

        Assert.Equal("money_100", piece.name);
        Assert.Same(scene.gc.moneyTrans, piece.transform.parent);
        Assert.Equal(1, piece.mySpriteRenderer.sortingOrder);
        Assert.Equal(0f, piece.transform.position.x, 3);
        Assert.Equal(1f, piece.transform.position.y, 3);
        Assert.Equal(1f, piece.transform.position.z);

        // Moving 108 pixels right and to y 1344 gives x 108/192 = 0.5625 and y 1344/192 − 5 = 2.
        scene.Drag(648, 1344);
        Assert.Equal(0.5625f, piece.transform.position.x, 3);
        Assert.Equal(2f, piece.transform.position.y, 3);

        scene.Land(piece, 0f, Floor);
        Assert.Equal(10000f, GameData.moneyValue);
        Assert.True(piece.transform.childCount > 0);

        // Only after release is the body dynamic, and its next landing adds 10000 and sets the
        // PutMoney tag.
        scene.Release();
        Assert.Equal(RigidbodyType2D.Dynamic, piece.myRigi2D.bodyType);
        scene.Land(piece, 0f, Floor);
        Assert.Equal(20000f, GameData.moneyValue);
        Assert.Equal("PutMoney", piece.gameObject.tag);
    }

    [Fact]
    public void HeldPieceReslotsBeneathNearestPieceAboveOrOnTop()
    {
        scene.ui.SelectMode(1);
        Money a = Place(-2f, Floor);
        Money b = Place(0f, a.gameObject);
        Money c = scene.Touch(540, 1344);

        void AssertOrder(params Money[] order)
        {
            Assert.Equal(order, scene.gc.moneyList);
            for (int i = 0; i < order.Length; i++)
                Assert.Equal(i, order[i].mySpriteRenderer.sortingOrder);
        }

        // World y −3 is under a (−2), so c goes first; −1 lies between a and b; 2 is above both,
        // so c goes last.
        scene.Drag(540, 384);
        AssertOrder(c, a, b);
        scene.Drag(540, 768);
        AssertOrder(a, c, b);
        scene.Drag(540, 1344);
        AssertOrder(a, b, c);
    }

    [Fact]
    public void LandingsCountMoneyAndGrowingHeightAndRaiseCamera()
    {
        scene.ui.SelectMode(1);
        // Heights are landing y plus floorHigh 3.487: −2, −0.5 and −3 give 1.487, 2.987 and 0.487,
        // and only the largest is kept.
        Money a = Place(-2f, Floor);
        Money b = Place(-0.5f, a.gameObject);
        Place(-3f, b.gameObject);

        Assert.Equal(30000f, GameData.moneyValue);
        Assert.Equal(2.987f, GameData.highPosYValue, 3);
        Assert.Equal(2.987f * 3.36f, GameData.highValue, 3);
        Assert.Equal(0f, scene.camera.transform.position.y);

        // Landing at 1.513 makes the height 1.513 + 3.487 = 5, which moves the camera up to y 1
        // within 40 frames.
        Place(1.513f, b.gameObject);
        GameScene.Frames(40);
        Assert.Equal(1f, scene.camera.transform.position.y, 3);

        GameData.gameMode = GameData.GameMode.ten;
        Assert.Equal(13.44f, GameData.HighToCm(10f), 3);
    }

    [Fact]
    public void FaceSmilesWhenTiltedAndCriesAfterGameOver()
    {
        scene.ui.SelectMode(1);
        Money piece = Place(-2f, Floor);
        Sprite[] faces = Resources.LoadAll<Sprite>("100");

        // A 6 degree tilt shows face 1 and 5 degrees face 0, so the switch lies between them; each
        // check waits one frame.
        piece.transform.localRotation = Quaternion.Euler(0, 0, 6);
        GameScene.Frames(1);
        Assert.Same(faces[1], piece.mySpriteRenderer.sprite);
        piece.transform.localRotation = Quaternion.Euler(0, 0, 5);
        GameScene.Frames(1);
        Assert.Same(faces[0], piece.mySpriteRenderer.sprite);

        Place(-9f, scene.faildZone.gameObject);
        GameScene.Frames(1);
        piece.transform.localRotation = Quaternion.Euler(0, 0, 6);
        GameScene.Frames(1);
        Assert.Same(faces[2], piece.mySpriteRenderer.sprite);
    }

    [Fact]
    public void GameOverCountsPlaySavesRecordsZoomsOutOnce()
    {
        BuildTowerFiveHigh();
        // The piece landing on faildZone ends the game and adds no money, so the saved best stays
        // 10000 and height 5 × 3.36 = 16.8.
        Place(-9f, scene.faildZone.gameObject);
        GameScene.Frames(60);

        var saved = ScriptableObject.CreateInstance<PlayerData>();
        JsonUtility.FromJsonOverwrite(PlayerPrefs.GetString("PlayerData"), saved);
        Assert.Equal(1, saved.playTimes);
        Assert.Equal(10000f, saved.highest100_Val);
        Assert.Equal(5f * 3.36f, saved.highest100_High, 3);
        Assert.Equal(6f, scene.camera.orthographicSize, 3);
        Assert.True(scene.ui.gameOverPanel.GetComponent<AudioSource>().isPlaying);

        // A second failure in the same round counts no extra play.
        Place(-9f, scene.faildZone.gameObject);
        Assert.Equal(1, GameData.playerData.playTimes);
    }

    [Fact]
    public void ZoomTogglesInAndOut()
    {
        BuildTowerFiveHigh();

        // From the height-5 tower the first toggle settles at size 5 and the second at 6, each
        // after 60 frames.
        scene.gc.ChangeCameraSizeAndPosition();
        GameScene.Frames(60);
        Assert.Equal(5f, scene.camera.orthographicSize, 3);
        scene.gc.ChangeCameraSizeAndPosition();
        GameScene.Frames(60);
        Assert.Equal(6f, scene.camera.orthographicSize, 3);
    }

    [Fact]
    public void RestartClearsRoundAndNextGameOverPlaysEndAgain()
    {
        BuildTowerFiveHigh();
        Place(-9f, scene.faildZone.gameObject);
        GameScene.Frames(60);
        // Friction and bounciness are changed so the check below shows Restart restores 0.12 and
        // 0.25.
        scene.gc.SetFriction(0.5f);
        scene.gc.SetBounciness(0.9f);

        scene.ui.Restart();
        GameScene.Frames(1);

        Assert.False(scene.ui.gameOverPanel.activeSelf);
        Assert.Empty(scene.gc.moneyList);
        Assert.Equal(0, scene.gc.moneyTrans.childCount);
        Assert.Equal(2, scene.gc.mainTrans.childCount);
        Assert.Equal(0.12f, scene.gc.moneyPM2D.friction);
        Assert.Equal(0.25f, scene.gc.moneyPM2D.bounciness);
        Assert.Equal(0f, GameData.moneyValue);
        Assert.Equal(0f, GameData.highPosYValue);
        Assert.Equal(0f, scene.camera.transform.position.y);
        Assert.Equal(5f, scene.camera.orthographicSize);

        scene.ui.SelectMode(1);
        Place(-9f, scene.faildZone.gameObject);
        Assert.True(scene.ui.gameOverPanel.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void SoundPlaysThenGoesAfterClipLengthAndNotWhenOff()
    {
        // The sound lives as a child of audioManager and is removed between frame 25 and frame 35.
        scene.audioManager.PlayGameStart();
        AudioTool sound = scene.audioManager.transform.GetChild(0).GetComponent<AudioTool>();

        Assert.Equal("gamestart", sound.audioSource.clip.name);
        Assert.True(sound.audioSource.isPlaying);
        GameScene.Frames(25);
        Assert.Equal(1, scene.audioManager.transform.childCount);
        GameScene.Frames(10);
        Assert.Equal(0, scene.audioManager.transform.childCount);

        GameData.playerData.isSoundOn = false;
        scene.audioManager.PlayButton();
        Assert.Equal(0, scene.audioManager.transform.childCount);
    }

    [Fact]
    public void PauseAndQuitSaveAndNextStartLoads()
    {
        GameData.playerData.playTimes = 7;
        // Pause with false saves nothing, so GetString still gives ""; only true saves.
        scene.gameData.gameObject.SendMessage("OnApplicationPause", false);
        Assert.Equal("", PlayerPrefs.GetString("PlayerData"));
        scene.gameData.gameObject.SendMessage("OnApplicationPause", true);
        Assert.Contains("\"playTimes\":7", PlayerPrefs.GetString("PlayerData"));

        GameData.playerData.playTimes = 8;
        scene.gameData.gameObject.SendMessage("OnApplicationQuit");
        scene = new GameScene();
        Assert.Equal(8, GameData.playerData.playTimes);
    }

    [Fact]
    public void ShareSendsModeBestsOnceInTheSystemLanguage()
    {
        const string url = "https://play.google.com/store/apps/details?id=com.ElbeRio.TWD101";
        // The started intent carries the send intent under android.intent.extra.INTENT, whose
        // android.intent.extra.TEXT is the message.
        string SharedText()
        {
            var intent = (AndroidJavaObject)AndroidJavaObject.started[0].extras["android.intent.extra.INTENT"];
            return (string)intent.extras["android.intent.extra.TEXT"];
        }

        AndroidJavaObject.started.Clear();
        scene.ui.SelectMode(1);
        GameData.playerData.highest100_Val = 20000f;
        GameData.playerData.highest100_High = 12.5f;
        // Two calls in one frame start nothing until the next frame, and then only one intent.
        scene.nativeShare.Share();
        scene.nativeShare.Share();
        Assert.Empty(AndroidJavaObject.started);
        GameScene.Frames(1);
        Assert.Single(AndroidJavaObject.started);
        Assert.Equal("I spend 20000 dollars, piled up 12.50 cm 100-dollar Tower. Download TWD101, play together!\n" + url, SharedText());

        AndroidJavaObject.started.Clear();
        // The bests are saved first so the new zh-CN scene loads them and formats the same
        // numbers.
        CultureInfo.CurrentUICulture = new CultureInfo("zh-CN");
        PlayerPrefs.SetString("PlayerData", JsonUtility.ToJson(GameData.playerData));
        scene = new GameScene();
        scene.nativeShare.Share();
        GameScene.Frames(1);
        Assert.Equal("我花了20000元疊出12.50cm的百元高塔！快下載【台幣101】一起來銅臭吧！\n" + url, SharedText());
    }

    [Fact]
    public void LeaderboardsSignInReportModeBestAndOpen()
    {
        scene.ui.SelectMode(1);
        GameData.playerData.highest100_Val = 30000.7f;
        GameData.playerData.highest100_High = 10f;
        PlayGamesPlatform platform = PlayGamesPlatform.Instance;
        // The first Show call signs in at once, but reporting and opening wait one frame.
        Assert.False(platform.IsAuthenticated());

        scene.playGames.ShowMoneyLeaderboardUI();
        Assert.True(platform.IsAuthenticated());
        Assert.Empty(platform.shown);
        GameScene.Frames(1);
        // 30000.7 is reported without its fraction, as 30000.
        Assert.Equal(30000L, platform.scores["LEADERBOARD_ID_MONEY_100"]);
        Assert.Equal(new[] { "LEADERBOARD_ID_MONEY_100" }, platform.shown);

        scene.playGames.ShowHighLeaderboardUI();
        GameScene.Frames(1);
        // The height score is the best height times 3.36 times 100, cast to long, so 10 gives
        // about 3360.
        Assert.Equal((long)(10f * 3.36f * 100), platform.scores["LEADERBOARD_ID_HIGH_100"]);

        platform.shown.Clear();
        scene.playGames.ShowAllLeaderboardUI();
        GameScene.Frames(1);
        Assert.Equal(new[] { "LEADERBOARD_ID_MONEY_100", "LEADERBOARD_ID_HIGH_100" }, platform.shown);
    }

    [Fact]
    public void BannerLoadsAtBottomAndHidesAndShows()
    {
        Assert.Equal(AdPosition.Bottom, AdMob.bannerView.position);
        Assert.True(AdMob.bannerView.isShowing);
        AdMob.HideAd();
        Assert.False(AdMob.bannerView.isShowing);
        AdMob.ShowAd();
        Assert.True(AdMob.bannerView.isShowing);
    }
}
