// Stand-ins for the HYKB distributor's SDKs: the install check (AppCheck), which guards the
// game's exclusive release like a licence check and so always refuses here, and the
// anti-addiction SDK's Unity helpers (HykbSingleFcm).
using System;
using UnityEngine;

namespace AppCheck
{
    public enum Status
    {
        Defualt,
        OtherError
    }

    public static class CheckApkInstall
    {
        /// <summary>
        /// Always refuses: this machine has no HYKB app to vouch for the install.
        /// </summary>
        public static Status checkIsInstall(string gameId)
        {
            ConsoleHost.Print("AppCheck.checkIsInstall(" + gameId + ") = " + Status.OtherError);
            return Status.OtherError;
        }
    }
}

namespace HykbSingleFcm
{
    public static class ToastUtils
    {
        public static void showToast(string message)
        {
            ConsoleHost.Print("Toast: " + message);
        }
    }

    public sealed class HykbContext
    {
        static readonly HykbContext instance = new HykbContext();

        public static HykbContext GetInstance()
        {
            return instance;
        }

        public void RunOnUIThread(Action action)
        {
            action();
        }

        public AndroidJavaObject GetActivity()
        {
            return new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        }
    }
}

namespace ToastPlugin
{
    /// <summary>
    /// Stand-in for the toast plug-in: prints the toast.
    /// </summary>
    public static class ToastHelper
    {
        public static void ShowToast(string text, bool longDuration)
        {
            ConsoleHost.Print("Toast: " + text);
        }
    }
}
