/*
 * Sets the CanvasScaler match from the aspect ratio. A screen taller than 16:9, such as 1080x2340
 * at about 2.17, matches width (0); any other screen matches height (1).
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

class ScreenScaler : MonoBehaviour
{
    void Awake()
    {
        var canvasScaler = GetComponent<CanvasScaler>();
        var screenRatio = (float)Screen.height / Screen.width;

        if (screenRatio > 16f / 9f) //螢幕比例大於16:9時改用長度自動符合
            canvasScaler.matchWidthOrHeight = 0f;
        else
            canvasScaler.matchWidthOrHeight = 1f;
    }
}
