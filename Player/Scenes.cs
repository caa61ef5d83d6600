/*
 * Builds each game scene in code and hands the builders to ConsoleHost, which keeps each under its
 * name for loading. The scenes chain by name: Logo points to Video, Video to Splash, Splash to
 * Main, and FirstScene starts at Logo or goes straight to Main. The Main builder's closure carries
 * the startup channel into Main and ScreenShot. Root and Child make named objects, and the
 * builders rely on ConsoleHost.Lay having filled component fields such as update.tipText or
 * uiCtrl.playUI before they reparent them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// 游戏场景：按编辑器的布局用代码搭建每个场景，并注册到引擎
/// </summary>
public static class Scenes
{
    /// <summary>
    /// 本游戏
    /// </summary>
    public const EGameType ThisGame = EGameType.Tempo;

    #region Function

    /// <summary>
    /// 注册所有场景
    /// </summary>
    public static void Register(EChannelType channel)
    {
        // These names must match the strings used for NextScene, mainScene and FirstScene.
        // Registering a name again replaces its builder.
        ConsoleHost.RegisterScene("Logo", BuildLogo);
        ConsoleHost.RegisterScene("Video", BuildVideo);
        ConsoleHost.RegisterScene("Splash", BuildSplash);
        // The lambda captures channel, so every load of Main is built for the channel given at
        // startup.
        ConsoleHost.RegisterScene("Main", () => BuildMain(channel));
    }

    /// <summary>
    /// 第一个场景：AppleStore 和 GitHub 渠道不经过快爆检查，直接进入主场景
    /// </summary>
    public static string FirstScene(EChannelType channel)
    {
        // Any other channel, None included, starts at Logo.
        return channel == EChannelType.AppleStore || channel == EChannelType.GitHub ? "Main" : "Logo";
    }

    static void BuildLogo()
    {
        LogoPanel logo = Root<LogoPanel>();
        logo.logoDurTime = 1;
        logo.NextScene = "Video";
    }

    static void BuildVideo()
    {
        SplashVideo video = Root<SplashVideo>();
        video.videoUrl = "splash.mp4";
        video.mainScene = "Splash";
    }

    static void BuildSplash()
    {
        GameObject root = new GameObject("HYKBManager");
        GameObject uiRoot = Child(root, "uiRoot");
        // ConsoleHost shows and clicks only the active canvas with the highest sortingOrder, so 10
        // keeps this canvas in front of any canvas at a lower order.
        uiRoot.AddComponent<Canvas>().sortingOrder = 10;

        HYKBManager manager = root.AddComponent<HYKBManager>();
        manager.gameType = ThisGame;
        manager.mainScene = "Main";
        manager.videoUrl = "splash.mp4";
        manager.uiRoot = uiRoot;
        manager.bgImage = ConsoleHost.Lay<Image>(Child(uiRoot, "bgImage"));
        manager.videoPlayer = ConsoleHost.Lay<VideoPlayer>(Child(uiRoot, "videoPlayer"));
        manager.videoPlayer.clip = new VideoClip("splash", 1.0);

        manager.kbJudgePanel = ConsoleHost.Lay<KBJudgePanel>(Child(uiRoot, "kbJudgePanel"));
        // The judge panel starts inactive, as does the update panel's uiRoot below.
        manager.kbJudgePanel.gameObject.SetActive(false);

        KBUpdatePanel update = ConsoleHost.Lay<KBUpdatePanel>(Child(uiRoot, "kbUpdatePanel"));
        // Putting the text and both buttons under uiRoot makes them hide and show with it. The
        // false argument keeps their local position, rotation and scale rather than their world
        // placement.
        update.tipText.transform.SetParent(update.uiRoot.transform, false);
        update.okBtn.transform.SetParent(update.uiRoot.transform, false);
        update.cancelBtn.transform.SetParent(update.uiRoot.transform, false);
        update.uiRoot.SetActive(false);
        manager.kbUpdatePanel = update;
    }

    static void BuildMain(EChannelType channel)
    {
        Main main = Root<Main>();
        main.gameType = ThisGame;
        main.channelType = channel;
        main.identifier = "com.example.quiz";
        main.showVersion = "1.0.0";
        main.curVersion = 1;

        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<Canvas>();
        UIManager uiManager = canvas.AddComponent<UIManager>();
        uiManager.canvasScaler = canvas.AddComponent<UICanvasScaler>().GetComponent<CanvasScaler>();
        uiManager.rootCanvas = canvas.GetComponent<Canvas>();

        UICtrl uiCtrl = ConsoleHost.Lay<UICtrl>(Child(canvas, "UICtrl"));
        // There are ten slots, and index i is loaded from UI/Art/Number/i; for example, index 3
        // comes from UI/Art/Number/3. A missing file leaves null in that slot.
        uiCtrl.numberSprite = new Sprite[10];
        for (int i = 0; i < 10; i++)
        {
            uiCtrl.numberSprite[i] = Resources.Load<Sprite>("UI/Art/Number/" + i);
        }
        uiCtrl.publicButtonUI.soundOpen = Resources.Load<Sprite>("UI/Art/Sound/soundOpen");
        uiCtrl.publicButtonUI.soundClose = Resources.Load<Sprite>("UI/Art/Sound/soundClose");
        // soundImage moves under soundBtn, and the time text and bar move under levelTimeRoot, so
        // each shows, hides and moves with its parent.
        uiCtrl.publicButtonUI.soundImage.transform.SetParent(uiCtrl.publicButtonUI.soundBtn.transform, false);
        uiCtrl.playUI.curLevelTimeText.transform.SetParent(uiCtrl.playUI.levelTimeRoot.transform, false);
        uiCtrl.playUI.curLevelTimeBarImage.transform.SetParent(uiCtrl.playUI.levelTimeRoot.transform, false);
        // All five panels start inactive; this builder shows none of them.
        foreach (BasePanelUI panel in new BasePanelUI[] { uiCtrl.mainUI, uiCtrl.levelUI, uiCtrl.playUI, uiCtrl.resultUI, uiCtrl.publicButtonUI })
        {
            panel.gameObject.SetActive(false);
        }

        Root<SoundManager>();
        Root<GameCtrl>().levelData = Resources.Load<LevelData>("LevelData");

        SDKManager sdk = Root<SDKManager>();
        sdk.Gad = true;
        sdk.Umeng = true;
        sdk.rewardVideoQueue = new List<EADType> { EADType.Gad };
        sdk.interQueue = new List<EADType> { EADType.Gad };

        // The array keeps the order of these three files, and a missing file leaves null in its
        // slot.
        Root<Localization>().languages = new TextAsset[]
        {
            Resources.Load<TextAsset>("Language/Chinese-S"),
            Resources.Load<TextAsset>("Language/Chinese-T"),
            Resources.Load<TextAsset>("Language/English")
        };

        GameCamera camera = Root<GameCamera>();
        // A z of -10 puts the camera behind the z 0 plane, looking toward +z, as a Unity 2D camera
        // usually sits.
        camera.curCamera.transform.localPosition = new Vector3(0, 0, -10);

        // Each of these calls only creates a root object carrying its component, laid out as in
        // the editor; the returned component is not needed.
        Root<PoolManager>();
        Root<HYKBManagerTrigger>();
        Root<HYKBFcm>();
        Root<UmengAndroidLifeCycleCallBack>();
        Root<NativeShare>();
        // ScreenShot is the only object besides Main that is given the channel.
        Root<ScreenShot>().channelType = channel;
        Root<Test>();
    }

    #endregion

    #region Helper

    /// <summary>
    /// 新建以组件类型命名的根节点，并按编辑器布局添加组件
    /// </summary>
    static T Root<T>() where T : Component
    {
        // Each call makes a new top-level object named after the type; for example,
        // Root<GameCtrl>() gives an object named GameCtrl, and calling it twice makes two.
        return ConsoleHost.Lay<T>(new GameObject(typeof(T).Name));
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        // The false argument keeps the new child's local transform instead of preserving its world
        // placement.
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    #endregion
}
