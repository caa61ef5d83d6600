// Stand-in for the GDT ad SDK (Tencent.GDT). Its ad network always fills: an ad loads at once
// and calls the listener's OnAdLoaded; a show prints and calls the listener as a real show does.
using UnityEngine;

namespace Tencent.GDT
{
    public static class GDTSDKManager
    {
        public static void Init(string appId)
        {
            ConsoleHost.Print("GDT Init " + appId);
        }
    }

    public class AdError
    {
        readonly string message;

        public AdError(string message)
        {
            this.message = message;
        }

        public string GetErrorMsg()
        {
            return message;
        }
    }

    public class AdSize
    {
        public readonly int width;
        public readonly int height;

        public AdSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public interface IUnifiedInterstitialAdListener
    {
        void OnAdLoaded();
        void OnAdShown();
        void OnAdExposured();
        void OnAdClosed();
    }

    public interface IRewardVideoAdListener
    {
        void OnAdLoaded();
        void OnAdShown();
        void OnAdExposured();
        void OnVideoCompleted();
        void OnRewarded();
        void OnAdClosed();
    }

    public interface IUnifiedBannerAdListener
    {
        void OnAdLoaded();
        void OnAdExposured();
        void OnAdClosed();
    }

    public class UnifiedInterstitialAd
    {
        readonly string posId;
        IUnifiedInterstitialAdListener listener;

        public UnifiedInterstitialAd(string posId)
        {
            this.posId = posId;
        }

        public void SetListener(IUnifiedInterstitialAdListener listener)
        {
            this.listener = listener;
        }

        /// <summary>
        /// Ignores the muted flag, as the reward video's SetVideoMuted also does, since no video
        /// plays here; the SDK's call mutes the ad's video.
        /// </summary>
        public void SetVideoMuted(bool muted)
        {
        }

        public void LoadAd()
        {
            listener.OnAdLoaded();
        }

        public void Show()
        {
            ConsoleHost.Print("GDT interstitial ad " + posId + " shown");
            listener.OnAdShown();
            listener.OnAdExposured();
            listener.OnAdClosed();
        }
    }

    public class RewardVideoAd
    {
        readonly string posId;
        IRewardVideoAdListener listener;

        public RewardVideoAd(string posId)
        {
            this.posId = posId;
        }

        public void SetListener(IRewardVideoAdListener listener)
        {
            this.listener = listener;
        }

        public void SetVideoMuted(bool muted)
        {
        }

        public void LoadAd()
        {
            listener.OnAdLoaded();
        }

        public void ShowAD()
        {
            ConsoleHost.Print("GDT reward video " + posId + " shown");
            listener.OnAdShown();
            listener.OnAdExposured();
            listener.OnVideoCompleted();
            listener.OnRewarded();
            listener.OnAdClosed();
        }
    }

    public class UnifiedBannerAd
    {
        readonly string posId;
        readonly AdSize size;
        IUnifiedBannerAdListener listener;

        public UnifiedBannerAd(string posId, AdSize size)
        {
            this.posId = posId;
            this.size = size;
        }

        public void SetListener(IUnifiedBannerAdListener listener)
        {
            this.listener = listener;
        }

        public void LoadAndShowAd()
        {
            listener.OnAdLoaded();
            ConsoleHost.Print("GDT banner " + posId + " " + size.width + "x" + size.height + " shown");
            listener.OnAdExposured();
        }

        public AndroidJavaObject GetAndroidNativeView()
        {
            return new AndroidJavaObject("com.qq.e.ads.banner2.UnifiedBannerView." + posId);
        }

        public void CloseAd()
        {
            ConsoleHost.Print("GDT banner " + posId + " closed");
            listener.OnAdClosed();
        }
    }

    public static class AndroidDemoUtils
    {
        public static void ShowView(AndroidJavaObject view, bool top)
        {
            ConsoleHost.Print("GDT ShowView " + view + (top ? " top" : " bottom"));
        }
    }
}
