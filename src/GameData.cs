/*
 * Holds the shared static state for a round, along with the saved player records. ResetGameData
 * clears the round's values. AddMoneyNum and HighToCm turn placed pieces and world height into a
 * money total and centimetres for each mode. At game over, CheckHighestVal compares the round
 * against the bests for that mode and saves on each improvement. Player data is a ScriptableObject
 * loaded from Resources and overwritten with JSON from PlayerPrefs. It is written back on pause,
 * on quit and on each new record, but the pause and quit callbacks run only while a GameData
 * component exists in a scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameData : MonoBehaviour
{
    public enum GameMode
    {
        ten,
        hundred,
        thousand
    };

    public static PlayerData playerData;

    /// <summary>
    /// These are per-mode heights that reach GameController.CheckHighestHigh through floorHigh.
    /// ResetGameData leaves floorHigh untouched.
    /// </summary>
    public const float floorHigh_10 = 2.58f;
    public const float floorHigh_100 = 3.487f;
    public const float floorHigh_1000 = 3.337f;
    /// <summary>
    /// The amount each placed piece adds in AddMoneyNum. For example, three pieces in hundred mode
    /// total 30000.
    /// </summary>
    private const float moneyValue_10 = 10f;
    private const float moneyValue_100 = 10000f;
    private const float moneyValue_1000 = 100000f;
    private const float coinHighToCm = 1.344f;
    private const float moneyHighToCm = 3.36f;
    public const float friction = 0.12f;
    public const float bounciness = 0.25f;

    public static GameMode gameMode;
    public static float moneyValue;
    public static float highPosYValue;
    public static float highValue;
    public static float floorHigh;
    public static bool zoomIn;
    public static bool gameOver;

    public static void ResetGameData()
    {
        // gameMode, floorHigh and playerData are left as they are, so the chosen mode survives a
        // reset.
        moneyValue = 0f;
        highPosYValue = 0f;
        highValue = 0f;
        zoomIn = false;
        gameOver = false;
    }

    public static void AddMoneyNum()
    {
        // There is no default case, so a mode matching none of the cases adds nothing.
        switch (gameMode)
        {
            case GameMode.ten:
                moneyValue += moneyValue_10;
                break;
            case GameMode.hundred:
                moneyValue += moneyValue_100;
                break;
            case GameMode.thousand:
                moneyValue += moneyValue_1000;
                break;

        }
    }

    /// <summary>
    /// The result comes from high and gameMode. Example: 10 units gives 13.44 cm in ten
    /// mode and 33.6 cm in the others.
    /// </summary>
    public static float HighToCm(float high)
    {
        if(gameMode == GameMode.ten)
            return high * coinHighToCm;

        return high * moneyHighToCm;
    }

    public static void CheckHighestVal()
    {
        switch (gameMode)
        {
            case GameMode.ten:
                // The comparison is strictly less-than, so an equal score saves nothing. The value
                // record and the height record are checked separately, so a round can save twice.
                if (playerData.highest10_Val < moneyValue)
                {
                    playerData.highest10_Val = moneyValue;
                    SavePlayerData();
                }

                if (playerData.highest10_High < highValue)
                {
                    playerData.highest10_High = highValue;
                    SavePlayerData();
                }
                break;
            case GameMode.hundred:
                if (playerData.highest100_Val < moneyValue)
                {
                    playerData.highest100_Val = moneyValue;
                    SavePlayerData();
                }

                if (playerData.highest100_High < highValue)
                {
                    playerData.highest100_High = highValue;
                    SavePlayerData();
                }
                break;
            case GameMode.thousand:
                if (playerData.highest1000_Val < moneyValue)
                {
                    playerData.highest1000_Val = moneyValue;
                    SavePlayerData();
                }

                if (playerData.highest1000_High < highValue)
                {
                    playerData.highest1000_High = highValue;
                    SavePlayerData();
                }
                break;
        }
    }

    public static void LoadPlayerData()
    {
        // FromJsonOverwrite writes the saved fields into this loaded asset. Fields missing from
        // the JSON keep the asset's values.
        playerData = Resources.Load("Player Data", typeof(PlayerData)) as PlayerData;

        var jsonStr = PlayerPrefs.GetString("PlayerData");

        // GetString returns an empty string when the key is absent, so on first run the asset's
        // defaults stay in place.
        if (jsonStr.Length != 0)
            JsonUtility.FromJsonOverwrite(jsonStr, playerData);
    }

    public static void SavePlayerData()
    {
        string json = JsonUtility.ToJson(playerData);
        PlayerPrefs.SetString("PlayerData", json);
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // pauseStatus is true when the application is being paused, and only then is the data
        // saved.
        if (pauseStatus)
            SavePlayerData();
    }

    void OnApplicationQuit()
    {
        SavePlayerData(); 
    }
}
