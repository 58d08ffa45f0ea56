/*
 * Fits an orthographic camera to the screen and follows the stack upward. Awake sizes the view
 * from the aspect ratio, and ResetCamera returns the camera to the origin. Once
 * GameData.highPosYValue reaches 4 units, CheckAndMoveCamera tweens the camera up by each gain in
 * height. While not zoomed in, the view size grows with the camera's Y so that the whole stack
 * stays in view. ChangeCameraSizeAndPosition toggles GameData.zoomIn and tweens between that wide
 * size and the base size. Each new tween cancels any tween already running on this object.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour
{
    public Camera mainCamera;

    private float nowHigh;
    private float nowCameraPosY;
    private float myOrthographicSize;
    private const float baseWidth = 720f;
    private const float baseHeight = 1280f;
    private const float baseOrthographicSize = 5f;
    private const float moveCameraIfHigherThisNum = 4;

    private void Awake()
    {
        //依手機解析度自動調整相機攝影範圍
        var orthographicSize = (float)Screen.height / Screen.width * baseWidth / baseHeight * baseOrthographicSize;
        // For a 1080x2340 screen, 2340/1080 × 720/1280 × 5 ≈ 6.09. A 16:9 screen gives exactly 5,
        // and screens wider than 16:9 would fall below 5, so they are clamped to 5.
        myOrthographicSize = Mathf.Max(orthographicSize, baseOrthographicSize);

        mainCamera.orthographicSize = myOrthographicSize;
    }

    public void ResetCamera()
    {
        nowCameraPosY = 0;
        mainCamera.orthographicSize = myOrthographicSize;
        mainCamera.transform.position = new Vector3(0, 0, 0);

        // nowHigh starts at the threshold, so the first move rises only by the height above 4. For
        // example, a highest point of 5.5 moves the camera to Y 1.5.
        nowHigh = moveCameraIfHigherThisNum;
    }

    public void CheckAndMoveCamera()
    {
        if (GameData.highPosYValue >= moveCameraIfHigherThisNum)
            MoveCameraPos();
    }

    public void MoveCameraPos()
    {
        // Adds only the gain since the last move, so after the first crossing the camera Y stays
        // equal to highPosYValue minus 4.
        nowCameraPosY += GameData.highPosYValue - nowHigh;
        nowHigh = GameData.highPosYValue;

        LeanTween.cancel(this.gameObject);
        LeanTween.value(this.gameObject, CameraMoveUpdate, mainCamera.transform.position.y, nowCameraPosY, 0.6f).setEase(LeanTweenType.easeOutExpo);
    }

    private void CameraMoveUpdate(float val, float ratio)
    {
        mainCamera.transform.position = new Vector3(0f, val, 0f);

        // On the final frame the tween snaps to the exact target, so easing leaves no leftover
        // offset.
        if (ratio == 1)
            mainCamera.transform.position = new Vector3(0f, nowCameraPosY, 0f);

        // When zoomed out, the size grows one for one with the camera Y. For example, base 5 at Y
        // 1.5 gives 6.5, so the bottom edge of the view stays at -myOrthographicSize.
        if (!GameData.zoomIn)
            mainCamera.orthographicSize = myOrthographicSize + mainCamera.transform.position.y;
    }

    public void ChangeCameraSizeAndPosition()
    {
        if (GameData.zoomIn)
        {
            GameData.zoomIn = false;
            LeanTween.cancel(this.gameObject);
            LeanTween.value(this.gameObject, CameraZoomOutUpdate, mainCamera.orthographicSize, myOrthographicSize + mainCamera.transform.position.y, 0.8f).setEase(LeanTweenType.easeOutExpo);
        }
        else
        {
            GameData.zoomIn = true;
            LeanTween.cancel(this.gameObject);
            LeanTween.value(this.gameObject, CameraZoomInUpdate, mainCamera.orthographicSize, myOrthographicSize, 0.8f).setEase(LeanTweenType.easeOutExpo);
        }
    }

    private void CameraZoomOutUpdate(float val, float ratio)
    {
        // Snaps to the target on the final frame, and reads the camera Y at that moment.
        if (ratio == 1)
            val = myOrthographicSize + mainCamera.transform.position.y;

        mainCamera.orthographicSize = val;
    }

    private void CameraZoomInUpdate(float val, float ratio)
    {
        if (ratio == 1)
            val = myOrthographicSize;

        mainCamera.orthographicSize = val;
    }
}
