/*
 * Keeps itself across scene loads. On Start it copies the Android and iOS Unity Ads game IDs from
 * SDKManager's SDK data, then calls InitUnityAds.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnityAdsSDK : Singleton<UnityAdsSDK>
{
    private string placements1 = "rewardedVideo";
    private string placements2 = "video";

    private string androidGameId;
    private string IOSGameId;

    void Start()
    {
        // Awake has already run when Start reads SDKManager.Instance, which finds or creates that
        // singleton on first access.
        androidGameId = SDKManager.Instance.SdkData.unityAdsAndroidGameId;
        IOSGameId = SDKManager.Instance.SdkData.unityAdsIOSGameId;
        InitUnityAds();
    }
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
    void InitUnityAds()
    {
    }
}
