/*
 * Wraps Umeng analytics calls for level progress, page views, player level and custom events
 * behind a singleton. Start initializes analytics outside the editor. The level methods log to the
 * console in the Windows or macOS editor instead of calling the SDK, while the page and
 * player-level methods return silently there.
 */
using UnityEngine;
using System.Collections.Generic;

public class UmengSDK : Singleton<UmengSDK> {

    // Use this for initialization
    void Start()
    {
        // Only the Windows and macOS editors are matched; every other editor or player goes on to
        // initialize the SDK.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return;
        }
        // Both the app key and the channel id are passed as null here.
        Umeng.Analytics.StartWithAppKeyAndChannelId(null, null);
        
    }

    #region 自建关卡
    /// <summary>
    /// 开始关卡
    /// </summary>
    public void StartLevel(string levelId)
    {
        // Inside the editor the level id is only logged, which lets level flow be checked without
        // the SDK.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            Debug.Log("start level :" + levelId);
            return;
        }
        Umeng.GA.StartLevel(levelId);
    }

    /// <summary>
    /// 完成关卡
    /// </summary>
    public void FinishLevel(string levelId)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            Debug.Log("finish level :" + levelId);
            return;
        }
        Umeng.GA.FinishLevel(levelId);
    }

    /// <summary>
    /// 关卡失败
    /// </summary>
    public void FailLevel(string levelId)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            Debug.Log("fail level :" + levelId);
            return;
        }
        Umeng.GA.FailLevel(levelId);
    }
    #endregion

    #region 自建页面
    /// <summary>
    /// 页面打开
    /// </summary>
    public void PageBegin(string page)
    {
        // The page calls return without logging in the editor, unlike the level methods above.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return;
        }
        Umeng.Analytics.PageBegin(page);
    }

    /// <summary>
    /// 页面关闭
    /// </summary>
    public void PageEnd(string page)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return;
        }
        Umeng.Analytics.PageEnd(page);
    }
    #endregion

    #region 自建玩家等级
    /// <summary>
    /// Sends the player's level to the SDK, with the same silent editor early return as the page
    /// methods.
    /// </summary>
    public void PlayerLevel(int level)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return;
        }
        Umeng.GA.SetUserLevel(level);
    }
    #endregion

    #region 自定义事件

    /// <summary>
    /// 事件回调
    /// </summary>
    public void Event(string eventId)
    {
        // The event overloads have no editor check, so they call the SDK even in the editor, where
        // Start skipped initialization.
        Umeng.Analytics.Event(eventId);
    }

    /// <summary>
    /// 支持参数版本
    /// </summary>
    public void Event(string eventId, string label)
    {
        Umeng.Analytics.Event(eventId, label);
    }

    /// <summary>
    /// 支持附加属性版本
    /// </summary>
    public void Event(string eventId, System.Collections.Generic.Dictionary<string, string> attributes)
    {
        // The attribute dictionary goes to the SDK unchanged alongside the event id.
        Umeng.Analytics.Event(eventId, attributes);
    }
    #endregion
}
