/*
 * Configuration asset holding ad, analytics, sharing and crash-reporting identifiers, grouped by
 * SDK and by platform. SDKManager loads it from Resources by the name SDKData, so the asset must
 * sit in a Resources folder under that name. Values are entered in the inspector and stored in the
 * asset.
 */
using UnityEngine;

#region 静态数据设置

//终极APP SDK 配置文件

public class SDKData : ScriptableObject
{
    // 1. 聚合统计
    public string appName;
    public string tdID;

    #region AdmobSDK
    //2. Admob SDK

    //2.1.admob android 参数
    public string admobAndroidAppID;
    public string admobAndroidBannerID;
    public string admobAndroidInterstitialID;
    public string admobAndroidRewardVideoID;
    public string admobAndroidNatieID;

    //2.2.admob ios 参数
    public string admobIOSAppID;
    public string admobIOSBannerID;
    public string admobIOSInterstitialID;
    public string admobIOSRewardVideoID;
    public string admobIOSNatieID;
    #endregion

    // MTA
    public string mtaAndroidAppKey;
    public string mtaIOSAppKey;

    // UnityAds
    public string unityAdsAndroidGameId;
    public string unityAdsIOSGameId;

    // 3. GAD SDK
    public string gadAPPID;
    /// <summary>
    /// The GAD group keeps V2 banner and interstitial positions alongside the originals.
    /// </summary>
    public string gadBannerPosID;
    public string gadInterteristalPosID;
    public string gadBannerPosIDV2;
    public string gadInterteristalPosIDV2;
    public string gadRewardVideoPosID;
    public string gadSplashPosID;
    public string gadNativeExpressPosId;
    /// <summary>
    /// The iOS GAD values cover only the app, the V2 interstitial and banner, reward video and
    /// native express positions.
    /// </summary>
    public string gadIOSAPPID;
    public string gadIOSInterPosIDV2;
    public string gadIOSBannerPosIDV2;
    public string gadIOSReweardVideoPosID;
    public string gadIOSNativeExpressPosID;

    // 4. 分享SDK
    public int mtpGameId;
    public string mtpAppKey;


    // 5.友盟SDK
    public string umAndroidKey;
    public string umIOSKey;

    //6.Bugly SDK
    public string buglyAndroidId;
    public string buglyIOSId;

    //6.云盟SDK
    public string ymAppid;
    public string ymBannerId;
    public string ymInterImageId;
    public string ymInterVideoId;
    public string ymRewardVideoId;

    //7.TT SDK
    public string ttAppid;
    public string ttBannerCodeId;
    public string ttInterCodeId;
    public string ttRewardVideoCodeId;

    //IOS7.TT SDK
    public string ttIOSAppid;
    public string ttIOSBannerCodeId;
    public string ttIOSInterCodeId;
    public string ttIOSRewardVideoCodeId;

}

#endregion
