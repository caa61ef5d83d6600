/*
 * Configures and starts an Android anti-addiction SDK through Unity's AndroidJavaObject bridge,
 * and reacts to its result codes. Awake keeps the object alive across scenes. On Android only,
 * Start builds Java ArrayLists of holiday and workday date strings. CallFcm gets the HykbContext
 * and runs InitSDK on the UI thread. InitSDK builds the SDK config from fixed play-time settings
 * and those lists, initialises the SDK singleton, and stores it so OnDestroy can destroy it. A
 * nested AndroidJavaProxy receives the SDK's onFcm callbacks and either closes the app or shows a
 * toast.
 */
using System.Collections;

using HykbSingleFcm;
using UnityEngine;

public class HYKBFcm : Singleton<HYKBFcm> {
    /// <summary>
    /// Master switch checked by InitDayList, CallFcm and OnDestroy; when it is false, nothing is
    /// built, initialised or destroyed.
    /// </summary>
    public bool OpenFcm = true;

    /// <summary>
    /// Built in InitDayList and passed to the config builder; both lists stay null off Android or
    /// when OpenFcm is false.
    /// </summary>
    private AndroidJavaObject holidayList;
    private AndroidJavaObject workDayList;

    private bool fcmOpen;
    /// <summary>
    /// Set by CallFcm before InitSDK runs; InitSDK reads its activity, so InitSDK depends on
    /// CallFcm having run first.
    /// </summary>
    private HykbContext hykbContext;
    /// <summary>
    /// Kept so OnDestroy can call destroy on the same SDK instance that initSDK was called on.
    /// </summary>
    private AndroidJavaObject fcmSDKObject;
    private bool isHomeOrMenu;

    void Awake() {
        // Keeps this object, and with it the SDK reference, alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    void Start() {
        // AndroidJavaObject needs the Android runtime, so the lists are built only on that
        // platform.
        if (Application.platform == RuntimePlatform.Android) {
            InitDayList();
        }
    }

    // 填充节假日和工作日列表
    private void InitDayList() {
        // Each date is wrapped as a java.lang.String and added with ArrayList.add; the boolean it
        // returns is ignored.
        if (OpenFcm) {
            Debug.Log("add holidayList------");
            holidayList = new AndroidJavaObject("java.util.ArrayList");
            holidayList.Call<bool>("add",new AndroidJavaObject("java.lang.String","2020-06-25"));
            holidayList.Call<bool>("add",new AndroidJavaObject("java.lang.String","2020-06-26"));
            holidayList.Call<bool>("add",new AndroidJavaObject("java.lang.String","2020-06-27"));
            holidayList.Call<bool>("add",new AndroidJavaObject("java.lang.String","2020-10-01"));
            holidayList.Call<bool>("add",new AndroidJavaObject("java.lang.String","2020-10-02"));
            holidayList.Call<bool>("add",new AndroidJavaObject("java.lang.String","2020-10-03"));
            holidayList.Call<bool>("add",new AndroidJavaObject("java.lang.String","2020-10-04"));
            holidayList.Call<bool>("add",new AndroidJavaObject("java.lang.String","2020-10-05"));
            holidayList.Call<bool>("add",new AndroidJavaObject("java.lang.String","2020-10-06"));
            holidayList.Call<bool>("add",new AndroidJavaObject("java.lang.String","2020-10-07"));
            holidayList.Call<bool>("add",new AndroidJavaObject("java.lang.String","2020-10-08"));

            workDayList = new AndroidJavaObject("java.util.ArrayList");
            workDayList.Call<bool>("add",new AndroidJavaObject("java.lang.String","2020-06-28"));
            workDayList.Call<bool>("add",new AndroidJavaObject("java.lang.String","2020-09-27"));
            workDayList.Call<bool>("add",new AndroidJavaObject("java.lang.String","2020-10-10"));
            Debug.Log("add holidayList------finish");
        }
    }

    /// <summary>
    /// Must be called after Start so the day lists exist by the time InitSDK reads them.
    /// </summary>
    public void CallFcm() {
        if (!OpenFcm) {
            // 没有打开则提前返回
            return;
        }

        hykbContext = HykbContext.GetInstance();    // 这行代码必须写 主线程（ 有时子线程会报错） 在Unity场景什么节点都可以 包括子线程
        // 运行到主线程去 这些代码必须要在主线程中运行
        hykbContext.RunOnUIThread(() => {
            // InitSDK runs inside the UI-thread callback rather than on the caller's thread.
            InitSDK();
        });
    }

    public void InitSDK() {
        // The $ in the class name is the JNI form for a nested Java class; each setter returns the
        // builder so the calls chain, and build produces the config object.
        AndroidJavaObject builder = new AndroidJavaObject("com.m3839.fcm.sdk.HykbFcmSDKConfig$Builder");
        Debug.Log("Init hykb fcm start --------1");
        AndroidJavaObject config = builder.Call<AndroidJavaObject>("setNormalPlayTime", 1.5f)
            .Call<AndroidJavaObject>("setHolidayPlayTime", 1.5f)
            .Call<AndroidJavaObject>("setNightStartTime", "22") //设置夜间开始时间
            .Call<AndroidJavaObject>("setNightEndTime", "8")    //设置夜间结束时间
            .Call<AndroidJavaObject>("setDefaultPassword", "8888")    //设置默认的密码
            .Call<AndroidJavaObject>("setContact", "support@mail.example")    //设置作者的联系方式
            .Call<AndroidJavaObject>("setHolidayList", holidayList)    //设置节假日列表
            .Call<AndroidJavaObject>("setWorkdayList", workDayList)    //设置工作日列表
            .Call<AndroidJavaObject>("build");
        // 初始化SDK
        AndroidJavaClass jccFcm = new AndroidJavaClass("com.m3839.fcm.sdk.HykbFcmSDK");
        // getInstance returns the SDK singleton; initSDK receives the current activity, the built
        // config, and the proxy that will receive onFcm callbacks.
        fcmSDKObject = jccFcm.CallStatic<AndroidJavaObject>("getInstance");
        fcmSDKObject.Call("initSDK", hykbContext.GetActivity(), config, new HykbFcmListenerProxy());
        // Debug mode is switched on unconditionally after initialisation.
        fcmSDKObject.Call("setDebug", true);
        Debug.Log("Init hykb fcm end --------");
    }


    void Update() {
    }

    void OnDestroy() {
        if (OpenFcm) {
            // Only reached when InitSDK stored the SDK instance; otherwise there is nothing to
            // destroy.
            if (fcmSDKObject != null) {
                fcmSDKObject.Call("destroy");
                Debug.Log("destroy : 游戏对象被销毁了");
            }
        }
    }

    internal class HykbFcmListenerProxy : AndroidJavaProxy {
        /// <summary>
        /// Implements the Java listener interface; the proxy dispatches Java calls to onFcm by its
        /// name and parameter types.
        /// </summary>
        public HykbFcmListenerProxy() : base("com.m3839.fcm.sdk.IHykbFcmListener") {

        }

        /// <summary>
        /// Branches on the SDK's result code: 1000 closes the game, 1001 to 1003 show a toast, and
        /// any other code is only logged.
        /// </summary>
        private void onFcm(int code, string msg) {
            Debug.Log("code = " + code + ",msg = " + msg);
            // 防沉迷小遮罩弹出框
            if (code == 1000) {
                // Reads the static launchActivity field and always finishes the current activity;
                // only when launchActivity is non-null does it also call exit and quit the app.
                AndroidJavaClass jc = new AndroidJavaClass("com.m3839.fcm.sdk.LaunchActivity");
                AndroidJavaObject launchObject = jc.GetStatic<AndroidJavaObject>("launchActivity");
                HykbContext.GetInstance().GetActivity().Call("finish");
                if (launchObject == null) {
                    Debug.Log("launchobject 为空");
                } else {
                    Debug.Log("launchobject 不为空");
                    launchObject.Call("exit");
                    Application.Quit();
                }
            } else if (code == 1001) {
                // 关闭防沉迷
                ToastUtils.showToast("青少年模式已关闭");
            } else if (code == 1002) {
                // 打开防沉迷
                ToastUtils.showToast("青少年模式已开启");
            } else if (code == 1003) {
                // 游戏未配置找回密码的联系方式，请开发者配置
                ToastUtils.showToast("游戏未设置找回密码联系方式");
            }
        }
    }
   
}
