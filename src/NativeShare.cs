/*
 * Shares the player's best result for the current mode through the Android share sheet. Start
 * picks Chinese or English text fragments according to the system language. Share starts the
 * ShareMessage coroutine unless isProcessing shows one is already running. The coroutine waits for
 * the end of the frame and then, outside the editor, builds an ACTION_SEND plain-text intent
 * through AndroidJavaObject calls. It wraps that intent in a chooser titled with mySubject and
 * starts it from Unity's current activity. In the editor it only sets and clears the flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NativeShare : MonoBehaviour
{
    private string mySubject;
    private string[] shareMessage;//0, 1  2  3
    private string[] shareUnit;//0 1 2
    private string myUrl = "https://play.google.com/store/apps/details?id=com.ElbeRio.TWD101";
    private bool isProcessing;

    private void Start()
    {
        if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            mySubject = "分享成績給朋友！";
            shareMessage = new string[] { "我花了", "元疊出", "cm的", "高塔！快下載【台幣101】一起來銅臭吧！\n" };
            shareUnit = new string[] { "十元", "百元", "千元" };
        }
        else
        {
            mySubject = "Share with friends！";
            shareMessage = new string[] { "I spend ", " dollars, piled up ", " cm ", " Tower. Download TWD101, play together!\n" };
            shareUnit = new string[] { "10-dollar", "100-dollar", "1000-dollar" };
        }
    }

    public void Share()
    {
        if(isProcessing == false)
            StartCoroutine(ShareMessage());
    }

    public IEnumerator ShareMessage()
    {
        // The flag is set before the yield, so a second Share during the waiting frame is ignored.
        isProcessing = true;
        yield return new WaitForEndOfFrame();

        if (!Application.isEditor)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            // The Intent setters return the Intent itself, so they are called with an
            // AndroidJavaObject return type.
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            intentObject.Call<AndroidJavaObject>("setType", "text/plain");
            // The subject extra is the literal text SUBJECT; mySubject is used only as the chooser
            // title.
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "SUBJECT");

            switch (GameData.gameMode)
            {
                case GameData.GameMode.ten:
                    intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareMessage[0] + GameData.playerData.highest10_Val + shareMessage[1] + GameData.playerData.highest10_High.ToString("0.00") + shareMessage[2] + shareUnit[0] + shareMessage[3] + myUrl);
                    break;
                case GameData.GameMode.hundred:
                    intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareMessage[0] + GameData.playerData.highest100_Val + shareMessage[1] + GameData.playerData.highest100_High.ToString("0.00") + shareMessage[2] + shareUnit[1] + shareMessage[3] + myUrl);
                    break;
                case GameData.GameMode.thousand:
                    intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareMessage[0] + GameData.playerData.highest1000_Val + shareMessage[1] + GameData.playerData.highest1000_High.ToString("0.00") + shareMessage[2] + shareUnit[2] + shareMessage[3] + myUrl);
                    break;
            }

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, mySubject);
            currentActivity.Call("startActivity", chooser);
        }

        // The flag clears right after the chooser is started, not when sharing finishes.
        isProcessing = false;
    }
}
