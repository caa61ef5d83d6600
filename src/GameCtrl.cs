/*
 * Singleton game controller that loads saved progress from PlayerPrefs, keeps it in memory and
 * starts levels. On Start, Init reads the highest unlocked level, each level's best score and the
 * challenge best score, and only then initialises the UI and starts the background music. The
 * Update methods change memory and PlayerPrefs only when the new value beats the stored one. Level
 * content comes from the LevelData asset: rows are looked up by Id, and play draws options either
 * from a MultipleLevelData copy in normal mode or from a random row in challenge mode.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameCtrl : Singleton<GameCtrl>
{
    public LevelData levelData;

    //当前游戏状态
    public GameType curGameType;
    //当前关卡
    public int curLevel;

    //达到的最大关卡
    public int maxLevel;
    //挑战模式的最高分
    public int challengeMaxScore;

    //每关的最高分
    public Dictionary<int, int> levelMaxScoreDic = new Dictionary<int, int>();

    private void Start()
    {
        Init();
    }

    void Init()
    {
        // Progress must be loaded before UICtrl.Init, because the panels read maxLevel,
        // levelMaxScoreDic and challengeMaxScore from here.
        InitMaxLevel();
        InitLevelMaxScore();
        InitChanllengeMaxScore();

        Singleton<UICtrl>.Instance.Init();

        Singleton<SoundManager>.Instance.PlayMusic(UConst.Sound_BGM, true, 0.6f);
    }
    #region 数据处理
    /// <summary>
    /// 初始化最大关数
    /// </summary>
    void InitMaxLevel()
    {
        // Defaults to 0 when nothing is saved, so on a fresh start only Id 0, plus Id 1 once level
        // 0 is cleared, is open in LevelItem.
        maxLevel = PlayerPrefs.GetInt(UConst.KEY_MAX_LEVEL, 0);
    }
    /// <summary>
    /// 判断当前关卡是否高于最高记录
    /// </summary>
    /// <param name="level"></param>
    public void UpdateMaxLevel(int level)
    {
        // Only raises the record; an equal or lower level leaves both memory and PlayerPrefs
        // unchanged.
        if (maxLevel < level)
        {
            maxLevel = level;
            PlayerPrefs.SetInt(UConst.KEY_MAX_LEVEL, maxLevel);
        }
    }

    /// <summary>
    /// 初始化每关的最高分
    /// </summary>
    public void InitLevelMaxScore()
    {
        // Clearing first lets this run again without Add throwing on duplicate keys.
        levelMaxScoreDic.Clear();
        int levelCount = GetLevelCount();
        for (int i = 0; i < levelCount; i++)
        {
            // Keys are built from the loop index rather than from LevelDataData.Id, so a stored
            // score matches a row only when the asset's Ids run 0 to count-1.
            string keyLevelScore = string.Format(UConst.KEY_LEVEL_SCORE, i);
            int score = PlayerPrefs.GetInt(keyLevelScore, 0);
            levelMaxScoreDic.Add(i, score);
        }
    }

    /// <summary>
    /// 判断是否高于该关卡最高分
    /// </summary>
    /// <param name="id"></param>
    /// <param name="score"></param>
    public void UpdateLevelMaxScore(int id, int score)
    {
        int cur = 0;
        // TryGetValue leaves cur at 0 for an unknown id. For example, cur 12 with score 15 saves
        // 15, while score 10 is ignored.
        levelMaxScoreDic.TryGetValue(id, out cur);
        if (cur < score)
        {
            if (levelMaxScoreDic.ContainsKey(id))
            {
                levelMaxScoreDic[id] = score;
            }
            else
            {
                levelMaxScoreDic.Add(id, score);
            }

            string keyLevelScore = string.Format(UConst.KEY_LEVEL_SCORE, id);
            PlayerPrefs.SetInt(keyLevelScore, score);
        }

    }

    /// <summary>
    /// 获取该关卡最高分
    /// </summary>
    /// <param name="levelId"></param>
    /// <returns></returns>
    public int GetLevelMaxScore(int levelId)
    {
        int score = 0;
        // An id missing from the dictionary returns 0.
        Singleton<GameCtrl>.Instance.levelMaxScoreDic.TryGetValue(levelId, out score);
        return score;
    }

    /// <summary>
    /// 初始化挑战模式最高分
    /// </summary>
    public void InitChanllengeMaxScore()
    {
        challengeMaxScore = PlayerPrefs.GetInt(UConst.KEY_CHANLLENGE_MAX_SCORE, 0);
    }
    /// <summary>
    /// 判断是否高于挑战模式最高分
    /// </summary>
    /// <param name="score"></param>
    public void UpdateChanllengeMaxScore(int score)
    {
        // Strictly greater: matching the record writes nothing.
        if (score > challengeMaxScore)
        {
            challengeMaxScore = score;
            PlayerPrefs.SetInt(UConst.KEY_CHANLLENGE_MAX_SCORE, challengeMaxScore);
        }
    }
    #endregion
    /// <summary>
    /// 开始一个关卡
    /// </summary>
    /// <param name="gameType"></param>
    /// <param name="levelId"></param>
    public void StartLevel(GameType gameType, int levelId)
    {
        // Set before playUI.Show, which reads curGameType to pick the timers and curLevel to load
        // the question row.
        curGameType = gameType;
        curLevel = levelId;

        Singleton<UICtrl>.Instance.playUI.Show();

        Singleton<SoundManager>.Instance.PlayAudio(UConst.Sound_Clock, false, 1f);

        Singleton<SDKManager>.Instance.LoadInterAd();
    }
    /// <summary>
    /// 随机获取一个单个关卡信息
    /// </summary>
    /// <returns></returns>
    public SingleLevelData GetRandomSingleLevelData()
    {
        LevelDataData ldata = Util.GetRandomValueInArray<LevelDataData>(levelData.dataArray);

        // Draws a random row, then one random right option and one random wrong option from that
        // row.
        return new SingleLevelData(ldata.Id, ldata.Question, Util.GetRandomValueInArray<string>(ldata.Rightoptions), Util.GetRandomValueInArray<string>(ldata.Wrongoptions));
    }

    public MultipleLevelData GetMultipleLevelData(int id)
    {
        LevelDataData ldata = GetLevelDataDataById(id);
        // GetLevelDataDataById has already logged the missing id; the null result is passed on to
        // the caller.
        if (ldata == null)
        {
            return null;
        }
        return new MultipleLevelData(ldata.Id, ldata.Question, ldata.Rightoptions, ldata.Wrongoptions);
    }


    /// <summary>
    /// 根据id获取关卡信息
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public LevelDataData GetLevelDataDataById(int id)
    {
        // Linear search by Id, so Ids need not match array positions; with duplicate Ids the first
        // match wins.
        int count = levelData.dataArray.Length;
        for (int i = 0; i < count; i++)
        {
            if (levelData.dataArray[i].Id == id)
            {
                return levelData.dataArray[i];
            }
        }
        Debug.LogError("不存在 id为" + id + "的leveldatadata");
        return null;
    }

    public int GetLevelCount()
    {
        return levelData.dataArray.Length;
    }
}
