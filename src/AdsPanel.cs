/*
 * Shows a randomly chosen entry of UIManager.Instance.adsDataArray, loading its image by name
 * under UConst.TipDataImagePath. Clicking the ad opens its url, and the close button hides the
 * panel. The listeners are added once, from BtnEvent when the panel wakes.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 广告界面：随机展示一条广告数据，点击打开其链接
/// </summary>
public class AdsPanel : BasePanelUI
{
    public Image adsImage;
    public Button adsBtn;
    public Button closeBtn;

    AdsPanelData curData;

    public override void BtnEvent()
    {
        base.BtnEvent();
        adsBtn.onClick.AddListener(() =>
        {
            Application.OpenURL(curData.url);
        });

        closeBtn.onClick.AddListener(() =>
        {
            Hide();
        });
    }

    /// <summary>
    /// 展示广告
    /// </summary>
    public void ShowAds()
    {
        curData = Util.GetRandomValueInArray<AdsPanelData>(UIManager.Instance.adsDataArray);
        adsImage.sprite = Resources.Load<Sprite>(UConst.TipDataImagePath + curData.imageName);
        Show();
    }
}
