using UnityEngine;

/// <summary>
/// Umeng AndroidLifeCycleCallBack.cs, used to avoid modifying the Android UnityPlayer.java
/// </summary>
public class UmengAndroidLifeCycleCallBack : MonoBehaviour
{
    /// <summary>
    /// Kept across scene loads so pause, resume and quit keep reaching Umeng after a scene change.
    /// </summary>
    void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
    }

    /// <summary>
    /// Unity passes true when the app goes to the background and false when it returns.
    /// </summary>
    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            Umeng.Analytics.onPause();
        }
        else
        {
            Umeng.Analytics.onResume();
        }
    }

    void OnApplicationQuit()
    {
        Umeng.Analytics.onKillProcess();
    }

}
