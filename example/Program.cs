using UnityEngine;

// The start: builds the scene on the engine stand-in and plays one round as the player and the
// physics would. Every figure printed is computed by the game's own code.
var scene = new GameScene();
UIManager ui = scene.ui;
ui.SelectMode(1);
scene.audioManager.PlayGameStart();

GameObject below = scene.gc.mainTrans.GetChild(2).gameObject;
foreach (float y in new[] { -2.2f, -0.6f, 1f })
{
    Money note = scene.Touch(540, 1500);
    scene.Drag(600, 1400);
    scene.Release();
    scene.Land(note, y, below);
    GameScene.Frames(40);
    below = note.gameObject;
    Debug.Log($"Landed: money {GameData.moneyValue}, height {GameData.highValue:0.00} cm, camera at {scene.camera.transform.position}");
}

scene.gc.ChangeCameraSizeAndPosition();
GameScene.Frames(60);
Debug.Log($"Zoomed in: camera size {scene.camera.orthographicSize:0.00}");
scene.gc.ChangeCameraSizeAndPosition();
GameScene.Frames(60);
Debug.Log($"Zoomed out: camera size {scene.camera.orthographicSize:0.00}");

Money falling = scene.Touch(540, 1500);
scene.Release();
scene.Land(falling, -9f, scene.faildZone.gameObject);
GameScene.Frames(60);
PlayerData data = GameData.playerData;
Debug.Log($"Game over: best money {data.highest100_Val}, best height {data.highest100_High:0.00} cm, plays {data.playTimes}, camera size {scene.camera.orthographicSize:0.00}");

scene.nativeShare.Share();
GameScene.Frames(1);
scene.playGames.ShowMoneyLeaderboardUI();
GameScene.Frames(2);
ui.Restart();
GameScene.Frames(1);
Debug.Log($"Restarted: {scene.gc.moneyList.Count} pieces, money {GameData.moneyValue}");
scene.gameData.gameObject.SendMessage("OnApplicationQuit");
