/*
 * Runs a startup gate for the game. Start begins loading the main scene in the background with
 * activation held back, and plays the splash video; when the video ends, the held load is
 * released. Init runs a network check, an installation status check and a forced-update check,
 * which posts an MD5-signed form to a remote endpoint. It then either shows a blocking panel or
 * hides the UI root and raises a finish event. Activity keys are redeemed through a similar signed
 * request, and the response code becomes a toast message. The device id comes from a timestamp
 * kept in a text file, whose paths InitTextFileDir must set before the file is used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using System.IO;
using UnityEngine.Networking;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

/// <summary>
/// The object persists across scene loads. Start uses videoPlayer and mainScene without null
/// checks, so both must be assigned in the inspector before the object starts.
/// </summary>
public class HYKBManager : Singleton<HYKBManager>
{
    // UI
    public Image bgImage;
    /// <summary>
    /// HideUIRoot hides this and raises the finish event. HideHYKBUIRoot only hides it.
    /// </summary>
    public GameObject uiRoot;
    /// <summary>
    /// Shown only when the install check returns OtherError. If this is null, nothing is shown
    /// there and the UI root stays visible.
    /// </summary>
    public KBJudgePanel kbJudgePanel;
    /// <summary>
    /// Shown only when the server's last client version is newer than Main's curVersion. It is used
    /// without a null check.
    /// </summary>
    public KBUpdatePanel kbUpdatePanel;
    // 请求key地址
    private string activityKeyUrl = "https://huodong.4399.com/hykb/admincdkey/codesapi.php";

    // 请求游戏的相关信息
    private string checkUpdateUrl = "https://huodong3.3839.com/hykb/gave/api/ApiGameActionV2.php";

    /// <summary>
    /// Selects the game id and secure value sent in both requests. A type with no case maps to an
    /// empty id.
    /// </summary>
    public EGameType gameType;

    // 专一性
    public AppCheck.Status kbStatus = AppCheck.Status.Defualt;

    // 领取成功回调
    Action useActivityKeySuccessCallBack;

    /// <summary>
    /// Read only by PlayMovie. The startup path plays through videoPlayer instead.
    /// </summary>
    public string videoUrl;
    /// <summary>
    /// Passed straight to LoadSceneAsync in Start.
    /// </summary>
    public string mainScene;

    /// <summary>
    /// Kept so LoadMainScene can release activation later. It is null until Start runs, and Start
    /// sets it before the video can end.
    /// </summary>
    AsyncOperation gameScene = null;
    public VideoPlayer videoPlayer;

    #region 初始化方法
    /// <summary>
    /// Analytics and performance reporting are switched off before anything else runs on this
    /// object.
    /// </summary>
    private void Awake()
    {
        //关闭统计
        Analytics.enabled = false;
        Analytics.deviceStatsEnabled = false;
        Analytics.initializeOnStartup = false;
        Analytics.limitUserTracking = false;

        PerformanceReporting.enabled = false;

        // A single-mode scene load would otherwise unload this object when the main scene
        // activates, which would stop its coroutines and the key callback.
        DontDestroyOnLoad(gameObject);
        Debug.Log("start main");
    }

    private void Start()
    {
        Debug.Log("-----------开始异步加载场景: " + Time.time);
        // Loading starts before the video so the scene can be ready when playback ends. With
        // activation off, the operation waits at 0.9 progress until LoadMainScene sets it back to
        // true.
        gameScene = SceneManager.LoadSceneAsync(mainScene);
        //加载的场景等待我们按下任意键才开始跳转
        gameScene.allowSceneActivation = false;

        Debug.Log("-----------开始播放视频: " + Time.time);

        // 播放视频
        PlayVideo();

        //text 文件读取设备唯一编号
        InitTextFileDir();
    }

    private List<string> workdayList;
    private List<string> holidayList;
    /// <summary>
    /// 初始化节日
    /// </summary>
    private void InitFCMDay()
    {
        // Each call builds new lists rather than appending, so repeated CallFcm calls never
        // duplicate entries. Entries use the yyyy-MM-dd form.
        workdayList = new List<string>();
        workdayList.Add("2021-02-07");
        workdayList.Add("2021-02-20");
        workdayList.Add("2021-04-25");
        workdayList.Add("2021-05-08");
        workdayList.Add("2021-09-18");
        workdayList.Add("2021-09-26");
        workdayList.Add("2021-10-09");


        holidayList = new List<string>();
        holidayList.Add("2021-01-01");
        holidayList.Add("2021-02-11");
        holidayList.Add("2021-02-12");
        holidayList.Add("2021-02-15");
        holidayList.Add("2021-02-16");
        holidayList.Add("2021-02-17");
        holidayList.Add("2021-04-05");
        holidayList.Add("2021-05-03");
        holidayList.Add("2021-05-04");
        holidayList.Add("2021-05-05");
        holidayList.Add("2021-06-14");
        holidayList.Add("2021-09-20");
        holidayList.Add("2021-09-21");
        holidayList.Add("2021-10-01");
        holidayList.Add("2021-10-04");
        holidayList.Add("2021-10-05");
        holidayList.Add("2021-10-06");
        holidayList.Add("2021-10-07");
    }

    /// <summary>
    /// Both day lists stay null until this runs, so it must come before anything reads them.
    /// </summary>
    public void CallFcm()
    {
        InitFCMDay();
    }

    #endregion

    #region 播放视频和跳转

    /// <summary>
    /// 播放视频
    /// </summary>
    private void PlayVideo()
    {
        // The player object is activated before Play so playback can start.
        videoPlayer.gameObject.SetActive(true);
        videoPlayer.Play();

        // PlayVideo runs once from Start, so one handler is attached. loopPointReached fires each
        // time the clip reaches its end. Each time, the background turns white and the pending
        // scene is allowed to activate.
        videoPlayer.loopPointReached += (VideoPlayer a) =>
        {
            //背景色变回白色
            bgImage.color = Color.white;
            LoadMainScene();
        };
    }
    #endregion

    /// <summary>
    /// 播放视频结束后才执行逻辑
    /// </summary>
    public void Init()
    {
        // The player is hidden regardless of whether the clip finished.
        if (null != videoPlayer)
        {
            videoPlayer.gameObject.SetActive(false);
        }

        // With no network the checks are skipped. The UI root is hidden and the finish event is
        // raised, so play continues offline.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            HideUIRoot();
            Debug.Log("当前设备无网络，直接进游戏");
            return;
        }

        //检测是否在编辑器

        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            // In the Windows editor the installation status check is bypassed and only the update
            // request is sent. Every other platform runs CheckInstall first.
            StartCoroutine(CheckUpdate());
        }
        else
        {
            CheckInstall();
        }
    }

    #region 播放视频和跳转

    /// <summary>
    /// 游戏开始时播放动画
    /// </summary>
    private void PlayMovie()
    {
        Debug.Log("开始播放视频");
        // Plays videoUrl full screen with hidden controls and aspect-fit scaling.
        Handheld.PlayFullScreenMovie(videoUrl, Color.white, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.AspectFit);

        Debug.Log("视频播放结束");
    }
    #endregion

    // 1.验证app是否安装
    private void CheckInstall()
    {
        // The result is kept in kbStatus. Every status except OtherError, including Defualt,
        // continues to the update check.
        kbStatus = AppCheck.CheckApkInstall.checkIsInstall(GetHYKBGameId(gameType));
        Debug.Log("快爆判断返回 ： " + kbStatus);
        if (AppCheck.Status.OtherError != kbStatus)
        {
            Debug.Log("验证通过,开始判断是否强更");
            StartCoroutine(CheckUpdate()); // 进行强更等逻辑协成
        }
        else
        {

            //展示通知界面
            if (null != kbJudgePanel)
            {
                // The judge panel's only button opens the game page and quits. No finish event is
                // raised on this branch.
                kbJudgePanel.Show();
            }
        }
    }

    /// <summary>
    /// 点击按钮请求key值
    /// </summary>
    public void UseActivityKey(string activityKey, bool havePermission, Action successCallBack)
    {
        // Only one pending callback is kept. A second call before the first reply arrives replaces
        // it, so the first success would run the newer callback.
        useActivityKeySuccessCallBack = successCallBack;
        StartCoroutine(UseActivityKeyFinal(activityKey, havePermission));
    }

    IEnumerator UseActivityKeyFinal(string activityKey, bool havePermission)
    {
        // Paths are set again here because GetDeveiceId may read or create the id file and needs
        // fileDir and txtDir to be absolute on a device.
        InitTextFileDir();
        // Trim drops surrounding whitespace from a pasted key. A null key throws here and ends the
        // coroutine before any request is sent.
        activityKey = activityKey.Trim();
        string ac = "checkkey";
        string ts = GetTimeSpan();
        string gid = GetHYKBGameId(gameType);
        string secure = GetHYKBGameSecure(gameType);


        string device = string.Empty;
        if(Application.platform == RuntimePlatform.WindowsEditor)
        {
            // The editor sends a fixed device string because GetDeveiceId needs Android storage
            // paths.
            device = "Test99000876900222";
        }
        else
        {
            device = GetDeveiceId(havePermission);
        }
        // The token hashes the timestamp and key together. For ts 12345 and key ABC the hashed
        // text is #kb212345|ABC$. Codes 101 and 102 in GetKeyCodeTip cover expired requests and
        // token mismatches.
        string needMD5Str = string.Format("#kb2{0}|{1}$", ts, activityKey);
        string token = MD5Str(needMD5Str);

        // Field names are sent exactly as written, so renaming one changes what the server
        // receives.
        WWWForm form = new WWWForm();
        form.AddField("ac", ac);
        form.AddField("ts", ts);
        form.AddField("key", activityKey);
        form.AddField("gid", gid);
        form.AddField("secure", secure);
        form.AddField("device", device);
        form.AddField("token", token);//加密信息
        //通过Post请求的方式发送信息
        UnityWebRequest request = UnityWebRequest.Post(activityKeyUrl, form);
        //目的是让WWW发送出信息并且程序等待
        yield return request.SendWebRequest();
        // Error, status and body are logged on every outcome. A failed request still falls through
        // to parsing.
        Debug.Log(request.error);
        Debug.Log(request.responseCode);
        Debug.Log(request.downloadHandler.text);

        ActivityKeyData akd = null;
        try
        {
            // JsonUtility throws ArgumentException on malformed JSON. That exception is swallowed,
            // and the case is handled below like a failed request.
            akd = JsonUtility.FromJson<ActivityKeyData>(request.downloadHandler.text);
        }
        catch (ArgumentException)
        {
        }
        // A missing body, malformed JSON or a reply without code all collapse to 109, so the
        // player sees the server-error tip.
        if (null == akd || null == akd.code)
        {
            //请求失败或返回无法解析，按服务器出错提示
            akd = new ActivityKeyData();
            akd.code = "109";
        }
        // Only code 100 runs the success callback, and it runs before the toast. Every code
        // produces a toast, and codes GetKeyCodeTip does not list give an empty message.
        if (akd.code.Equals("100"))
        {
            if (null != useActivityKeySuccessCallBack)
            {
                useActivityKeySuccessCallBack();
            }
            HykbSingleFcm.ToastUtils.showToast(GetKeyCodeTip(akd.code));
        }
        else
        {
            HykbSingleFcm.ToastUtils.showToast(GetKeyCodeTip(akd.code));
        }
    }

    IEnumerator CheckUpdate()
    {
        string gameid = GetHYKBGameId(gameType);
        string ts = GetTimeSpan();

        // This string is mixed into the token but is never sent as a form field.
        string key = "YOUR_CHECK_UPDATE_KEY";
        // For gameid 99476, key K and ts 12345, the hashed text is #99476&K*12345|.
        string needMD5Str = string.Format("#{0}&{1}*{2}|", gameid, key, ts);
        string token = MD5Str(needMD5Str);

        WWWForm form = new WWWForm();
        form.AddField("gameid", gameid);
        form.AddField("ac", "readgameversion");
        form.AddField("ts", ts);
        form.AddField("token", token);//加密信息
        //通过Post请求的方式发送信息
        UnityWebRequest request = UnityWebRequest.Post(checkUpdateUrl, form);
        //目的是让WWW发送出信息并且程序等待
        yield return request.SendWebRequest();
        Debug.Log(request.error);
        Debug.Log(request.responseCode);
        Debug.Log(request.downloadHandler.text);

        //Json

        CheckUpdateData cud = null;
        try
        {
            // Malformed JSON throws ArgumentException, which leaves cud null here.
            cud = JsonUtility.FromJson<CheckUpdateData>(request.downloadHandler.text);
        }
        catch (ArgumentException)
        {
        }

        // Every failed branch in both CheckUpdate methods ends in HideUIRoot. An unreachable or
        // broken update service therefore lets the game start instead of blocking it.
        if (null != cud)
        {
            Debug.Log("解析成功 : " + cud.code);
            if (null != cud.result)
            {
                CheckUpdate(cud);
            }
            else
            {
                Debug.Log("result 解析失败");
                HideUIRoot();
            }
        }
        else
        {
            Debug.Log("解析失败");
            HideUIRoot();
        }
    }

    private void CheckUpdate(CheckUpdateData cud)
    {

        // Any code other than 100 is treated as no forced update.
        if ("100".Equals(cud.code))
        {
            if (cud.result != null)
            {
                // A force_update of -1 skips the version comparison entirely.
                if (cud.result.force_update.Equals("-1"))
                {
                    //不强更
                    HideUIRoot();
                    return;
                }

                // Only the last dot-separated part is compared. For last_client_version 1.0.7 the
                // number is 7, which is checked against Main's curVersion.
                string[] versionStrs = cud.result.last_client_version.Split('.');

                if (null != versionStrs && versionStrs.Length > 0)
                {
                    int versionNum = -1;

                    // If that part is not an integer, TryParse sets versionNum to 0, not -1. The
                    // prompt is then skipped unless curVersion is negative.
                    int.TryParse(versionStrs[versionStrs.Length - 1], out versionNum);

                    // Equal versions count as current, so the prompt appears only for a strictly
                    // larger number.
                    if (versionNum <= Singleton<Main>.Instance.curVersion)
                    {
                        Debug.Log("当前版本比较高,不需要弹窗");
                        //不强更
                        HideUIRoot();
                        return;
                    }

                    Debug.Log("版本比较低，需要弹窗");
                    //展示弹窗
                    kbUpdatePanel.Show(cud, () => {
                        Singleton<HYKBManager>.Instance.OpenOnHYKBApp(Singleton<HYKBManager>.Instance.GetHYKBGameId(Singleton<Main>.Instance.gameType));
                    }, () =>
                    {
                        HideUIRoot();
                    });
                }
                else
                {
                    HideUIRoot();
                }
            }
            else
            {
                HideUIRoot();
            }
        }
        else
        {
            //不强更
            HideUIRoot();
        }
    }

    /// <summary>
    /// 获得快爆主业gameId
    /// </summary>
    /// <returns></returns>
    public string GetHYKBGameId(EGameType _gameType)
    {
        // Unlisted types return an empty string, which is then passed unchanged into request
        // fields and page links.
        string gameId = string.Empty;
        switch (_gameType)
        {
            case EGameType.Wonderful:
                gameId = "119818";
                break;
            case EGameType.SuperHero:
                gameId = "117848";
                break;
            case EGameType.TextAdventure:
                gameId = "107864";
                break;
            case EGameType.WarOfHill:
                gameId = "99476";
                break;
            case EGameType.Tempo:
                gameId = "115817";
                break;
            case EGameType.Cowherd:
                gameId = "115285";
                break;
            case EGameType.BusSuccess:
                gameId = "117183";
                break;
            case EGameType.Brain:
                gameId = "112879";
                break;
            default:
                gameId = string.Empty;
                break;
        }

        return gameId;
    }



    /// <summary>
    /// 获得快爆主业url
    /// </summary>
    /// <returns></returns>
    public string GetHYKBGameUrl(EGameType _gameType)
    {
        // Only two types have a page link; all others get an empty string.
        string gameUrl = string.Empty;
        switch (_gameType)
        {
            case EGameType.Wonderful:
                gameUrl = "https://m.3839.com/a/119818.htm";
                break;
            case EGameType.SuperHero:
                gameUrl = "https://m.3839.com/a/117848.htm";
                break;
            default:
                gameUrl = string.Empty;
                break;
        }

        return gameUrl;
    }

    /// <summary>
    /// 获得快爆主业论坛url
    /// </summary>
    /// <returns></returns>
    public string GetHYKBForumUrl(EGameType _gameType)
    {
        // As with the page links, only two types have a forum link.
        string forumUrl = string.Empty;
        switch (_gameType)
        {
            case EGameType.Wonderful:
                forumUrl = "https://bbs.3839.com/forum-14065.htm";
                break;
            case EGameType.SuperHero:
                forumUrl = "https://bbs.3839.com/forum-12635.htm";
                break;
            default:
                break;
        }
        return forumUrl;
    }



    /// <summary>
    /// 快爆secure
    /// </summary>
    /// <param name="_gameType"></param>
    /// <returns></returns>
    string GetHYKBGameSecure(EGameType _gameType)
    {
        // The result is sent as the secure field of the key request only. The update check does
        // not use it.
        string gameSecure = string.Empty;
        switch (_gameType)
        {
            case EGameType.Wonderful:
                gameSecure = "YOUR_GAME_SECURE";
                break;
            case EGameType.SuperHero:
                gameSecure = "";
                break;
            default:
                gameSecure = string.Empty;
                break;
        }
        return gameSecure;
    }




    #region 数据解析
    /// <summary>
    /// Maps server reply codes to player messages. Unlisted codes, such as 113, return an empty
    /// message. 109 is also the fallback used by UseActivityKeyFinal when a reply cannot be parsed.
    /// </summary>
    string GetKeyCodeTip(string code)
    {
        string message = string.Empty;
        switch (code)
        {
            case "100":
                message = "兑换成功";
                break;
            case "101":
                message = "请求过期，请尝试校准你的手机时间。";
                break;
            case "102":
                message = "token错误，请重试！";
                break;
            case "103":
                message = "礼包码格式错误";
                break;
            case "104":
                message = "礼包码不存在或类型错误";
                break;
            case "105":
                message = "礼包码维护中";
                break;
            case "106":
                message = "礼包码尚未开启";
                break;
            case "107":
                message = "礼包码已过期";
                break;
            case "108":
                message = "礼包码已被使用";
                break;
            case "109":
                message = "服务器开小差了，请重试！";
                break;
            case "110":
                message = "请求非法";
                break;
            case "111":
                message = "礼包编号不能为空";
                break;
            case "112":
                message = "112";
                break;
            case "114":
                message = "礼包验证中，请稍后";
                break;
            case "115":
                message = "礼包码不存在";
                break;
            case "116":
                message = "设备号为空或格式错误";
                break;
            default:
                break;
        }
        Debug.Log(string.Format("------code:{0} message{1}", code, message));
        return message;
    }

    #endregion

    #region 方法

    /// <summary>
    /// Hashes the UTF-8 bytes and writes each of the 16 digest bytes as two lowercase hex digits,
    /// giving a 32-character string. Both request tokens are built with this.
    /// </summary>
    string MD5Str(string input)
    {
        System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
        byte[] encrypte = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(input));
        System.Text.StringBuilder enText = new System.Text.StringBuilder();
        for (int i = 0; i < encrypte.Length; i++)
        {
            enText.Append(encrypte[i].ToString("x2"));
        }

        return enText.ToString();
    }

    private string GetTimeSpan()
    {
        // Local time minus 08:00 on the epoch day gives Unix seconds when the device clock is set
        // to UTC+8. In other zones the value shifts by the zone difference. Convert.ToInt64 rounds
        // fractional seconds to the nearest whole second.
        long ts = Convert.ToInt64((System.DateTime.Now - new DateTime(1970, 1, 1, 8, 0, 0, 0)).TotalSeconds);
        return ts.ToString();
    }

    /// <summary>
    /// 获得设备ID
    /// </summary>
    /// <returns></returns>
    private string GetDeveiceId(bool havePermission)
    {
        //几个方案，先试试看
        string android_id = string.Empty;
        // With permission, the id comes from the id file, which InitTxtFile creates on first use.
        // The id stays empty only if uniqueId is still empty after the read.
        if (havePermission == true)
        {
            //1.试试能不能获得设备号
            InitTxtFile();
            if (!string.IsNullOrEmpty(uniqueId))
            {
                android_id = uniqueId;
            }
        }
        else //获得时间戳
        {
            // Without permission, a fresh millisecond count is used on each call and is not
            // written to the file. It still overwrites uniqueId.
            long t = DateTime.Now.Ticks;
            System.DateTime dtFrom = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
            //这样得到的结果，与Date得到的结果是一致的
            long millisecond = (t - dtFrom.Ticks) / 10000; //精确到毫秒

            Debug.Log("当前毫秒时间戳：" + millisecond);


            uniqueId = millisecond.ToString();
            android_id = uniqueId;
        }
        Debug.Log("android_id : " + android_id);
        return android_id;
    }

    #endregion

    #region 播放视频和跳转
    /// <summary>
    /// 执行跳转主场景
    /// </summary>
    private void LoadMainScene()
    {
        // Lets the pending load finish and replace the current scene. Start guarantees gameScene
        // exists, because the load begins before the video is played.
        Debug.Log("-----------切场景: " + Time.time);

        //读取完成后自动切换场景
        gameScene.allowSceneActivation = true;
    }

    // 隐藏 UIROOT
    private void HideUIRoot()
    {
        // The finish event tells other listeners the gate is done. HideHYKBUIRoot hides the root
        // without sending it.
        uiRoot.gameObject.SetActive(false);
        Singleton<HKEvent.EventManager>.Instance.PushEvent(UConst.Event_HYKBLogicFinish, null, null);
    }

    /// <summary>
    /// 隐藏uiRoot,供自闭环使用
    /// </summary>
    public void HideHYKBUIRoot()
    {
        uiRoot.gameObject.SetActive(false);
    }

    public void OpenOnHYKBApp(string gameId)
    {
        //在unity当中使用androidjavaclass 获取java当中的类
        AndroidJavaClass jc = null;
        try
        {
            // The Java class name is Main's identifier followed by .App. If construction throws,
            // jc stays null and the game's web page for gameId is opened instead.
            jc = new AndroidJavaClass(Singleton<Main>.Instance.identifier + ".App");
        }
        catch (Exception)
        {
        }

        if (null == jc)
        {
            //打开一个URL链接
            Application.OpenURL(string.Format("https://www.3839.com/a/{0}.htm", gameId));
            return;
        }

        Debug.Log("call OpenOnHYKB");
        // Passes the game id to the static Java method OpenOnHYKB.
        jc.CallStatic("OpenOnHYKB", gameId);
    }
    #endregion

    #region 读取文件
    /// <summary>
    /// These are relative defaults. In the Windows editor InitTextFileDir returns early, so they
    /// keep these values.
    /// </summary>
    private string fileDir = "/hkeygame";
    private string txtDir = "/selvilin.txt";
    /// <summary>
    /// Cached device id. It is set by reading the file, by creating a new file, or by the
    /// no-permission timestamp path.
    /// </summary>
    private string uniqueId = "";

    void InitTextFileDir()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }

        // Builds both paths on the external storage directory reported by android.os.Environment.
        // This runs from Start and again before every key request.
        AndroidJavaObject jc = new AndroidJavaObject("android.os.Environment");
        string path = jc.CallStatic<AndroidJavaObject>("getExternalStorageDirectory").Call<string>("getAbsolutePath");
        fileDir = path + "/hkeygame";
        txtDir = fileDir + "/selvilin.txt";
        Debug.Log("---------------------------" + fileDir);
        Debug.Log("---------------------------" + txtDir);
    }

    void InitTxtFile()
    {
        // The folder is created first because the text file cannot be created inside a missing
        // directory. An existing file is read; otherwise a new id is written, so the id persists
        // between runs while the file remains.
        if (!Directory.Exists(fileDir))
        {
            Directory.CreateDirectory(fileDir);
            Debug.Log("------ 创建filedir " + fileDir);
        }

        if (!File.Exists(txtDir))
        {
            InitSelviLinTxt();
        }
        else
        {
            ReadSelviLinTxt();
        }
    }

    void InitSelviLinTxt()
    {
        // Writes a single line with no newline, in the form utid:<milliseconds>. For 1234 ms the
        // file holds utid:1234, which is the prefix ReadSelviLinTxt looks for.
        long t = DateTime.Now.Ticks;
        System.DateTime dtFrom = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
        //这样得到的结果，与Date得到的结果是一致的
        long millisecond = (t - dtFrom.Ticks) / 10000; //精确到毫秒

        Debug.Log("当前毫秒时间戳：" + millisecond);


        uniqueId = millisecond.ToString();

        string timeStampStr = string.Format("utid:{0}", millisecond);

        StreamWriter sw = File.CreateText(txtDir);
        Debug.Log("开始写入时间戳utid：" + timeStampStr);
        sw.Write(timeStampStr);
        sw.Flush();
        sw.Close();
        Debug.Log("完成写入时间戳utid：" + timeStampStr);
    }

    void ReadSelviLinTxt()
    {
        Debug.Log("读取关卡数据");
        string[] readStr;
        readStr = File.ReadAllLines(txtDir);

        // An empty file leaves uniqueId unchanged.
        if (null != readStr && readStr.Length > 0)
        {
            int strLength = readStr.Length;


            for (int i = 0; i < strLength; i++)
            {
                string str = readStr[i];
                Debug.Log(string.Format("读取的第{0}条数据为：{1}", i, str));
                // If several lines start with utid:, the last one wins. Replace removes every
                // occurrence of the prefix, not only the leading one.
                if (str.StartsWith("utid:"))
                {
                    uniqueId = str.Replace("utid:", "");
                }
            }
        }
        else
        {
            Debug.Log("读取失败");
        }

    }


    #endregion
}

/// <summary>
/// 激活码请求数据
/// </summary>
[Serializable]
public class ActivityKeyData
{
    /// <summary>
    /// Field names must match the JSON keys JsonUtility fills. Only code is read.
    /// </summary>
    public string code;
    public string msg;
}

/// <summary>
/// 强更检查数据
/// </summary>
[Serializable]
public class CheckUpdateData
{
    /// <summary>
    /// CheckUpdate reads code first and uses result only when code is 100.
    /// </summary>
    public string code;
    public CheckUpdateResultData result;
}

[Serializable]
public class CheckUpdateResultData
{
    public string msg;
    public string download_url;
    /// <summary>
    /// Values seen in the code are -1 (no prompt), 1 (cancel hidden) and 2 (cancel shown).
    /// </summary>
    public string force_update;
    public string tiptxt;
    public string last_client_version;
}
