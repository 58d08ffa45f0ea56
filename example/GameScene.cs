using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of Unity's scene: registers the assets, builds the scene objects, wires the fields
/// a scene would set, wakes them in scene order, and plays the player's touches and the contacts.
/// </summary>
public class GameScene
{
    public Camera camera;
    public CanvasScaler canvas;
    public GameController gc;
    public FaildZone faildZone;
    public AudioManager audioManager;
    public GameData gameData;
    public NativeShare nativeShare;
    public PlayGames playGames;

    public GameScene(int width = 1080, int height = 1920)
    {
        // Must come before every new GameObject, since each one joins PlayerLoop.roots when it is
        // constructed.
        PlayerLoop.Reset();
        Screen.width = width;
        Screen.height = height;
        AddAssets();

        camera = Add<Camera>("Main Camera");
        // Camera.main finds only a live camera with this tag; without the tag it gives null.
        camera.gameObject.tag = "MainCamera";
        CameraZoom cameraZoom = Add<CameraZoom>("CameraZoom");
        cameraZoom.mainCamera = camera;
        canvas = Add<CanvasScaler>("Canvas");
        canvas.gameObject.AddComponent<ScreenScaler>();

        gc = Add<GameController>("Main");
        gc.cameraZoom = cameraZoom;
        gc.mainTrans = gc.transform;
        gc.uiTrans = canvas.transform;
        gc.moneyList = new List<Money>();
        gc.moneyPM2D = new PhysicsMaterial2D { friction = GameData.friction, bounciness = GameData.bounciness };
        gc.moneyTrans = new GameObject("Money").transform;
        gc.moneyTrans.SetParent(gc.mainTrans);
        var zone = new GameObject("FaildZone");
        zone.transform.SetParent(gc.mainTrans);
        zone.transform.localPosition = new Vector3(0, -9, 0);
        // Main is still inactive, so this component wakes only when Main is activated, as an
        // active child reached by Main's ForEach.
        faildZone = zone.AddComponent<FaildZone>();

        audioManager = Add<AudioManager>("AudioManager");
        gameData = Add<GameData>("GameData");
        nativeShare = Add<NativeShare>("NativeShare");
        playGames = Add<PlayGames>("PlayGames");
        // Each SetActive(true) sends Awake and OnEnable to that object's components and its active
        // children before the next entry, so this array sets the wake order. AdMob and Firebase
        // are created here and kept nowhere else.
        Component[] scene = { camera, cameraZoom, canvas, gc, audioManager, gameData, nativeShare, playGames, Add<AdMob>("AdMob"), Add<Firebase>("Firebase") };
        foreach (Component component in scene)
            component.gameObject.SetActive(true);

        PlayerLoop.Frame();
    }

    /// <summary>
    /// GetChild(0) throws ArgumentOutOfRangeException until something parents a panel under the
    /// canvas.
    /// </summary>
    public UIManager ui => canvas.transform.GetChild(0).GetComponent<UIManager>();

    /// <summary>
    /// The player touches the screen at (x, y) pixels: the game places a piece there.
    /// </summary>
    public Money Touch(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        gc.CreateMoney();
        // The new piece is taken as the last entry of moneyList.
        Money piece = gc.moneyList[gc.moneyList.Count - 1];
        PlayerLoop.Frame();
        return piece;
    }

    public void Drag(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        PlayerLoop.Frame();
    }

    public void Release()
    {
        // PlayerLoop.Frame clears mouseUp at its end, so only this frame's Updates see the
        // release.
        Input.mouseUp = true;
        PlayerLoop.Frame();
    }

    /// <summary>
    /// The physics' part: the piece comes to rest at height y on another object, and both get the
    /// contact.
    /// </summary>
    public void Land(Money piece, float y, GameObject other)
    {
        piece.transform.localPosition = new Vector3(piece.transform.localPosition.x, y, 1);
        // Each side gets OnCollisionEnter2D with the other object; no frame runs here, so the
        // caller steps frames afterwards.
        piece.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(other));
        other.SendMessage("OnCollisionEnter2D", new Collision2D(piece.gameObject));
    }

    /// <summary>
    /// Each frame counts as Time.deltaTime, 1/60 s, so 60 frames advance tweens by one second.
    /// </summary>
    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            PlayerLoop.Frame();
    }

    /// <summary>
    /// Created inactive so that AddComponent does not wake the component; the object still stays
    /// among the scene roots.
    /// </summary>
    private static T Add<T>(string name) where T : Component, new()
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject.AddComponent<T>();
    }

    /// <summary>
    /// Resources.Add takes the object out of the scene roots, so components added to a prefab
    /// afterwards never wake.
    /// </summary>
    private static GameObject Prefab(string path)
    {
        var prefab = new GameObject(path);
        Resources.Add(path, prefab);
        return prefab;
    }

    private static void AddAssets()
    {
        GameObject audioObj = Prefab("AudioObj");
        audioObj.AddComponent<AudioTool>().audioSource = audioObj.AddComponent<AudioSource>();
        foreach (string clip in new[] { "gamestart", "button", "coin", "money" })
            Resources.Add("Sound/" + clip, new AudioClip { name = clip, length = 0.5f });

        foreach (string mode in new[] { "10", "100", "1000" })
        {
            Sprite[] faces = { new Sprite { name = mode + "_happy" }, new Sprite { name = mode + "_smile" }, new Sprite { name = mode + "_crying" } };
            Resources.Add(mode, faces);
            GameObject prefab = Prefab("money_" + mode);
            prefab.tag = "Money";
            Money money = prefab.AddComponent<Money>();
            money.mySpriteRenderer = prefab.AddComponent<SpriteRenderer>();
            money.mySpriteRenderer.sprite = faces[0];
            money.myRigi2D = prefab.AddComponent<Rigidbody2D>();
            money.myRigi2D.bodyType = RigidbodyType2D.Kinematic;
            Prefab("floor_" + mode).tag = "Floor";
        }

        foreach (string panel in new[] { "Panel", "Panel_en" })
        {
            UIManager ui = Prefab(panel).AddComponent<UIManager>();
            ui.gameOverPanel = new GameObject("GameOver");
            ui.gameOverPanel.transform.SetParent(ui.transform);
            ui.gameOverPanel.SetActive(false);
            PlayEndAudio end = ui.gameOverPanel.AddComponent<PlayEndAudio>();
            end.audioSource = ui.gameOverPanel.AddComponent<AudioSource>();
            end.audioSource.clip = new AudioClip { name = "end", length = 2f };
            // Turned off so that the source's own Awake stays silent when the panel is shown.
            end.audioSource.playOnAwake = false;
        }

        Resources.Add("Player Data", ScriptableObject.CreateInstance<PlayerData>());
    }
}
