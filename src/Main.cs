/*
 * Singleton that sets the frame rate, screen sleep and logging at startup, detects the
 * distribution channel, counts launches, and holds a list of promoted game entries with helpers to
 * pick one and open its store page. Awake runs first: it caps the frame rate, copies showVersion,
 * and lets GetChannel set channelType and append a channel suffix to showVersion. Start then
 * builds the promoted list, whose extra entries depend on that channelType, and records the launch
 * count. Later store links are also chosen by channelType. The object is kept across scene loads.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 游戏基础类，用来初始化使用、获取公共部分使用、定义公共数据和函数使用
/// </summary>
public class Main : Singleton<Main>
{
    #region Fileds
    /// <summary>
    /// 是否开启调试输出
    /// </summary>
    public bool isDebug = false;

    /// <summary>
    /// 当前游戏
    /// </summary>
    public EGameType gameType = EGameType.None;

    /// <summary>
    /// 当前渠道
    /// </summary>
    public EChannelType channelType = EChannelType.None;

    /// <summary>
    /// 游戏信息列表
    /// </summary>
    public List<SelviLinGameData> selvilinGameDataList = new List<SelviLinGameData>();

    /// <summary>
    /// 展示版本号
    /// </summary>
    public string showVersion;

    /// <summary>
    /// 开始游戏前展示版本号
    /// </summary>
    public string startShowVersion;

    /// <summary>
    /// 游戏包名
    /// </summary>
    public string identifier;

    /// <summary>
    /// 当前版本号
    /// </summary>
    public int curVersion;

    /// <summary>
    /// 当前游戏数据缓存
    /// </summary>
    public SelviLinGameData curGameData;

    /// <summary>
    /// 目标帧率
    /// </summary>
    private const int m_targetFrameRate = 30;
    #endregion

    #region Function 游戏启动相关
    /// <summary>
    /// 游戏开启次数
    /// </summary>
    private int enterGameNumber;
    /// <summary>
    /// Holds the launch count stored by SetEnterGameNumber during Start; before that it reads 0.
    /// </summary>
    public int EnterGameNumber
    {
        get
        {
            return enterGameNumber;
        }
    }

    /// <summary>
    /// Awake runs before this object's Start, so channelType is already set when Start builds the
    /// game list.
    /// </summary>
    void Awake()
    {
        //设置游戏帧率
        Application.targetFrameRate = m_targetFrameRate;

        // Copied before GetChannel appends the channel suffix, so startShowVersion keeps the value
        // without the suffix.
        startShowVersion = showVersion;

        //获取渠道
        GetChannel();
        // Keeping this object across scene loads keeps the channel, game list and launch count
        // available after a scene change.
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        //屏幕自动休眠设置
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        //初始化HKey游戏简介数据
        InitHKGameData();

        //记录游戏进入次数
        SetEnterGameNumber();

        // This line logs before logEnabled is switched to isDebug, so it follows the logger's
        // earlier setting.
        Debug.Log("当前游戏：" + gameType + " 当前渠道：" + channelType);
        Debug.unityLogger.logEnabled = isDebug;
    }

    /// <summary>
    /// 游戏退出回调
    /// </summary>
    void OnApplicationQuit()
    {
        //屏幕自动休眠设置
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
    }

    /// <summary>
    /// 设置当前游戏类型
    /// </summary>
    public void SetCurGameType(EGameType _gameType)
    {
        // Changing gameType changes which entry GetRandomSelviLinGameData skips and which entry
        // GetCurSelviLinGameData returns.
        gameType = _gameType;
    }

    /// <summary>
    /// 设置游戏进入次数
    /// </summary>
    private void SetEnterGameNumber()
    {
        // The stored count defaults to 0, so the first launch stores 1 and each later launch adds
        // one.
        enterGameNumber = PlayerPrefs.GetInt(UConst.EnterGameNumber, 0);
        enterGameNumber++;
        PlayerPrefs.SetInt(UConst.EnterGameNumber, enterGameNumber);
    }
    #endregion

    #region Function HKey游戏列表相关
    /// <summary>
    /// 创建游戏信息数据
    /// </summary>
    /// <param name="nameCN">游戏名称 中文</param>
    /// <param name="introduceCN">游戏介绍 中文</param>
    /// <param name="nameEN">游戏名称 英文</param>
    /// <param name="introduceEN">游戏介绍 英文</param>
    /// <param name="appleId">苹果ID AppStore</param>
    /// <param name="androidUrl">安卓市场URL GooglePlay</param>
    /// <param name="tapUrl">安卓市场URL TapTap</param>
    /// <param name="coolApkUrl">安卓市场URL 酷安</param>
    /// <param name="kbUrl">汉堡游戏</param>
    /// <param name="iconFileName">图标名称</param>
    /// <returns></returns>
    SelviLinGameData CreateSelvilinGameData(string nameCN, string introduceCN, string nameEN, string introduceEN, string appleId, string androidUrl, string tapUrl, string coolApkUrl, string kbUrl, string iconFileName, EGameType gameType)
    {
        SelviLinGameData data = new SelviLinGameData();
        data.gameType = gameType;
        // Any of the three Chinese system languages selects the Chinese name and introduction;
        // every other language gets the English pair.
        if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            data.name = nameCN;
            data.introduce = introduceCN;
        }
        else
        {
            data.name = nameEN;
            data.introduce = introduceEN;
        }

        // Store fields are copied as given whatever the language; iconName takes the icon file
        // name argument.
        data.appleId = appleId;
        data.androidUrl = androidUrl;
        data.android_TAP_URL = tapUrl;
        data.android_COOL_URL = coolApkUrl;
        data.android_3839_URL = kbUrl;
        data.iconName = iconFileName;
        // imagePath always starts empty for every entry made here.
        data.imagePath = "";
        return data;
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    void InitHKGameData()
    {
        // Clearing first keeps a repeated call from duplicating entries.
        selvilinGameDataList.Clear();

        // Nine entries are always added, and this order is the order in which GetSelviLinGameData
        // searches the list.
        selvilinGameDataList.Add(CreateSelvilinGameData("妙啊", "妙啊星人！想要三连？凭本事去拿！", "Wonderful", "Horizontal adventure game", "1492558726", "https://play.google.com/store/apps/details?id=com.selvilin.wonderful", "https://www.taptap.com/app/182556", "https://www.coolapk.com/game/com.selvilin.wonderful", "https://www.3839.com/a/119818.htm", "妙啊", EGameType.Wonderful));
        selvilinGameDataList.Add(CreateSelvilinGameData("我要坐公交", "目标：成功的到车站。无论你如何排除万难、历经险阻，总之你就去坐公交。", "Bus Success", "Your object is to catch the bus", "1485067670", "https://play.google.com/store/apps/details?id=com.selvilin.bus.success", "https://www.taptap.com/app/176781", "https://www.coolapk.com/game/246142", "https://www.3839.com/a/117183.htm", "我要坐公交", EGameType.BusSuccess));
        selvilinGameDataList.Add(CreateSelvilinGameData("游戏人生-我的超级英雄", "这是一个关于父亲和孩子的故事", "GameOfLife-MySuperHero", "This is a story about fathers and children", "1485886281", "https://play.google.com/store/apps/details?id=com.selvilin.superhero", "https://www.taptap.com/app/177901", "https://www.coolapk.com/game/248195", "https://www.3839.com/a/117848.htm", "超级英雄", EGameType.SuperHero));
        selvilinGameDataList.Add(CreateSelvilinGameData("鹊桥相会", "牛郎织女七夕鹊桥相会后传，剪纸风的美术风格益智游戏", "Magpie bridge meet", "The story of the cowherd and weaver girl", "1475437977", "https://play.google.com/store/apps/details?id=com.selvilin.cowherd", "https://www.taptap.com/app/172377", "https://www.coolapk.com/game/239510", "https://www.3839.com/a/115285.htm", "鹊桥相会", EGameType.Cowherd));
        selvilinGameDataList.Add(CreateSelvilinGameData("一分钟反应挑战", "考验反应能力的知识问答游戏,3秒钟选择出正确的答案！", "One minute response challenge", "Knowledge quiz that tests reaction ability", "1476257592", "https://play.google.com/store/apps/details?id=com.selvilin.tempo", "https://www.taptap.com/app/173706", "https://www.coolapk.com/game/240546", "https://www.3839.com/a/115817.htm", "反应挑战", EGameType.Tempo));
        selvilinGameDataList.Add(CreateSelvilinGameData("气球英雄", "气球英雄大冒险！", "Balloon Hero", "Balloon Hero", "1482223503", "https://play.google.com/store/apps/details?id=com.selvilin.ballonhero", "https://www.taptap.com/app/177616", "https://www.coolapk.com/game/com.selvilin.ballonhero", "https://www.3839.com/a/117544.htm", "气球英雄", EGameType.BalloonHero));
        selvilinGameDataList.Add(CreateSelvilinGameData("孤山远征", "低多边形对战游戏,孤山远征,征讨恶龙！", "War of Hill", "War of Hill:LowPolygon art!", "1290885272", "https://play.google.com/store/apps/details?id=com.selvilin.safari", "https://www.taptap.com/app/63799", "https://www.coolapk.com/game/com.selvilin.safari", "https://www.3839.com/a/99476.htm", "孤山远征", EGameType.WarOfHill));
        selvilinGameDataList.Add(CreateSelvilinGameData("魔塔冒险者", "耐玩的文字冒险生存游戏", "Tower Adventure", "Tower Adventure", "1447843419", "https://play.google.com/store/apps/details?id=com.selvilin.textadventure", "https://www.taptap.com/app/154152", "https://www.coolapk.com/game/com.selvilin.textadventure", "https://www.3839.com/a/107864.htm", "魔塔冒险者", EGameType.TextAdventure));
        selvilinGameDataList.Add(CreateSelvilinGameData("1分钟大脑挑战", "记忆、逻辑、反应力、数学运算等等，等你来挑战！", "Brain Builder", "Memory, logic, reactivity, math, etc,Wait for you to challenge!", "1463055531", "https://play.google.com/store/apps/details?id=com.selvilin.brain", "https://www.taptap.com/app/165906", "https://www.coolapk.com/game/com.selvilin.brain", "https://www.3839.com/a/112879.htm", "一分钟大脑挑战", EGameType.Brain));

        // GetChannel never assigns EChannelType.AppleStore, so these three extra entries appear
        // only when the serialized channelType keeps that value, which GetChannel leaves untouched
        // off Android.
        if (channelType == EChannelType.AppleStore)
        {
            selvilinGameDataList.Add(CreateSelvilinGameData("猫叫神器", "专为养猫人士量身定制的一款APP,模拟猫叫声,猫咪玩具,猫咪恶作剧等等", "Meow~", "Suitable for cat owners.A good companion for a cat.", "1097859798", "https://play.google.com/store/apps/details?id=com.selvilin.meow", "http://gdown.baidu.com/data/wisegame/05c124a5ed807f53/maojiaoshenqi_1.apk", "https://www.coolapk.com/apk/24901", "http://gdown.baidu.com/data/wisegame/05c124a5ed807f53/maojiaoshenqi_1.apk", "猫叫神器", EGameType.Meow));
            selvilinGameDataList.Add(CreateSelvilinGameData("小贱出宫", "魔性小贱要出宫", "Toilet Success", "Toilet Success - Spoof Game", "1363753624", "https://play.google.com/store/apps/details?id=com.selvilin.toilet.success", "https://www.taptap.com/app/120318", "https://www.coolapk.com/game/com.selvilin.toilet.success", "https://www.3839.com/a/98761.htm", "小贱出宫", EGameType.ToiletSuccess));
            selvilinGameDataList.Add(CreateSelvilinGameData("小贱出宫2", "魔性小贱要出宫", "Toilet Success 2", "Toilet Success 2 - Spoof Game", "1468863682", "https://play.google.com/store/apps/details?id=com.selvilin.toilet.success2", "https://www.taptap.com/app/169918", "https://www.coolapk.com/game/com.selvilin.toilet.success2", "https://www.3839.com/a/114378.htm", "小贱出宫2", EGameType.ToiletSuccess2));
        }
    }

    /// <summary>
    /// 获取随机的HKey游戏数据
    /// </summary>
    /// <returns></returns>
    public SelviLinGameData GetRandomSelviLinGameData()
    {
        SelviLinGameData selvilinGameData = null;
        // Random.Range with int arguments excludes the upper bound, so for a non-empty list the
        // index is always a valid position.
        int index = Random.Range(0, selvilinGameDataList.Count);
        selvilinGameData = selvilinGameDataList[index];

        //如果是当前游戏，则重新获取推广游戏
        if (selvilinGameData.gameType == gameType)
        {
            // Drawing the current game triggers a re-roll by recursion, so the entry that is
            // finally returned is never the current game.
            selvilinGameData = GetRandomSelviLinGameData();
        }

        return selvilinGameData;
    }

    /// <summary>
    /// 获取HKey游戏数据
    /// </summary>
    /// <returns></returns>
    public SelviLinGameData GetSelviLinGameData(EGameType _gameType)
    {
        SelviLinGameData selvilinGameData = null;
        int count = selvilinGameDataList.Count;
        for (int i = 0; i < count; i++)
        {
            // The first entry with the requested type wins; if nothing matches, the method returns
            // null.
            if (selvilinGameDataList[i].gameType == _gameType)
            {
                selvilinGameData = selvilinGameDataList[i];
                break;
            }
        }

        return selvilinGameData;
    }

    /// <summary>
    /// 获取当前的游戏对象
    /// </summary>
    /// <returns></returns>
    public SelviLinGameData GetCurSelviLinGameData()
    {
        // Besides returning the entry, this caches the current game's entry in curGameData.
        curGameData = GetSelviLinGameData(gameType);
        return curGameData;
    }

    /// <summary>
    /// 去应用商店打开当前游戏
    /// </summary>
    public void OpenCurGameOnMarket(bool isKB = false)
    {
        // The current game is looked up again on each call, so a gameType changed through
        // SetCurGameType is used. An unknown type reaches OpenGameOnMarket as null, which only
        // logs.
        OpenGameOnMarket(GetCurSelviLinGameData(), isKB);
    }

    /// <summary>
    /// 去应用商店打开游戏
    /// </summary>
    public void OpenGameOnMarket(SelviLinGameData data, bool isKB = false)
    {
        if (data == null)
        {
            Debug.LogError("data is null");
            return;
        }

        // isKB only takes effect when a channel was detected; with channel None the call falls
        // through to androidUrl.
        if (isKB && channelType != EChannelType.None)
        {
            Application.OpenURL(data.android_3839_URL);
            return;
        }

        // Example: channel None opens androidUrl, CoolApk opens android_COOL_URL, HYKB opens
        // android_3839_URL, and WDJ or any value not listed here opens android_TAP_URL.
        if (channelType == EChannelType.None)
        {
            Application.OpenURL(data.androidUrl);
        }
        else if (channelType == EChannelType.TapTap)
        {
            Application.OpenURL(data.android_TAP_URL);
        }
        else if (channelType == EChannelType.CoolApk)
        {
            Application.OpenURL(data.android_COOL_URL);
        }
        else if (channelType == EChannelType.HYKB)
        {
            Application.OpenURL(data.android_3839_URL);
        }
        else if (channelType == EChannelType.WDJ)
        {
            Application.OpenURL(data.android_TAP_URL);
        }
        else
        {
            Application.OpenURL(data.android_TAP_URL);
        }
    }
    #endregion

    #region Function Native
    /// <summary>
    /// 安卓分享功能
    /// </summary>
    /// <param name="shareText"></param>
    public void AndroidNativeShare(string shareText)
    {
        // The Java class name is built from identifier plus ".App", and the text is passed to that
        // class's static Share method, which needs the Android player.
        AndroidJavaClass jo = new AndroidJavaClass(string.Format("{0}.App", identifier));
        jo.CallStatic("Share", shareText);
    }
    #endregion

    #region Function SDK

    string GetChannel()
    {
        // Off Android there is no native lookup: channelType keeps its serialized value and only
        // the first letter of its name is appended. Example: showVersion "1.2" with channelType
        // None becomes "1.2_N".
        if (Application.platform != RuntimePlatform.Android)
        {
            showVersion += string.Format("_{0}", Singleton<Main>.Instance.channelType.ToString()[0]);
            return string.Empty;
        }
        string channel = string.Empty;

        AndroidJavaClass jo = new AndroidJavaClass(string.Format("{0}.App", identifier));
        // The native static GetChannel on the identifier-based class returns the channel name.
        // Awake discards this method's return value.
        channel = jo.CallStatic<string>("GetChannel");

        switch (channel)
        {
            case "TapTap":
                channelType = EChannelType.TapTap;
                break;
            case "HYKB":
                channelType = EChannelType.HYKB;
                break;
            case "CoolApk":
                channelType = EChannelType.CoolApk;
                break;
            case "GooglePlay":
                channelType = EChannelType.GooglePlay;
                break;
            case "WDJ":
                channelType = EChannelType.WDJ;
                break;
            // Unrecognized, empty or null names fall back to None, which OpenGameOnMarket maps to
            // androidUrl.
            default:
                channelType = EChannelType.None;
                break;
        }

        Debug.Log("cur channel " + channel);

        // On Android the suffix is the enum's integer value, not its first letter.
        showVersion += string.Format("_{0}", (int)channelType);

        return channel;
    }
    #endregion
}
