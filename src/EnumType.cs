/// <summary>
/// 界面类型
/// </summary>
public enum UIType
{
    MainUI,
    LevelUI,
    PlayUI,
    ResultUI,
    InfoUI
}

/// <summary>
/// 玩法类型
/// </summary>
public enum GameType
{
    Normal,
    Challenge
}

/// <summary>
/// 游戏
/// </summary>
public enum EGameType
{
    None,
    Wonderful,
    BusSuccess,
    SuperHero,
    Cowherd,
    Tempo,
    BalloonHero,
    WarOfHill,
    TextAdventure,
    Brain,
    Meow,
    ToiletSuccess,
    ToiletSuccess2
}

/// <summary>
/// 渠道
/// </summary>
public enum EChannelType
{
    None,
    TapTap,
    HYKB,
    CoolApk,
    GooglePlay,
    WDJ,
    AppleStore,
    GitHub
}

/// <summary>
/// 广告平台
/// </summary>
public enum EADType
{
    Gad,
    TT,
    Admob
}

/// <summary>
/// 提示类型
/// </summary>
public enum ETipType
{
    OPEN_URL,
    QUN
}

/// <summary>
/// 难度
/// </summary>
public enum Difficulty
{
    Easy,
    Normal,
    Hard
}
