/*
 * Wraps the Tencent GDT ad SDK for interstitial, rewarded video and banner ads behind one
 * singleton. On Start it copies the placement ids from SDKManager's SdkData, then initialises the
 * SDK with the app id. Interstitial and rewarded ads follow a load-then-show cycle. Load builds a
 * new ad object with a private listener, and that listener's OnAdLoaded sets a static ready flag.
 * Show plays the ad only when both the object and the flag are set, then clears the flag so the
 * next show needs a fresh load. For rewarded video, the caller's callback is kept in a static
 * field that the listener invokes from OnRewarded.
 */
using Tencent.GDT;
using UnityEngine;

public class GdtSDK : Singleton<GdtSDK>
{
    /// <summary>
    /// Static so the nested listener classes, which hold no reference to this instance, can log
    /// under the same tag as the outer class.
    /// </summary>
    private static string TagForLog = "GDT_Unity";

    //鹅SDK广告控制部分
    public string appid;//SDK申请下来的appid
    public string bannerPosId; //bannerId
    public string intersititialPosId; //插屏广告id
    public string rewardVideoPosId;//视频广告id
    public string nativeExpressPosId; //模板插屏广告id

    /// <summary>
    /// Replaced with a new object by each LoadInterAd call that is not cut short by an already
    /// loaded ad.
    /// </summary>
    private UnifiedInterstitialAd interAd;

    private RewardVideoAd rewardVideoAd;

    public delegate void RewardVideoCallBack();

    /// <summary>
    /// Static so the nested RewardVideoADListener can invoke it from OnRewarded without an instance
    /// reference.
    /// </summary>
    private static RewardVideoCallBack rewardVideoCallBack;

    /// <summary>
    /// InitID must run before InitSDK, because InitSDK passes appid, which InitID has just filled
    /// in.
    /// </summary>
    void Start()
    {
        InitID();
        InitSDK();
    }

    /// <summary>
    /// Overwrites all five ids from SDKManager's SdkData, so any values set on the public fields
    /// beforehand are replaced; the interstitial and banner ids come from the V2 entries.
    /// </summary>
    private void InitID()
    {
        appid = Singleton<SDKManager>.Instance.SdkData.gadAPPID;
        intersititialPosId = Singleton<SDKManager>.Instance.SdkData.gadInterteristalPosIDV2;
        rewardVideoPosId = Singleton<SDKManager>.Instance.SdkData.gadRewardVideoPosID;
        bannerPosId = Singleton<SDKManager>.Instance.SdkData.gadBannerPosIDV2;
        nativeExpressPosId = Singleton<SDKManager>.Instance.SdkData.gadNativeExpressPosId;
    }

    /** 
    * 创建GDTManager对象
    * GDTSDK初始化
    */
    public void InitSDK()
    {
        // 只需要初始化一次
        GDTSDKManager.Init(appid);
    }

    /// <summary>
    /// Set to true only by UnifiedInterstitialAdListener.OnAdLoaded and cleared by LoadInterAd and
    /// ShowInterAd.
    /// </summary>
    private static bool isInterAdLoaded = false;

    /** 检查当前设备插屏广告是否可用 */
    public bool IsInterAdReady()
    {
        // Both checks matter: interAd is null before the first load, and the flag is false between
        // LoadAd and OnAdLoaded and again after each show.
        if (interAd == null || !isInterAdLoaded)
        {
            Debug.unityLogger.Log(TagForLog, "InterAd Is Not Ready");
            return false;
        }
        Debug.unityLogger.Log(TagForLog, "InterAd Is Ready");
        return true;
    }

    /** 加载插屏广告。注意：请保证应用处于Active状态！*/ 
    public void LoadInterAd(bool videoMuted = false)
    {
        // Returning early keeps a loaded but unshown ad from being replaced by a new request.
        if (IsInterAdReady())
        {
            return;
        }
        Debug.unityLogger.Log(TagForLog, "Call LoadInterAd");
        // Reset so IsInterAdReady reports false until the new ad's listener reports OnAdLoaded.
        isInterAdLoaded = false;
        interAd = new UnifiedInterstitialAd(intersititialPosId);
        // 注册Ad状态监听
        interAd.SetListener(new UnifiedInterstitialAdListener());
        // 加载视频时是否静音,默认不静音
        interAd.SetVideoMuted(videoMuted);
        // 调用loadInterstitialAd加载插屏广告
        interAd.LoadAd();
    }

    /** 在合适的时机展示广告,此处应该插入一个过场动画或者在游戏界面的切换处展示广告 */
    public void ShowInterAd()
    {
        if (IsInterAdReady())
        {
            interAd.Show();
            // Cleared right after Show, so a second ShowInterAd call does not show the same ad
            // object again; it takes the else branch and starts a new load instead.
            isInterAdLoaded = false;
            Debug.unityLogger.Log(TagForLog, "Call ShowInterAd");
        }
        else
        {
            // With nothing ready, this call only starts a load; the caller must call ShowInterAd
            // again once loading has finished.
            LoadInterAd();
        }
    }

    private static bool isRewardVideoLoaded = false;

    /** 检查激励视频广告是否可用 */
    public bool IsRewardVideoReady()
    {
        // Same rule as the interstitial: false until the listener's OnAdLoaded has run for the
        // current ad, and false again after each show.
        if (rewardVideoAd == null || !isRewardVideoLoaded)
        {
            return false;
        }
        return true;
    }

    /** 加载激励视频广告。注意：请保证应用处于Active状态！*/
    public void LoadReardVideoAd(bool videoMuted = false)
    {
        // Unlike LoadInterAd, there is no readiness check first, so a loaded but unshown reward ad
        // is discarded and replaced.
        isRewardVideoLoaded = false;
        rewardVideoAd = new RewardVideoAd(rewardVideoPosId);
        // 注册Ad状态监听
        rewardVideoAd.SetListener(new RewardVideoADListener());
        // 激励视频加载视频时是否静音,默认不静音
        rewardVideoAd.SetVideoMuted(videoMuted);
        rewardVideoAd.LoadAd();
    }

    /** 展示激励视频广告 */
    public void ShowRewardVideoAd(RewardVideoCallBack callback)
    {
        // Cleared first so a callback from an earlier show cannot fire for this one; when no ad is
        // ready, nothing is shown and the given callback is never called.
        rewardVideoCallBack = null;
        if (IsRewardVideoReady())
        {
            // Stored before ShowAD so it is in place when the listener's OnRewarded runs.
            rewardVideoCallBack = callback;
            rewardVideoAd.ShowAD();
            isRewardVideoLoaded = false;
        }
    }

    private UnifiedBannerAd banner;

    public void LoadAndShowBanner()
    {
        // Each call closes the banner shown before it, then builds a new one.
        CloseBannerAdView();
        // AdSize is given 375 by 60; the new banner is loaded and shown in one call, and its
        // Android native view is then passed to AndroidDemoUtils.ShowView.
        banner = new UnifiedBannerAd(bannerPosId, new AdSize(375, 60));
        banner.SetListener(new BannerAdListener());
        banner.LoadAndShowAd();
        AndroidDemoUtils.ShowView(banner.GetAndroidNativeView(), true);
    }

    /** 关闭bannerview */
    public void CloseBannerAdView()
    {
        // Nothing to close before the first LoadAndShowBanner call has created a banner.
        if (banner == null) {
            return;
        }
        banner.CloseAd();
    }

    /// <summary>
    /// Only OnAdLoaded changes state; the other callbacks only log, and an error leaves
    /// isInterAdLoaded false.
    /// </summary>
    private class UnifiedInterstitialAdListener : IUnifiedInterstitialAdListener
    {
        public void OnAdClicked()
        {
            Debug.unityLogger.Log(TagForLog, "Inter OnAdClicked");
        }

        public void OnAdClosed()
        {
            Debug.unityLogger.Log(TagForLog, "Inter OnAdClosed");
        }

        public void OnAdExposured()
        {
            Debug.unityLogger.Log(TagForLog, "Inter OnAdExposured");
        }

        public void OnAdLeaveApp()
        {
            Debug.unityLogger.Log(TagForLog, "Inter OnAdLeaveApp");
        }

        public void OnAdLoaded()
        {
            // 广告加载成功会回调该方法，表示广告请求成功，将要开始下载视频或图片素材。在收到该回调后，可以调用getECPM()查看价格。
            // 如果这次请求的广告为视频广告，则视频下载完毕后会回调onVideoCached()
            isInterAdLoaded = true;
            Debug.unityLogger.Log(TagForLog, "Inter OnAdLoaded");
        }

        public void OnAdShown()
        {
            Debug.unityLogger.Log(TagForLog, "Inter OnAdShown");
        }

        public void OnError(AdError error)
        {
            // The ready flag is left unchanged, so IsInterAdReady keeps returning false until a
            // later load succeeds.
            Debug.unityLogger.Log(TagForLog, "Inter OnError:" + error.GetErrorMsg());
        }

        public void OnVideoCached()
        {
            // 视频缓存完毕
            Debug.unityLogger.Log(TagForLog, "OnVideoCached");
        }

        public void OnVideoCompleted()
        {
            // 当广告为视频广告时，该回调在视频素材播放完毕时触发
            Debug.unityLogger.Log(TagForLog, "Inter OnVideoCompleted");
        }

        public void OnVideoDetailPageClosed()
        {
            Debug.unityLogger.Log(TagForLog, "Inter OnVideoDetailPageClosed");
        }

        public void OnVideoDetailPageShown()
        {
            Debug.unityLogger.Log(TagForLog, "Inter OnVideoDetailPageShown");
        }

        public void OnVideoError()
        {
            Debug.unityLogger.Log(TagForLog, "Inter OnVideoError");
        }

        public void OnVideoInit()
        {
            // 视频素材初始化成功，视频素材无此回调
            Debug.unityLogger.Log(TagForLog, "Inter OnVideoInit");
        }

        public void OnVideoLoading()
        {
            // 视频loading
            Debug.unityLogger.Log(TagForLog, "Inter OnVideoLoading");
        }

        public void OnVideoPaused()
        {
            // 视频暂停
            Debug.unityLogger.Log(TagForLog, "Inter OnVideoPaused");
        }

        public void OnVideoStarted()
        {
            // 视频开始播放回调
            Debug.unityLogger.Log(TagForLog, "Inter OnVideoStarted");
        }
    }

    /// <summary>
    /// Sets isRewardVideoLoaded on load and runs the stored reward callback in OnRewarded; the
    /// other callbacks only log.
    /// </summary>
    private class RewardVideoADListener : IRewardVideoAdListener
    {
        public void OnAdClicked()
        {
            Debug.unityLogger.Log(TagForLog, "RewardVideo OnAdClicked");
        }

        public void OnAdClosed()
        {
            Debug.unityLogger.Log(TagForLog, "RewardVideo OnAdClosed");
        }

        public void OnAdExposured()
        {
            Debug.unityLogger.Log(TagForLog, "RewardVideo OnAdExposured");
        }

        public void OnAdLoaded()
        {
            // This is what makes IsRewardVideoReady return true and lets ShowRewardVideoAd show
            // the ad.
            isRewardVideoLoaded = true;
            Debug.unityLogger.Log(TagForLog, "RewardVideo OnAdLoaded");
        }

        public void OnAdShown()
        {
            Debug.unityLogger.Log(TagForLog, "RewardVideo OnAdShown");
        }

        public void OnError(AdError error)
        {
            // Unlike the interstitial listener, this one leaves the error message out of the log.
            Debug.unityLogger.Log(TagForLog, "RewardVideo OnError");
        }

        public void OnRewarded()
        {
            // 视频达到激励条件
            if (rewardVideoCallBack != null)
            {
                // Runs the callback stored by the latest ShowRewardVideoAd; it is not cleared here
                // and stays set until the next ShowRewardVideoAd call.
                rewardVideoCallBack();
            }

            Debug.unityLogger.Log(TagForLog, "RewardVideo OnRewarded");
        }

        public void OnVideoCached()
        {
            Debug.unityLogger.Log(TagForLog, "RewardVideo OnVideoCached");
        }

        public void OnVideoCompleted()
        {
            Debug.unityLogger.Log(TagForLog, "RewardVideo OnVideoCompleted");
        }
    }

    /// <summary>
    /// Only logs; banners keep no loaded flag because LoadAndShowBanner shows them directly.
    /// </summary>
    private class BannerAdListener : IUnifiedBannerAdListener
    {
        public void OnAdClicked()
        {
            Debug.unityLogger.Log(TagForLog, "Banner OnAdClicked");
        }

        public void OnAdClosed()
        {
            Debug.unityLogger.Log(TagForLog, "Banner OnAdClosed");
        }

        public void OnAdExposured()
        {
            Debug.unityLogger.Log(TagForLog, "Banner OnAdExposured");
        }

        public void OnAdLeaveApp()
        {
            Debug.unityLogger.Log(TagForLog, "Banner OnAdLeaveApp");
        }

        public void OnAdLoaded()
        {
            Debug.unityLogger.Log(TagForLog, "Banner OnAdLoaded");
        }

        public void OnDetailPageClosed()
        {
            Debug.unityLogger.Log(TagForLog, "Banner OnDetailPageClosed");
        }

        public void OnDetailPageShown()
        {
            Debug.unityLogger.Log(TagForLog, "Banner OnDetailPageShown");
        }

        public void OnError(AdError error)
        {
            Debug.unityLogger.Log(TagForLog, "Banner OnError");
        }
    }

}
