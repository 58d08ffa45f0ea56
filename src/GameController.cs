/*
 * Runs a round of the stacking game. Awake caps the frame rate, resets shared state and the
 * camera, spawns a UI panel chosen by language, and then loads saved player data. CreateMoney
 * spawns a piece for the current mode at the pointer and appends it to moneyList, whose index also
 * serves as the sprite sorting order. Landed pieces report their height to CheckHighestHigh, which
 * updates GameData and lets CameraZoom follow. ResetGame destroys the pieces and the floor,
 * reapplies the physics constants and reruns Init. GameOver counts the play, records any bests and
 * widens the camera.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameController : MonoBehaviour
{
    public CameraZoom cameraZoom;
    public Transform moneyTrans;
    public Transform mainTrans;
    public Transform uiTrans;
    public List<Money> moneyList;
    public PhysicsMaterial2D moneyPM2D;

    private UIManager um;

    void Awake()
    {
        Application.targetFrameRate = 60;

        Init();

        // Any Chinese variant of the system language loads the Panel prefab; every other language
        // loads Panel_en.
        if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
            um = Resources.Load("Panel", typeof(UIManager)) as UIManager;
        else
            um = Resources.Load("Panel_en", typeof(UIManager)) as UIManager;
        
        // um still refers to the loaded prefab, because the spawned copy is not stored.
        Instantiate(um, uiTrans);

        GameData.LoadPlayerData();
    }

    private void Init()
    {
        GameData.ResetGameData();
        cameraZoom.ResetCamera();
    }

    public void ResetGame()
    {
        Resources.UnloadUnusedAssets();
        ClearMoney();
        ClearFloor();
        moneyList.Clear();
        // The material is shared, so this changes every piece at once.
        SetFriction(GameData.friction);
        SetBounciness(GameData.bounciness);
        Init();
    }

    public void CreateMoney()
    {
        string moneyName = string.Empty;

        switch (GameData.gameMode)
        {
            case GameData.GameMode.ten:
                moneyName = "money_10";
                break;
            case GameData.GameMode.hundred:
                moneyName = "money_100";
                break;
            case GameData.GameMode.thousand:
                moneyName = "money_1000";
                break;
        }

        Money money = Resources.Load(moneyName, typeof(Money)) as Money;

        // The position is written on the loaded prefab itself, so the copy spawns at the pointer
        // with z set to 1.
        Vector2 mousePos2D = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Vector3 mousePos = new Vector3(mousePos2D.x, mousePos2D.y, 1);
        money.transform.localPosition = mousePos;

        Money placeMoney = Instantiate(money, moneyTrans);
        moneyList.Add(placeMoney);
        // The new piece gets the last index as its sorting order, so it draws on top. The third
        // piece, for example, gets order 2.
        placeMoney.SetOrderInLayer(moneyList.Count - 1);
    }

    public void CheckHighestHigh(float high)
    {
        // The record is the piece's world Y plus floorHigh. In ten mode, a piece at 1.2 with floor
        // 2.58 gives 3.78, which HighToCm turns into about 5.08 cm.
        if (high + GameData.floorHigh > GameData.highPosYValue)
        {
            GameData.highPosYValue = high + GameData.floorHigh;
            GameData.highValue = GameData.HighToCm(GameData.highPosYValue);
        }

        // The camera check runs even when no new record was set.
        cameraZoom.CheckAndMoveCamera();
    }

    public void GameOver()
    {
        GameData.playerData.playTimes += 1;
        GameData.CheckHighestVal();
        // Setting zoomIn to true first makes the toggle take its zoom-out branch, which flips
        // zoomIn to false and widens the view to show the whole stack.
        GameData.zoomIn = true;
        cameraZoom.ChangeCameraSizeAndPosition();
    }

    public void ChangeCameraSizeAndPosition()
    {
        cameraZoom.ChangeCameraSizeAndPosition();
    }

    private void ClearMoney()
    {
        //Clear money which is in the moneyTrans object
        for (int i = 0; i < moneyTrans.transform.childCount; i++)
        {
            // Destroy takes effect at the end of the frame, so childCount and the child indices
            // stay stable while the loop runs.
            GameObject thisMoney = moneyTrans.transform.GetChild(i).gameObject;
            Destroy(thisMoney);
        }
    }

    public void ClearFloor()
    {
        // The child at index 2 of mainTrans is taken as the floor, so the floor must be the third
        // child there.
        GameObject floor = mainTrans.transform.GetChild(2).gameObject;
        Destroy(floor);
    }

    public void CreateFloor(string floorName)
    {
        GameObject floor = Resources.Load(floorName, typeof(GameObject)) as GameObject;
        Instantiate(floor, mainTrans);
    }

    public void SetFriction(float friction)
    {
        moneyPM2D.friction = friction;
    }

    public void SetBounciness(float bounciness)
    {
        moneyPM2D.bounciness = bounciness;
    }
}
