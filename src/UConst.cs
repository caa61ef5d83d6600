/// <summary>
/// Holder of compile-time constants shared across the game. It covers PlayerPrefs keys for the
/// highest level, the per-level best scores (KEY_LEVEL_SCORE is a format string taking the level
/// index) and the challenge best, plus the sound clip names passed to SoundManager. It also sets
/// the per-question countdowns in seconds (3 normal, 5 challenge), the 20-point clear score that
/// unlocks the next level and decides a normal-mode win, and the 60-second level length. Resource
/// paths, prefab names and statistics event names complete it.
/// </summary>
public class UConst
{
    //游戏中的常量

    public const string KEY_MAX_LEVEL = "maxlevel";
    public const string KEY_LEVEL_SCORE = "leve{0}score";
    public const string KEY_CHANLLENGE_MAX_SCORE = "chanllengemaxscore";

    //声音资源
    public const string Sound_BGM = "bgm";
    public const string Sound_TimeOut = "timeout";
    public const string Sound_Clock = "Audio_clock";
    public const string Sound_Btn = "btnClick";
    public const string Sound_Error = "cd2";
    public const string Sound_Win = "win";

    /// <summary>
    /// 普通模式的时间
    /// </summary>
    public const int Normal_Time = 3;
    /// <summary>
    /// 挑战模式的时间
    /// </summary>
    public const int Challenge_Time = 5;
    /// <summary>
    /// 通过关卡的分数
    /// </summary>
    public const int CLEAR_SCORE = 20;
    /// <summary>
    /// 关卡总时间60s
    /// </summary>
    public const int LevelTime = 60;


    public const string TipDataImagePath = "UI/Art/AdsImage/";
    public const string SelviLinGameIconPath = "UI/Art/ICON/";
    public const string EnterGameNumber = "EnterGameNumber_u";

    public const string APP_ID = "";

    /// <summary>
    /// 广告界面
    /// </summary>
    public const string AdsPanel_PrefabName = "AdsPanel";
    public const string MessageBoxUI_PrefabName = "MessageBoxUI";
    /// <summary>
    /// 文本界面
    /// </summary>
    public const string MessageTipUI_PrefabName = "MessageTipUI";


    public const string Item_SelviLinGameItem = "SelviLinGameItem";


    //统计事件
    public const string UM_Event_RewardVideo_UnityAds = "RewardVideo_UnityAds";
    public const string UM_Event_RewardVideo_Admob = "RewardVideo_Admob";
    public const string UM_Event_RewardVideo_GDT = "RewardVideo_GDT";

    //统计事件汇友开宝箱
    public const string Event_HYKBLogicFinish = "HYKB_LogicFinish";

}
