/*
 * Exercises the framework layer through the running game: key shortcuts for the message boxes, tip
 * and ads, the UIManager panel cache, market links, the language-dependent game list, screenshots,
 * localization, Act sequencing, object pools and events. Most tests begin with Game.Start, which
 * clears the Singleton instances and loads the channel's first scene, so state carries over only
 * through keepData. Culture changes are undone in finally blocks because CurrentUICulture outlives
 * the test.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The panels, the joins and the framework parts of the scripts.
/// </summary>
public class FrameworkTests
{
    /// <summary>
    /// O opens a box with only OK, and T opens one with cancel too. Pressing cancel must print the
    /// cancel line and never the confirm line, and a null contentText shows that each box has
    /// closed.
    /// </summary>
    [Fact]
    public void TestKeysShowTheMessageBoxesTheTipAndTheAds()
    {
        Game.Start();
        Debug.unityLogger.logEnabled = true;
        ConsoleHost.Key(KeyCode.O);
        Assert.Equal("内容", Game.Text("contentText"));
        Assert.Equal("好的", Game.Text("okText"));
        Assert.DoesNotContain("[cancelBtn]", Game.Screen);
        ConsoleHost.Click("okBtn");
        Assert.True(Game.Printed("点击好的"));
        Assert.Null(Game.Text("contentText"));

        ConsoleHost.Key(KeyCode.T);
        Assert.Equal("测试测试测试测试测", Game.Text("contentText"));
        Assert.Equal("取消", Game.Text("cancelText"));
        ConsoleHost.Click("cancelBtn");
        Assert.True(Game.Printed("点击取消按钮"));
        Assert.False(Game.Printed("点击确定按钮"));
        Assert.Null(Game.Text("contentText"));

        ConsoleHost.Key(KeyCode.B);
        Assert.NotNull(Game.Text("tipText"));
        ConsoleHost.Wait(1.1f);
        Assert.Null(Game.Text("tipText"));

        ConsoleHost.Key(KeyCode.A);
        // Single finds the one ad whose image is on screen and fails on zero or several matches,
        // so the URL checked after the click belongs to the ad actually shown.
        AdsPanelData ad = Singleton<UIManager>.Instance.adsDataArray.Single(d => Game.Screen.Contains("adsImage <" + d.imageName + ">"));
        ConsoleHost.Click("adsBtn");
        Assert.True(Game.Printed("OpenURL " + ad.url));
        ConsoleHost.Click("closeBtn");
        Assert.DoesNotContain("[adsBtn]", Game.Screen);
    }

    [Fact]
    public void UIManagerCachesOnePanelPerNameAndMakesItemsAndIcons()
    {
        Game.Start();
        UIManager ui = Singleton<UIManager>.Instance;
        // GetPanel caches by name: it builds the panel under rootCanvas and stores it in panelDic,
        // returns that same object next time, and gives null when the name is asked for as another
        // type.
        MessageTipUI tip = ui.GetPanel<MessageTipUI>("MessageTipUI");
        Assert.Same(ui.rootCanvas.transform, tip.transform.parent);
        Assert.Same(tip, ui.GetPanel<MessageTipUI>("MessageTipUI"));
        Assert.Null(ui.GetPanel<MessageBoxUI>("MessageTipUI"));
        Assert.Same(tip, ui.panelDic["MessageTipUI"]);

        Object.Destroy(tip.gameObject);
        // Object.Destroy takes effect at the end of a frame, so this Step is needed before
        // GetPanel sees the cached panel gone and builds a new one.
        ConsoleHost.Step();
        MessageTipUI fresh = ui.GetPanel<MessageTipUI>("MessageTipUI");
        Assert.True(fresh != null && !ReferenceEquals(fresh, tip));

        AdsPanel ads = ui.GetPanel<AdsPanel>("AdsPanel");
        ui.HideAllPanelWithout("AdsPanel");
        Assert.True(ads.IsShow() && !fresh.IsShow());
        ui.RemovePanel("AdsPanel");
        // After RemovePanel and a Step, the AdsPanel compares equal to null through Unity's
        // destroyed-object check, and its key is gone.
        ConsoleHost.Step();
        Assert.True(ads == null && !ui.panelDic.ContainsKey("AdsPanel"));

        MessageBoxUI box = ui.GetMessageBoxUI();
        Assert.Same(ui.rootCanvas.transform, box.rootRect.parent);
        Transform parent = Singleton<UICtrl>.Instance.mainUI.transform;
        Assert.Same(parent, ui.GetGameItem(parent).transform.parent);
        Assert.Equal("反应挑战", ui.GetGameIcon("反应挑战").name);
        Assert.Null(ui.GetGameIcon("none"));
    }

    /// <summary>
    /// Under AppleStore, rate-us opens android_TAP_URL. Thirty more-games presses add thirty
    /// OpenURL lines, 31 in all, and none of them is the current game's link.
    /// </summary>
    [Fact]
    public void RateUsOpensThisGameAndMoreGamesAnotherOnTheChannelsMarket()
    {
        Game.Start(EChannelType.AppleStore);
        Main main = Singleton<Main>.Instance;
        SelviLinGameData tempo = main.GetSelviLinGameData(EGameType.Tempo);
        ConsoleHost.Click("rateUsButton");
        Assert.True(Game.Printed("OpenURL " + tempo.android_TAP_URL));
        for (int i = 0; i < 30; i++)
        {
            ConsoleHost.Click("moreGameButton");
        }
        List<string> opened = ConsoleHost.Output.Where(l => l.StartsWith("OpenURL")).ToList();
        Assert.Equal(31, opened.Count);
        Assert.Single(opened, "OpenURL " + tempo.android_TAP_URL);

        // OpenCurGameOnMarket picks the field by channelType: with true, AppleStore gives
        // android_3839_URL and None gives androidUrl, while CoolApk with the default gives
        // android_COOL_URL.
        main.OpenCurGameOnMarket(true);
        Assert.Equal("OpenURL " + tempo.android_3839_URL, ConsoleHost.Output.Last());
        main.channelType = EChannelType.None;
        main.OpenCurGameOnMarket(true);
        Assert.Equal("OpenURL " + tempo.androidUrl, ConsoleHost.Output.Last());
        main.channelType = EChannelType.CoolApk;
        main.OpenCurGameOnMarket();
        Assert.Equal("OpenURL " + tempo.android_COOL_URL, ConsoleHost.Output.Last());
    }

    /// <summary>
    /// With the starting culture the list has 9 games and no Meow. Under zh-CN it has 12 with
    /// Chinese text, and EnterGameNumber goes from 1 to 2 across the keepData restart.
    /// </summary>
    [Fact]
    public void GameListFollowsTheLanguageAndTheLaunchCountLasts()
    {
        CultureInfo culture = CultureInfo.CurrentUICulture;
        try
        {
            Game.Start();
            Main main = Singleton<Main>.Instance;
            Assert.Equal(9, main.selvilinGameDataList.Count);
            Assert.Equal("Brain Builder", main.GetSelviLinGameData(EGameType.Brain).name);
            Assert.Equal(EGameType.Tempo, main.GetCurSelviLinGameData().gameType);
            Assert.Null(main.GetSelviLinGameData(EGameType.Meow));
            Assert.Equal(1, main.EnterGameNumber);

            CultureInfo.CurrentUICulture = new CultureInfo("zh-CN");
            Game.Start(EChannelType.AppleStore, keepData: true);
            main = Singleton<Main>.Instance;
            Assert.Equal(12, main.selvilinGameDataList.Count);
            Assert.Equal("猫叫神器", main.GetSelviLinGameData(EGameType.Meow).name);
            Assert.Equal("考验反应能力的知识问答游戏,3秒钟选择出正确的答案！", main.GetCurSelviLinGameData().introduce);
            Assert.Equal(2, main.EnterGameNumber);
        }
        finally
        {
            CultureInfo.CurrentUICulture = culture;
        }
    }

    /// <summary>
    /// Each S press writes a file named from the channel, width, X, height and a running index, so
    /// two presses give _0 and _1. The first file holds the screen's text.
    /// </summary>
    [Fact]
    public void KeySSavesAScreenshotNamedAfterChannelAndScreen()
    {
        Game.Start(EChannelType.GitHub, width: 1080, height: 1920);
        ConsoleHost.Key(KeyCode.S);
        ConsoleHost.Key(KeyCode.S);
        Assert.Contains("titleText: 一分钟反应挑战", File.ReadAllText(Path.Combine(Game.DataPath, "GitHub1080X1920_0.png")));
        Assert.True(File.Exists(Path.Combine(Game.DataPath, "GitHub1080X1920_1.png")));
    }

    /// <summary>
    /// zh-TW and en-US pick the traditional Chinese and English titles. Missing keys format to an
    /// empty string, a value with '=' comes back whole, the rule value contains a line break, and
    /// '# English' is not a key. SetLanguage with an unknown name keeps Chinese-S.
    /// </summary>
    [Fact]
    public void LocalizationFollowsTheSystemLanguageAndItsFileRules()
    {
        CultureInfo culture = CultureInfo.CurrentUICulture;
        try
        {
            CultureInfo.CurrentUICulture = new CultureInfo("zh-TW");
            Game.Start();
            Localization text = Singleton<Localization>.Instance;
            Assert.Equal("一分鐘反應挑戰", text.GetString("title"));
            CultureInfo.CurrentUICulture = new CultureInfo("en-US");
            Game.Start();
            text = Singleton<Localization>.Instance;
            Assert.Equal("One minute response challenge", text.GetString("title"));
            Assert.Equal("Score:5", text.GetFormatString("score", 5));
            Assert.Equal("", text.GetFormatString("missing", 5));
            Assert.Equal("1+1=2", text.GetString("equation"));
            Assert.Equal("Pick the right answer within 3 seconds\nA wrong answer or a timeout costs a heart", text.GetString("rule"));
            Assert.Null(text.GetString("# English"));
            text.SetLanguage("Chinese-S");
            text.SetLanguage("Klingon");
            Assert.Equal("一分钟反应挑战", text.GetString("title"));
        }
        finally
        {
            CultureInfo.CurrentUICulture = culture;
        }
    }

    /// <summary>
    /// Step logs its name with the static frame on each Play, after the base Act handling, so the
    /// log shows the frame on which each child started.
    /// </summary>
    class Step : Act
    {
        public List<string> log;
        public string name;

        public override void Play()
        {
            base.Play();
            log.Add(name + "@" + frame);
        }
    }

    /// <summary>
    /// Frames increments frame before each ConsoleHost.Step, so an entry carries the number of the
    /// step that logged it.
    /// </summary>
    static int frame;

    [Fact]
    public void ActsPlayInSeriesOrInParallelAndFinishWhenAllChildrenHave()
    {
        ConsoleHost.Reset();
        frame = 0;
        List<string> log = new List<string>();
        Step a = new Step { log = log, name = "a" };
        Step b = new Step { log = log, name = "b" };
        b.SetDely(1);
        ActSerial serial = new ActSerial();
        serial.AddChildAct(new List<Act> { a, b });
        bool serialDone = false;
        serial.SetFinishCallBack(act => serialDone = true);
        // Trace: a plays on frame 2. b waits for a.Finish and then for its one-second delay, so
        // nothing happens through frame 31 and b logs at 32. The serial callback fires only when b
        // finishes.
        serial.BeginPlay();
        Frames(2);
        Assert.Equal(new[] { "a@2" }, log);
        a.Finish();
        Frames(29);
        Assert.Equal(new[] { "a@2" }, log);
        Frames(1);
        Assert.Equal(new[] { "a@2", "b@32" }, log);
        Assert.False(serialDone);
        b.Finish();
        Assert.True(serialDone);

        log.Clear();
        Step c = new Step { log = log, name = "c" };
        Step d = new Step { log = log, name = "d" };
        ActParallel parallel = new ActParallel();
        parallel.AddChildAct(new List<Act> { c, d });
        bool parallelDone = false;
        parallel.SetFinishCallBack(act => parallelDone = true);
        // Both parallel children start on frame 34, and the callback waits for both to finish. A
        // second BeginPlay plays and finishes the group again.
        parallel.BeginPlay();
        Frames(2);
        Assert.Equal(new[] { "c@34", "d@34" }, log);
        c.Finish();
        Assert.False(parallelDone);
        d.Finish();
        Assert.True(parallelDone);
        parallelDone = false;
        parallel.BeginPlay();
        Frames(2);
        c.Finish();
        d.Finish();
        Assert.True(parallelDone);

        d.SetDely(1);
        d.BeginPlay();
        // Stopping d during its delay keeps it from playing: forty frames on, the log still holds
        // only the four entries of the two parallel runs.
        d.Stop();
        Frames(40);
        Assert.Equal(4, log.Count);
        parallel.Release();
        Assert.Empty(parallel.m_childAct);

        // An ActSerial with no children finishes within a frame of each BeginPlay, so two starts
        // give two callbacks.
        ActSerial empty = new ActSerial();
        int emptyDone = 0;
        empty.SetFinishCallBack(act => emptyDone++);
        empty.BeginPlay();
        Frames(1);
        empty.BeginPlay();
        Frames(1);
        Assert.Equal(2, emptyDone);
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            frame++;
            ConsoleHost.Step();
        }
    }

    [Fact]
    public void PoolsKeepRecycledObjectsUpToTheirSize()
    {
        Game.Start();
        PoolManager pools = Singleton<PoolManager>.Instance;
        // Init puts Model, Effect and UI roots under PoolManager, and GetPool returns one pool per
        // name until that pool is released.
        pools.Init();
        Transform root = GameObject.Find("PoolManager").transform;
        Assert.All(new[] { "Model", "Effect", "UI" }, name => Assert.Same(root, GameObject.Find(name).transform.parent));

        GameObjectPool pool = pools.UIControler.GetPool("item");
        Assert.Same(pool, pools.UIControler.GetPool("item"));
        pool.Size = 2;
        GameObject[] items = Enumerable.Range(0, 3).Select(i => new GameObject("item" + i)).ToArray();
        foreach (GameObject item in items)
        {
            pool.Recycle(item);
        }
        // With Size 2 the third recycled item is destroyed and the kept two are deactivated. Get
        // returns them in recycle order, active again, and then null.
        ConsoleHost.Step();
        Assert.True(items[2] == null && !items[0].activeSelf);
        Assert.Same(items[0], pool.Get());
        Assert.True(items[0].activeSelf);
        Assert.Same(items[1], pool.Get());
        Assert.Null(pool.Get());

        pool.Recycle(items[0]);
        // ReleasePool destroys what the pool holds and drops it, so GetPool builds a new one.
        // Release removes the roots and clears UIControler.
        pools.UIControler.ReleasePool("item");
        ConsoleHost.Step();
        Assert.True(items[0] == null);
        Assert.NotSame(pool, pools.UIControler.GetPool("item"));
        pools.ModelControler.GetPool("model").Recycle(items[1]);
        pools.ModelControler.ReleaseAll();
        pools.Release();
        ConsoleHost.Step();
        Assert.True(items[1] == null && GameObject.Find("Model") == null && pools.UIControler == null);
    }

    [Fact]
    public void HideUIRootPushesTheLogicFinishEventToItsListener()
    {
        Game.Start(EChannelType.None);
        List<string> heard = new List<string>();
        // A listener added after Game.Start still hears the finish event, exactly once, within 3.5
        // seconds on the None channel.
        Singleton<HKEvent.EventManager>.Instance.AddEvent(UConst.Event_HYKBLogicFinish, (sender, param) => heard.Add("finish"));
        ConsoleHost.Wait(3.5f);
        Assert.Equal(new[] { "finish" }, heard);
    }
}
