/*
 * Captures a screenshot when the object awakes and shares it on Android. The image, text and link
 * go into an ACTION_SEND intent, which is shown through a system chooser.
 */
using System;
using UnityEngine;

public class NativeShare : Singleton<NativeShare>
{
    private string ScreenshotName = "新年祝福.png";
    public void ShareScreenshotWithText(string text)
    {
        Share(text, ScreenShotPath(), string.Format("https://itunes.apple.com/app/id{0}", ""),"");
        
    }

    public string ScreenShotPath()
    {
        return Application.persistentDataPath + "/" + ScreenshotName;
    }

    void Awake()
    {
        // With a bare file name on mobile, CaptureScreenshot writes under persistentDataPath,
        // which is where ScreenShotPath looks. The file is written only after the frame renders,
        // so sharing in the same frame may pick up an older image.
        ScreenCapture.CaptureScreenshot(ScreenshotName);
        DontDestroyOnLoad(this);
    }

    public void Share(string shareText, string imagePath, string url, string subject = "")
    {
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + imagePath);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
        intentObject.Call<AndroidJavaObject>("setType", "image/png");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareText + " " + url);

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        // The chooser title is subject, which ShareScreenshotWithText leaves empty.
        AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, subject);
        currentActivity.Call("startActivity", chooser);
    }

    public void ScreenShot()
    {
        ScreenCapture.CaptureScreenshot(ScreenshotName);
    }
}
