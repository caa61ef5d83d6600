/*
 * Exercises the distributor checks, the activation-key request, the update panel, ads, analytics,
 * sharing and the anti-addiction setup. Outgoing Android and SDK calls appear in
 * ConsoleHost.Output as text, so most checks match an exact printed call. The key test runs a
 * local KeyServer and points web requests at it through UNITY_WEB_REQUEST_BASE, which it clears
 * again in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

/// <summary>
/// The distributor's checks and key server, ads, analytics, share and the Android calls, on their
/// stand-ins.
/// </summary>
public class ServiceTests
{
    [Fact]
    public void WithANetworkTheInstallCheckRefusesAndItsPanelSendsThePlayerToHYKB()
    {
        Game.Start(EChannelType.None, network: true);
        ConsoleHost.Wait(3.5f);
        // With a network on the None channel the install check fails with OtherError and a tip
        // blocks the level button. OK then opens the game through the Android OpenOnHYKB call and
        // quits.
        Assert.True(Game.Printed("AppCheck.checkIsInstall(115817) = OtherError"));
        Assert.Equal("该游戏仅授权好游快爆APP独家发布，请前往好游快爆下载安装正版游戏", Game.Text("tipText"));
        Assert.False(ConsoleHost.Click("levelButton"));
        Assert.True(ConsoleHost.Click("okBtn"));
        Assert.True(Game.Printed("Android com.example.quiz.App.OpenOnHYKB(115817)"));
        Assert.True(ConsoleHost.HasQuit);

        HYKBManager hykb = Singleton<HYKBManager>.Instance;
        // The id, page and forum lookups give an empty string for a game without an entry.
        Assert.Equal("119818", hykb.GetHYKBGameId(EGameType.Wonderful));
        Assert.Equal("", hykb.GetHYKBGameId(EGameType.BalloonHero));
        Assert.Equal("https://m.3839.com/a/117848.htm", hykb.GetHYKBGameUrl(EGameType.SuperHero));
        Assert.Equal("", hykb.GetHYKBGameUrl(EGameType.Tempo));
        Assert.Equal("https://bbs.3839.com/forum-14065.htm", hykb.GetHYKBForumUrl(EGameType.Wonderful));
        Assert.Equal("", hykb.GetHYKBForumUrl(EGameType.Tempo));
    }

    [Fact]
    public void ActivationKeyIsRefusedByTheKeyServerAndTheToastSaysWhy()
    {
        // Binding to port 0 lets the system choose a free port, which is read and released for
        // KeyServer.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        HttpListener server = KeyServer.Start(port);
        try
        {
            Environment.SetEnvironmentVariable("UNITY_WEB_REQUEST_BASE", "http://127.0.0.1:" + port);
            Game.Start(EChannelType.None);
            ConsoleHost.Wait(3.5f);
            bool succeeded = false;
            // A key with surrounding spaces still posts to the codes endpoint. The refusal shows
            // as a toast, and the success callback never runs.
            Singleton<HYKBManager>.Instance.UseActivityKey(" ABC123 ", true, () => succeeded = true);
            ConsoleHost.Step();
            Assert.True(Game.Printed("POST http://127.0.0.1:" + port + "/hykb/admincdkey/codesapi.php"));
            Assert.True(Game.Printed("Toast: 礼包码不存在"));
            Assert.False(succeeded);
            // The device file written on first start begins with utid:. After a keepData restart,
            // the value after that five-character prefix is logged as android_id, so the id
            // persists in the data folder.
            string device = File.ReadAllText(Path.Combine(Game.DataPath, "hkeygame", "selvilin.txt"));
            Assert.StartsWith("utid:", device);
            Game.Start(EChannelType.None, keepData: true);
            ConsoleHost.Wait(3.5f);
            Debug.unityLogger.logEnabled = true;
            Singleton<HYKBManager>.Instance.UseActivityKey("ABC123", true, null);
            ConsoleHost.Step();
            Assert.True(Game.Printed("android_id : " + device.Substring(5)));
            // Once the server is closed, the request fails and a retry toast appears.
            server.Close();
            Singleton<HYKBManager>.Instance.UseActivityKey("ABC123", true, null);
            ConsoleHost.Step();
            Assert.True(Game.Printed("Toast: 服务器开小差了，请重试！"));
        }
        finally
        {
            Environment.SetEnvironmentVariable("UNITY_WEB_REQUEST_BASE", null);
            server.Close();
        }
    }

    [Fact]
    public void UpdatePanelHidesCancelOnAForcedUpdateAndRunsItsCallbacks()
    {
        Game.Start(EChannelType.None, network: true);
        ConsoleHost.Wait(3.5f);
        HYKBManager hykb = Singleton<HYKBManager>.Instance;
        // The install-check panel shown with a network also has an okBtn, so it is switched off
        // first.
        hykb.kbJudgePanel.gameObject.SetActive(false);
        List<string> pressed = new List<string>();
        CheckUpdateData forced = new CheckUpdateData { result = new CheckUpdateResultData { force_update = "1", tiptxt = "" } };
        // force_update "1" hides cancel and shows a default message for an empty tiptxt. "2" shows
        // tiptxt and lets cancel run its callback, giving the order ok then cancel2.
        hykb.kbUpdatePanel.Show(forced, () => pressed.Add("ok"), () => pressed.Add("cancel"));
        Assert.Equal("新版本内容已更新，请前往官方授权渠道好游快爆App下载更新！", Game.Text("tipText"));
        Assert.False(ConsoleHost.Click("cancelBtn"));
        ConsoleHost.Click("okBtn");

        CheckUpdateData optional = new CheckUpdateData { result = new CheckUpdateResultData { force_update = "2", tiptxt = "1.0.2" } };
        hykb.kbUpdatePanel.Show(optional, () => pressed.Add("ok2"), () => pressed.Add("cancel2"));
        Assert.Equal("1.0.2", Game.Text("tipText"));
        ConsoleHost.Click("cancelBtn");
        Assert.Equal(new[] { "ok", "cancel2" }, pressed);
    }

    [Fact]
    public void InterstitialLoadsWhenALevelStartsAndShowsOnTheThirdResultThenEverySecond()
    {
        Game.Start();
        Game.StartLevel(0);
        // The interstitial is ready once a level starts. Two wrong answers per round reach the
        // failure screen, and of six results the ad shows on the third and fifth.
        Assert.True(Singleton<GdtSDK>.Instance.IsInterAdReady());
        List<int> shownAt = new List<int>();
        for (int result = 1; result <= 6; result++)
        {
            int before = ConsoleHost.Output.Count(l => l == "GDT interstitial ad GDT_INTERSTITIAL_POS_ID shown");
            Game.Answer(false);
            ConsoleHost.Wait(1.3f);
            Game.Answer(false);
            ConsoleHost.Wait(1);
            Assert.Equal("挑战失败", Game.Text("resultText"));
            if (ConsoleHost.Output.Count(l => l == "GDT interstitial ad GDT_INTERSTITIAL_POS_ID shown") > before)
            {
                shownAt.Add(result);
            }
            ConsoleHost.Click("replayBtn");
        }
        Assert.Equal(new[] { 3, 5 }, shownAt);
    }

    [Fact]
    public void RewardVideoRewardsOnceLoadedAndBannerShowsAndHides()
    {
        Game.Start();
        SDKManager sdk = Singleton<SDKManager>.Instance;
        // Gad then Admob in the queue is not ready. With Gad alone, the first show toasts and
        // rewards nothing yet leaves the video ready, so the second show rewards once.
        sdk.rewardVideoQueue = new List<EADType> { EADType.Gad, EADType.Admob };
        Assert.False(sdk.IsRewardVideoReady());
        sdk.rewardVideoQueue = new List<EADType> { EADType.Gad };
        int rewards = 0;
        sdk.ShowRewardVideo(() => rewards++);
        Assert.True(Game.Printed("Toast: 广告还没准备好(G)"));
        Assert.Equal(0, rewards);
        Assert.True(sdk.IsRewardVideoReady());
        sdk.ShowRewardVideo(() => rewards++);
        Assert.Equal(1, rewards);
        Assert.True(Game.Printed("GDT reward video GDT_REWARD_VIDEO_POS_ID shown"));

        sdk.ShowBanner();
        Assert.True(Game.Printed("GDT banner GDT_BANNER_POS_ID 375x60 shown"));
        sdk.HideBanner();
        Assert.True(Game.Printed("GDT banner GDT_BANNER_POS_ID closed"));
    }

    [Fact]
    public void AnalyticsCallsAndTheHostsPauseResumeAndQuitReachUmeng()
    {
        Game.Start();
        // Startup passes an empty app key and channel. Later calls print one line each in order,
        // and the host's pause, resume and quit reach onPause, onResume and onKillProcess.
        Assert.True(Game.Printed("Umeng StartWithAppKeyAndChannelId(, )"));
        UmengSDK umeng = Singleton<UmengSDK>.Instance;
        umeng.StartLevel("1");
        umeng.FinishLevel("1");
        umeng.FailLevel("2");
        umeng.PageBegin("MainUI");
        umeng.PageEnd("MainUI");
        umeng.PlayerLevel(3);
        umeng.Event("share");
        umeng.Event("share", "wechat");
        umeng.Event("share", new Dictionary<string, string> { { "to", "qq" } });
        ConsoleHost.Pause();
        ConsoleHost.Resume();
        ConsoleHost.Quit();
        Assert.Equal(new[]
        {
            "Umeng StartLevel(1)", "Umeng FinishLevel(1)", "Umeng FailLevel(2)", "Umeng PageBegin(MainUI)", "Umeng PageEnd(MainUI)",
            "Umeng SetUserLevel(3)", "Umeng Event(share)", "Umeng Event(share, wechat)", "Umeng Event(share, to=qq)",
            "Umeng onPause()", "Umeng onResume()", "Umeng onKillProcess()"
        }, ConsoleHost.Output.Where(l => l.StartsWith("Umeng") && !l.Contains("StartWith")));
    }

    [Fact]
    public void ShareHandsItsTextToAndroidAndTheScreenshotIsSavedOnWaking()
    {
        Game.Start();
        NativeShare share = Singleton<NativeShare>.Instance;
        // A screenshot exists right after start. Plain text goes through the Share call, while
        // ShareScreenshotWithText builds a file Uri and an intent carrying the text plus the store
        // address, then starts a chooser.
        Assert.True(File.Exists(share.ScreenShotPath()));
        Singleton<Main>.Instance.AndroidNativeShare("Come and play");
        Assert.True(Game.Printed("Android com.example.quiz.App.Share(Come and play)"));
        share.ShareScreenshotWithText("Happy new year");
        Assert.True(Game.Printed("Android android.net.Uri.parse(file://" + share.ScreenShotPath() + ")"));
        Assert.True(Game.Printed("Android android.content.Intent.putExtra(null, android.net.Uri.parse())"));
        Assert.True(Game.Printed("Android android.content.Intent.putExtra(null, Happy new year https://itunes.apple.com/app/id)"));
        Assert.True(Game.Printed("Android com.unity3d.player.UnityPlayer.currentActivity().startActivity(android.content.Intent.createChooser())"));
    }

    [Fact]
    public void AntiAddictionInitialisesTheHYKBSDKOnlyWhenOpen()
    {
        Game.Start();
        HYKBFcm fcm = Singleton<HYKBFcm>.Instance;
        // With OpenFcm false, CallFcm prints nothing about fcm. Set to true, it gets the SDK
        // instance and calls initSDK with a built config and a listener.
        fcm.OpenFcm = false;
        fcm.CallFcm();
        Assert.DoesNotContain(ConsoleHost.Output, l => l.Contains("fcm"));
        fcm.OpenFcm = true;
        fcm.CallFcm();
        Assert.True(Game.Printed("Android com.m3839.fcm.sdk.HykbFcmSDK.getInstance()"));
        Assert.True(Game.Printed("Android com.m3839.fcm.sdk.HykbFcmSDK.getInstance().initSDK(com.unity3d.player.UnityPlayer.currentActivity(), "
            + "com.m3839.fcm.sdk.HykbFcmSDKConfig$Builder.setNormalPlayTime().setHolidayPlayTime().setNightStartTime().setNightEndTime()"
            + ".setDefaultPassword().setContact().setHolidayList().setWorkdayList().build(), com.m3839.fcm.sdk.IHykbFcmListener)"));
    }
}
