using UnityEngine;

/// <summary>
/// Root of the "Panel" and "Panel_en" UI prefabs: the mode buttons, game over and restart.
/// </summary>
public class UIManager : MonoBehaviour
{
    public GameObject gameOverPanel;

    private GameController gc;

    void Start()
    {
        gc = FindObjectOfType<GameController>();
    }

    public void SelectMode(int mode)
    {
        // 0, 1, 2 follow GameData.GameMode: ten, hundred, thousand.
        GameData.gameMode = (GameData.GameMode)mode;

        switch (GameData.gameMode)
        {
            case GameData.GameMode.ten:
                GameData.floorHigh = GameData.floorHigh_10;
                gc.CreateFloor("floor_10");
                break;
            case GameData.GameMode.hundred:
                GameData.floorHigh = GameData.floorHigh_100;
                gc.CreateFloor("floor_100");
                break;
            case GameData.GameMode.thousand:
                GameData.floorHigh = GameData.floorHigh_1000;
                gc.CreateFloor("floor_1000");
                break;
        }
    }

    public void GameOver()
    {
        gc.GameOver();
        // The panel's PlayEndAudio plays the end sound on enable.
        gameOverPanel.SetActive(true);
    }

    public void Restart()
    {
        gameOverPanel.SetActive(false);
        gc.ResetGame();
    }
}
