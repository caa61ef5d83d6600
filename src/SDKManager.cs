/*
 * Creates one child GameObject for each enabled ad or analytics SDK at startup, and routes reward
 * video, interstitial and banner requests to a provider. Reward video and interstitial providers
 * are picked round-robin from inspector-filled queues. Each queue has its own cursor that wraps
 * back to zero. SdkData loads the SDKData asset lazily on first access.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SDKManager : Singleton<SDKManager>
{
    // 1.选择SDK平台
    public bool Admob;
    public bool AdmobTest;
    public bool Gad;
    public bool Umeng;
    public bool TT;
    public bool UnityAds;

    // 2.获得数据
    private SDKData sdkData;
    /// <summary>
    /// The first read loads and caches the asset. If it is missing or not an SDKData, the as-cast
    /// yields null and the next read tries the load again.
    /// </summary>
    public SDKData SdkData
    {
        get
        {
            if (null == sdkData)
            {
                sdkData = Resources.Load("SDKData") as SDKData;
            }

            return sdkData;
        }
    }

    //默认banner的广告平台
    public EADType bannerAdType = EADType.Gad;

    /// <summary>
    /// 激励视频的队列
    /// </summary>
    public List<EADType> rewardVideoQueue = new List<EADType>();

    /// <summary>
    /// ios使用激励视频的队列
    /// </summary>
    public List<EADType> iosRewardVideoQueue = new List<EADType>();

    /// <summary>
    /// 插屏视频的队列
    /// </summary>
    public List<EADType> interQueue = new List<EADType>();

    /// <summary>
    /// ios插屏视频的队列
    /// </summary>
    public List<EADType> iosInterQueue = new List<EADType>();

    /// <summary>
    /// Advances only when an ad is shown. IsRewardVideoReady peeks at the same slot without moving
    /// it.
    /// </summary>
    private int curRewardVideoIndex;
    private int curInterIndex;

    public delegate void RewardVideoCallBack();

    /// <summary>
    /// Holds the reward for the current show. It is cleared after the Gad ad invokes it.
    /// </summary>
    private RewardVideoCallBack rewardVideoCallBack;

    private void Awake()
    {
        // The SDK objects are parented here, so they live across scene loads with this object.
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        InitSdk();
    }

    /// <summary>
    /// Each enabled flag adds a named child under this object.
    /// </summary>
    void InitSdk()
    {
        if (Admob)
        {
            GameObject admobObject = new GameObject();
            admobObject.name = "AdmobSDK";
            admobObject.AddComponent<AdmobSDK>();
            Debug.Log("admobtest" + AdmobTest);
            SetParent(admobObject);
        }

        if (UnityAds)
        {
            GameObject unityAdsObject = new GameObject();
            unityAdsObject.name = "UnityAdsSDK";
            unityAdsObject.AddComponent<UnityAdsSDK>();
            SetParent(unityAdsObject);
        }

        if (Gad)
        {
            GameObject gdtObject = new GameObject();
            gdtObject.name = "GdtSDK";
            gdtObject.AddComponent<GdtSDK>();
            SetParent(gdtObject);
        }

        if (Umeng)
        {
            GameObject umengObject = new GameObject();
            umengObject.name = "UMengSDK";
            umengObject.AddComponent<UmengSDK>();
            SetParent(umengObject);
        }

        if (TT)
        {
            GameObject ttObject = new GameObject();
            ttObject.name = "TTSDK";
            SetParent(ttObject);
        }
    }

    void SetParent(GameObject obj)
    {
        obj.transform.SetParent(this.transform);
    }

    #region 激励视频广告

    /// <summary>
    /// 加载激励视频
    /// </summary>
    public void LoadRewardVideo()
    {
        // Preloads every enabled provider regardless of queue order, so whichever one the queue
        // picks next may already be ready.
        if (Gad)
        {
            LoadGadRewardVideo();
        }

        if (TT)
        {
            LoadTTRewardVideo();
        }

        if (Admob)
        {
            LoadAdmobRewardVideo();
        }

    }

    /// <summary>
    /// 展示激励视频
    /// </summary>
    public void ShowRewardVideo(RewardVideoCallBack callback)
    {
        rewardVideoCallBack = callback;
        // The cursor advances before it is known whether the ad can show, so a provider that is
        // not ready still uses up its turn.
        EADType rewardVideoType = GetNextRewardVideoType();
        if (rewardVideoType == EADType.Gad)
        {
            ShowGadRewardVideo();
        }
        else if (rewardVideoType == EADType.TT)
        {
            ShowTTRewardVideo();
        }
        else if (rewardVideoType == EADType.Admob)
        {
            ShowAdmobRewardVideo();
        }
    }

    /// <summary>
    /// 广告是否准备好了
    /// </summary>
    public bool IsRewardVideoReady()
    {
        bool value = true;

        // Uses a local copy of the cursor with the same wrap rule, so it reports on the provider
        // ShowRewardVideo would pick next. Any provider other than Gad reports true.
        int index = curRewardVideoIndex;
        if (index >= rewardVideoQueue.Count)
        {
            index = 0;
        }
        EADType rewardVideoType = rewardVideoQueue[index];
        if (rewardVideoType == EADType.Admob)
        {
        }
        else if (rewardVideoType == EADType.Gad)
        {
            value = GdtSDK.Instance.IsRewardVideoReady();
        }
        return value;
    }

    #region GAD

    /// <summary>
    /// 加载GadReward
    /// </summary>
    private void LoadGadRewardVideo()
    {
        // Skips the request when an ad is already loaded.
        if (!GdtSDK.Instance.IsRewardVideoReady())
        {
            GdtSDK.Instance.LoadReardVideoAd(false);
        }
    }

    /// <summary>
    /// 展示Gad激励视频
    /// </summary>
    private void ShowGadRewardVideo()
    {
        if (GdtSDK.Instance.IsRewardVideoReady())
        {
            // On completion the callback runs once and is then cleared, so a later completion
            // cannot grant the reward twice. A new ad is then requested for the next show.
            GdtSDK.Instance.ShowRewardVideoAd(() =>
            {
                if (null != rewardVideoCallBack)
                {
                    rewardVideoCallBack();
                }
                rewardVideoCallBack = null;
                LoadRewardVideo();
            });
        }
        else
        {
            // When the ad is not ready, the player gets a toast and a reload is started. The
            // stored callback stays until the next ShowRewardVideo replaces it.
            ToastPlugin.ToastHelper.ShowToast("广告还没准备好(G)", false);
            LoadRewardVideo();
        }
    }

    #endregion


    #region TT

    /// <summary>
    /// 加载 TTRewardVideo
    /// </summary>
    private void LoadTTRewardVideo()
    {
    }

    /// <summary>
    /// 展示TT激励视频
    /// </summary>
    private void ShowTTRewardVideo()
    {
    }

    #endregion

    #region Admob

    /// <summary>
    /// 加载AdmobRewardVideo
    /// </summary>
    private void LoadAdmobRewardVideo()
    {
    }


    /// <summary>
    /// 展示AdmobRewardVideo
    /// </summary>
    private void ShowAdmobRewardVideo()
    {
    }

    #endregion
    #endregion

    #region 插屏广告

    /// <summary>
    /// 加载插屏广告
    /// </summary>
    public void LoadInterAd()
    {

        if (Gad)
        {
            // Only the Gad flag triggers an interstitial load.
            GdtSDK.Instance.LoadInterAd(false);
        }
    }

    /// <summary>
    /// 展示插屏广告
    /// </summary>
    public void ShowInterAd()
    {
        // As with reward videos, the interstitial cursor advances even when the chosen provider
        // does not show anything.
        EADType interType = GetNextInterType();
        if (interType == EADType.Gad)
        {
            GdtSDK.Instance.ShowInterAd();
        }
        else if (interType == EADType.TT)
        {
        }
        else if (interType == EADType.Admob)
        {

        }

    }



    #endregion

    #region Banner

    public void ShowBanner()
    {
        if (bannerAdType == EADType.Gad)
        {
            GdtSDK.Instance.LoadAndShowBanner();
        }
    }

    public void HideBanner()
    {
        if (bannerAdType == EADType.Gad)
        {
            GdtSDK.Instance.CloseBannerAdView();
        }

    }
    #endregion

    /// <summary>
    /// 获得下一个展示的广告类型
    /// </summary>
    /// <returns></returns>
    EADType GetNextRewardVideoType()
    {
        // Wraps before reading. With three entries the cursor goes 0, 1, 2 and the fourth call
        // resets to 0. An empty queue makes the indexer throw ArgumentOutOfRangeException.
        if (curRewardVideoIndex >= rewardVideoQueue.Count)
        {
            curRewardVideoIndex = 0;
        }
        EADType value = rewardVideoQueue[curRewardVideoIndex];
        curRewardVideoIndex++;
        return value;
    }

    /// <summary>
    /// 获得下一个展示的广告类型
    /// </summary>
    /// <returns></returns>
    EADType GetNextInterType()
    {
        // Uses the same wrap-then-advance rule on its own cursor, independent of the reward video
        // rotation.
        if (curInterIndex >= interQueue.Count)
        {
            curInterIndex = 0;
        }
        EADType value = interQueue[curInterIndex];
        curInterIndex++;
        return value;
    }
}
